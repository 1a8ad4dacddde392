/*
 * When the scene starts, fills the attached Text with the lock notice: the default text, or the
 * English or Japanese text when SettingMgr.LANGUAGE selects that language.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LastLockTextSetter : MonoBehaviour
{
    private void Start()
    {
        string str = "모든 스테이지를 클리어해야 잠금이\n풀립니다.";
        if (SettingMgr.LANGUAGE == Language.English)
        {
            str = "All stages must be cleared\nbefore the lock can be released.";
        }
        else if (SettingMgr.LANGUAGE == Language.日本語)
        {
            str = "ロックを解除する前に,\nすべての段階をクリアする必要があります。";
        }
        GetComponent<Text>().text = str;
    }
}
