// Stand-in for the game's art and prefabs (engine assets): blank placeholders of the sizes the data needs, made once
// a run, so the example and the tests can paint puzzle pictures into them.
using System.Linq;
using Picross;
using UnityEngine;

namespace Scenes
{
    public static class Assets
    {
        /// <summary>Episodes' map sizes, as in Resources/Xml/BigMap; an episode's picture holds 2 to 4 maps a side.</summary>
        private static readonly int[] StorySizes = { 5, 10, 15, 20 };

        private static Transform _folder;
        private static Texture2D _itemAtlas;
        private static Texture2D _howToMap;
        private static Texture2D[] _storyPictures;
        private static GameObject _cross;

        internal static Transform Folder => _folder ?? (_folder = Engine.CreateAsset("Assets").transform);

        /// <summary>The picture of every item map (Resources/Xml/picross: 20 x 18 maps in 20-pixel slots).</summary>
        public static Texture2D ItemAtlas => _itemAtlas ?? (_itemAtlas = new Texture2D(400, 360) { name = "ItemAtlas" });

        public static Texture2D HowToMap => _howToMap ?? (_howToMap = new Texture2D(5, 5) { name = "HowToMap" });

        /// <summary>The black picture of each story episode, holding its maps.</summary>
        public static Texture2D[] StoryPictures => _storyPictures ?? (_storyPictures = Enumerable.Range(0, 20)
            .Select(e => new Texture2D(StorySizes[e % 4] * (2 + e % 3), StorySizes[e % 4] * (2 + e % 3)) { name = "Story" + (e + 1) }).ToArray());

        /// <summary>The cross mark, pooled by ObjPoolMgr and placed by CrossMaker.</summary>
        internal static GameObject Cross
        {
            get
            {
                if (_cross == null)
                {
                    _cross = Build.Prefab("Cross");
                    Build.Add<SpriteRenderer>(_cross);
                    Build.Add<PoolableObject>(_cross);
                }
                return _cross;
            }
        }

        internal static Sprite Sprite(Texture2D texture) => UnityEngine.Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);

        internal static Sprite Blank(string name, int width = 100, int height = 100) => Sprite(new Texture2D(width, height) { name = name });

        /// <summary>Paints a map's picture: rows from the top, '#' a cell of the answer, anything else empty.</summary>
        public static void Paint(MapData map, params string[] rows) => Paint(map.TOTAL_TEXTURE2D, map.DATA_RECT, rows);

        public static void Paint(Texture2D texture, DataRect rect, params string[] rows)
        {
            for (int row = 0; row < rect.size; row++)
            {
                for (int col = 0; col < rect.size; col++)
                {
                    bool filled = row < rows.Length && col < rows[row].Length && rows[row][col] == '#';
                    texture.SetPixel(rect.x + col, texture.height - 1 - (rect.y + row), filled ? new Color(0.8f, 0.3f, 0.3f) : Color.clear);
                }
            }
            texture.Apply();
        }
    }
}
