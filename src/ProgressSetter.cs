/*
 * On wake, fills each stage's water image and its "count/max" label from the number of completed
 * maps in that stage.
 */
using UnityEngine;
using UnityEngine.UI;
using Picross;

public class ProgressSetter : MonoBehaviour {
    [SerializeField] private Image[] waterImages;
    [SerializeField] private Text[] progressTextes;

    private void Awake() {
        SetProgress();
    }

    private void SetProgress() {
        // Both arrays must have at least MAX_STAGE entries.
        for(int index = 0; index < NormalMapMgr.MAX_STAGE; index++) {
            int count = NormalMapMgr.Instance.GetStageCompleteCount(index);
            // The cast to float avoids integer division, which would give 0 for any partial count.
            waterImages[index].fillAmount = count / (float)NormalMapStage.MAX_COUNT;
            progressTextes[index].text = count + "/" + NormalMapStage.MAX_COUNT;
        }
    }
}
