/*
 * Sets up one item stage page. The cup image and page controller are chosen by stage number, and
 * the heart particle is destroyed on every page change. Start then initialises each ItemStage
 * child with its position as the map index.
 */
using Picross;
using UnityEngine;
using UnityEngine.UI;

public class ItemStageController : MonoBehaviour {
    [SerializeField] private PageController pageController;
    [SerializeField] private Image cupImage;
    void Awake() {
        cupImage.sprite = NormalMapMgr.Instance.GetCupSprite(NormalMapMgr.Instance.StageNum);
        pageController.Init("ItemPage2" + NormalMapMgr.Instance.StageNum, 2);

        pageController.OnChangePage += (value) => {
            if(ItemStage.PATICLE != null) {
                Destroy(ItemStage.PATICLE);
                ItemStage.PATICLE = null;
            }
        };
    }

    private void Start() {
        InitStage();
    }

    private void InitStage() {
        // Inactive slots are included, so slots on hidden pages also get their index. The order of
        // the returned array decides which map each slot shows.
        ItemStage[] items = GetComponentsInChildren<ItemStage>(true);

        for(int i = 0; i < items.Length; i++) {
            items[i].Init(i);
        }
    }
}
