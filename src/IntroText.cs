/*
 * Sets the attached Text to the intro line in the selected language: Korean by default, replaced
 * for English or Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class IntroText : MonoBehaviour {
    private void Start() {
        string str = "퍼즐을 풀어\n두 사람을 이어주세요";

        if(SettingMgr.LANGUAGE == Language.English) {
            str = "Unlock the puzzle\n and connect the two";
        }
        else if(SettingMgr.LANGUAGE == Language.日本語) {
            str = "パズルを解いて、\n二人に続いてください";
        }

        GetComponent<Text>().text = str;
    }
}
