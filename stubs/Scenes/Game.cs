// Stand-in for the Unity player's host side: starts the game at its first scene and reads what a player sees.
using System.Collections.Generic;
using System.Linq;
using Picross;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class Game
    {
        /// <summary>Starts the game afresh at the Loading scene, with its save files under dataPath.</summary>
        public static void Start(string dataPath = null)
        {
            if (dataPath != null)
            {
                Engine.DataPath = dataPath;
            }
            Engine.Scenes["Loading"] = LoadingScene.Build;
            Engine.Scenes["MgrLoading"] = MgrLoadingScene.Build;
            Engine.Scenes["Intro"] = IntroScene.Build;
            Engine.Scenes["HowTo"] = HowToScene.Build;
            Engine.Scenes["Page1"] = Page1Scene.Build;
            Engine.Scenes["Page2"] = Page2Scene.Build;
            Engine.Scenes["PageItem"] = PageItemScene.Build;
            Engine.Scenes["PageItem2"] = PageItem2Scene.Build;
            Engine.Scenes["PageStory"] = PageStoryScene.Build;
            Engine.Scenes["PageEpliogue"] = PageEpliogueScene.Build;
            Engine.Scenes["Play"] = PlayScene.Build;
            Engine.Scenes["Complete"] = CompleteScene.Build;
            Engine.Boot("Loading", typeof(MapMgr).Assembly, typeof(Game).Assembly);
        }

        /// <summary>Clicks the shown button of that name; false when there is none a player could click.</summary>
        public static bool Click(string name) => Engine.Click(Engine.Find(name));

        /// <summary>The texts on the screen, in hierarchy order (clue numbers are read with Board).</summary>
        public static List<string> Texts()
        {
            return Engine.Objects().Select(go => go.GetComponent<Text>()).Where(t => t != null && t.GetComponent<LogicHint>() == null && t.text != "").Select(t => t.text).ToList();
        }

        /// <summary>
        /// The board of Play or HowTo, top row first: '#' a filled cell, 'x' a cross, 'X' a red (wrong) cross,
        /// '.' an empty cell; each row ends with its clues, and the last line holds the columns' clues. A solved
        /// line's clues stand in brackets. Null when no board is shown.
        /// </summary>
        public static List<string> Board()
        {
            MapRenderer renderer = Object.FindObjectOfType<MapRenderer>();
            if (renderer == null)
            {
                return null;
            }
            int size = renderer.MaxCellCount;
            Texture2D texture = renderer.GetComponent<Image>().sprite.texture;
            var cells = new char[size, size];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    cells[x, y] = texture.GetPixel(x, y).a > 0 ? '#' : '.';
                }
            }
            foreach (SpriteRenderer cross in Object.FindObjectOfType<CrossMaker>().GetComponentsInChildren<SpriteRenderer>())
            {
                Vector3 position = cross.transform.localPosition + Vector3.one * (renderer.MapSize / 2);
                cells[(int)(position.x / renderer.CellSize), (int)(position.y / renderer.CellSize)] = cross.color == Color.red ? 'X' : 'x';
            }
            List<string> rowClues = Clues("RowLogicCanvas");
            var lines = new List<string>();
            for (int y = size - 1; y >= 0; y--)
            {
                lines.Add(new string(Enumerable.Range(0, size).Select(x => cells[x, y]).ToArray()) + "  " + rowClues.ElementAtOrDefault(y));
            }
            lines.Add(string.Join(" | ", Clues("ColLogicCanvas")));
            return lines;
        }

        private static List<string> Clues(string canvas)
        {
            GameObject holder = Engine.Find(canvas);
            var clues = new List<string>();
            foreach (Transform line in holder.transform)
            {
                LogicHintGroup group = line.GetComponentInChildren<LogicHintGroup>();
                string numbers = string.Join(" ", group.GetComponentsInChildren<LogicHint>().Select(h => h.GetComponent<Text>().text));
                clues.Add(group.IsCompleted ? "[" + numbers + "]" : numbers);
            }
            return clues;
        }
    }
}
