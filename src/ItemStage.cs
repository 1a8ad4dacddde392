/*
 * Shows one stage slot on an item page and opens its map when clicked. Init looks the map up by
 * index. A completed map shows its name and picture; if it was the map just cleared, it also gets
 * a heart particle and fades its picture in. An unfinished map shows its size as "N X N", or a
 * save icon when progress is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Picross;

public class ItemStage : MonoBehaviour {
    /// <summary>
    /// Static so that ItemStageController can destroy it when the page changes, and it holds only
    /// one particle at a time.
    /// </summary>
    public static GameObject PATICLE = null;
    [SerializeField] private Text _sizeText;
    [SerializeField] private Text _nameText;
    [SerializeField] private Image _mapImage;
    [SerializeField] private Sprite saveSprite;
    private MapData _mapData;

    private const float LERP_TIME = .5f;

    public void Init(int mapIndex) {
        _mapData = NormalMapMgr.Instance.GetCurMap(mapIndex);
        if(_mapData.IsCompleted) {
            _nameText.text = _mapData.NAME;
            _mapImage.sprite = _mapData.Sprite;
            _mapImage.gameObject.SetActive(true);
            _sizeText.gameObject.SetActive(false);

            // IsCurMapComplete is cleared here, so the celebration plays only once after a first
            // clear. The map data is matched by reference.
            if(MapMgr.Instance.IsCurMapComplete && MapMgr.Instance.CurMapData == _mapData) {
                MapMgr.Instance.IsCurMapComplete = false;
                PATICLE = PaticleMgr.Instance.CreatePaticle("HeartPaticle", null);
                PATICLE.transform.position = transform.position;
                StartCoroutine(CompleteEvent());
            }
        }
        else {
            DataRect dataRect = _mapData.DATA_RECT;
            string size = $"{dataRect.size}";
            _sizeText.text = $"{size} X {size}";

            if(_mapData.IsSaved) {
                _mapImage.sprite = saveSprite;
                _mapImage.gameObject.SetActive(true);
                _sizeText.gameObject.SetActive(false);
            }
        }
    }

    public void ButtonClick() {
        SoundMgr.Instance.PlayEfx("basic_button");
        MapMgr.Instance.CurMapData = _mapData;
        SceneMgr.Instance.LoadPlayScene();
    }

    /// <summary>
    /// Hides the picture, waits 0.5 s, then raises alpha from 0 to 1 over 0.5 s; at 0.25 s in,
    /// alpha is 0.5. It ends with a full fill.
    /// </summary>
    IEnumerator CompleteEvent() {
        _mapImage.SetAlpha(0f);
        yield return new WaitForSeconds(LERP_TIME);
        float elapsedTime = 0f;

        while(elapsedTime < LERP_TIME) {
            elapsedTime += Time.deltaTime;
            _mapImage.SetAlpha(elapsedTime / LERP_TIME);
            yield return null;
        }

        _mapImage.fillAmount = 1f;
    }
}
