/*
 * Shows the settings button on the stage page and goes back to the item page. Escape closes the
 * topmost popup if one is open, otherwise it acts as Back.
 */
using UnityEngine;
using Picross;

public class PageItem2ButtonController : MonoBehaviour {
    private void Awake() {
        SettingMgr.Instance.ButtonSetActive(true);
    }

    public void BackButton() {
        SoundMgr.Instance.PlayEfx("basic_button");
        SceneMgr.Instance.LoadPageItemScene();
    }
    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(PopUp.IsOpenPopUp()) {
                PopUp.CloseTopPopUp();
            }
            else {
                BackButton();
            }
        }
    }
}
