/*
 * On wake, hides the settings button and makes a 5-cell tutorial map, built from the assigned
 * texture, the current map.
 */
using Picross;
using UnityEngine;

public class HowToMap : MonoBehaviour {
    [SerializeField] private Texture2D howToMapTexture;
    private void Awake() {
        SettingMgr.Instance.ButtonSetActive(false);
        MapMgr.Instance.CurMapData = new MapData("dog", new DataRect(0, 0, 5), howToMapTexture, true);
    }
}
