/*
 * One clickable stage cell on a story page. Init stores its map and sprite and hides the image
 * when no sprite is given; a click makes that map current and loads the play scene.
 */
using Picross;
using UnityEngine;
using UnityEngine.UI;

public class StoryStage : MonoBehaviour
{
    [SerializeField] private Button _button;
    [SerializeField] private Image _image;

    private MapData _mapData;

    public void Init(MapData mapData, Sprite sprite)
    {
        _mapData = mapData;
        _image.sprite = sprite;
        if (sprite == null)
            _image.SetAlpha(0);
    }

    public void ButtonClick()
    {
        MonoSingleton<MapMgr>.Instance.CurMapData = _mapData;
        MonoSingleton<SceneMgr>.Instance.LoadPlayScene();
    }
}
