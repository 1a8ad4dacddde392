/*
 * Item page buttons. Choosing a stage stores its number in NormalMapMgr.StageNum before loading
 * the stage scene, which reads that number. Back returns to page 2, and Escape closes the topmost
 * popup first if one is open.
 */
using UnityEngine;
using Picross;

public class PageItemButtonController : MonoBehaviour {
    [SerializeField] private PageController pageController;
    private void Awake() {
        pageController.Init("ItemPage", 2);
    }

    public void NextPageButton(int stageNum) {
        SoundMgr.Instance.PlayEfx("basic_button");
        // The number must be set before the scene loads, because ItemStageController reads it in
        // Awake.
        NormalMapMgr.Instance.StageNum = stageNum;
        SceneMgr.Instance.LoadPageItem2Scene();
    }
    public void BackButton() {
        SoundMgr.Instance.PlayEfx("basic_button");
        SceneMgr.Instance.LoadPage2Scene();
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
