/*
 * Sets the required Text to a help line about cancelling a drag, chosen once at Start from the
 * language setting; any other language keeps the Korean default.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CancelText : MonoBehaviour
{
	void Start()
    {
        string helpText = "작업을 취소하고 싶다면?\n드래그 상태에서 밖으로 이동합니다.";

        if (SettingMgr.LANGUAGE == Language.English)
        {
            helpText = "What if you want to cancel the job?\nMove out of drag state.";
        }
        else if (SettingMgr.LANGUAGE == Language.日本語)
        {
            helpText = "あなたが操作をキャンセルしたい場合は？\nドラッグ状態で外に移動します。";
        }

        GetComponent<Text>().text = helpText;
    }
}
