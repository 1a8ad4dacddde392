// The example host: starts the game at its first scene and runs it frame by frame, taking typed lines on standard
// input and printing what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Picross;
using Scenes;
using UnityEngine;

internal static class Program
{
    private static string _shown = "";
    private static int _urls, _achievements, _interstitials, _rewarded;

    private static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Game.Start(args.Length == 2 && args[0] == "--data" ? args[1] : null);
        Engine.Seconds(0.5f);
        while (!Engine.QuitRequested && (Engine.SceneName == "Loading" || Engine.SceneName == "MgrLoading"))
        {
            Engine.Frame();
        }
        Engine.Seconds(0.5f);
        Show();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("?? " + line + ": " + e.Message);
                continue;
            }
            Show();
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("== the game quit");
        }
        return 0;
    }

    private static void Run(string[] words)
    {
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click":
                if (!Game.Click(words[1]))
                {
                    Console.WriteLine("?? no button " + words[1] + " to click");
                }
                break;
            case "press":
                Engine.PointerDown(Engine.Find(words[1]));
                Engine.Frame();
                return;
            case "release":
                Engine.PointerUp(Engine.Find(words[1]));
                break;
            case "drag":
                Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)));
                break;
            case "pinch":
                Pinch(new Vector2(F(1), F(2)), F(3), F(4));
                break;
            case "scroll":
                Engine.Find(words[1]).GetComponent<UnityEngine.UI.Scrollbar>().value = F(2);
                break;
            case "back":
                Engine.PressKey(KeyCode.Escape);
                break;
            case "wait":
                Engine.Seconds(F(1));
                return;
            case "picture":
                Picture(words);
                return;
            default:
                throw new ArgumentException("unknown command");
        }
        Engine.Seconds(0.5f);
    }

    private static void Drag(Vector2 from, Vector2 to)
    {
        const int steps = 10;
        for (int i = 0; i <= steps; i++)
        {
            Engine.SetMouse(from + (to - from) * (i / (float)steps), true);
            Engine.Frame();
        }
        Engine.SetMouse(to, false);
    }

    private static void Pinch(Vector2 centre, float fromDistance, float toDistance)
    {
        const int steps = 10;
        float previous = fromDistance;
        for (int i = 0; i <= steps; i++)
        {
            float distance = fromDistance + (toDistance - fromDistance) * i / steps;
            var delta = new Vector2((distance - previous) / 2, 0);
            Engine.SetTouches(
                new Touch { position = centre - new Vector2(distance / 2, 0), deltaPosition = -delta, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved },
                new Touch { position = centre + new Vector2(distance / 2, 0), deltaPosition = delta, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
            Engine.Frame();
            previous = distance;
        }
        Engine.SetTouches();
    }

    /// <summary>picture item STAGE MAP ROWS | picture story EPISODE X Y ROWS | picture howto ROWS; rows of # and . split by '/'.</summary>
    private static void Picture(string[] words)
    {
        string[] rows = words[words.Length - 1].Split('/');
        switch (words[1])
        {
            case "item":
                Assets.Paint(MapMgr.Instance.list_MapInfo[(int.Parse(words[2]) - 1) * NormalMapStage.MAX_COUNT + int.Parse(words[3]) - 1], rows);
                break;
            case "story":
                Assets.Paint(BigMapMgr.Instance.BigMapDatas[int.Parse(words[2]) - 1].GetMapData(int.Parse(words[3]), int.Parse(words[4])), rows);
                break;
            case "howto":
                Assets.Paint(Assets.HowToMap, new DataRect(0, 0, 5), rows);
                break;
            default:
                throw new ArgumentException("picture item|story|howto");
        }
    }

    private static void Show()
    {
        var lines = new List<string> { "== " + Engine.SceneName };
        lines.AddRange(Game.Texts().Select(t => "  " + t.Replace("\n", " ")));
        List<string> board = Game.Board();
        if (board != null)
        {
            lines.AddRange(board.Select(row => "  | " + row));
        }
        lines.AddRange(Device());
        string shown = string.Join(Environment.NewLine, lines);
        List<string> happened = Happened();
        if (shown != _shown || happened.Count > 0)
        {
            Console.WriteLine(shown);
            happened.ForEach(Console.WriteLine);
            _shown = shown;
        }
    }

    /// <summary>What the game keeps on the device: the music, muted sound, the banner and, in Play, the lives left.</summary>
    private static IEnumerable<string> Device()
    {
        SoundMgr sound = MonoSingleton<SoundMgr>.Instance;
        if (sound != null && sound.IsPlayBgm())
        {
            yield return "  music " + sound.GetPlayingBgmName() + (sound.BgmVolume == 0 ? " (muted)" : "");
        }
        if (sound != null && sound.EfxVolume == 0)
        {
            yield return "  effects muted";
        }
        yield return BannerView.IsShown ? "  banner on" : "  banner off";
        LifeController life = UnityEngine.Object.FindObjectOfType<LifeController>();
        if (life != null)
        {
            yield return "  lives " + life.GetLifeCount();
        }
    }

    /// <summary>What the game handed to the device since the last look: pages opened, the achievements screen, ads shown.</summary>
    private static List<string> Happened()
    {
        List<string> lines = Engine.OpenedUrls.Skip(_urls).Select(url => "  opened " + url).ToList();
        _urls = Engine.OpenedUrls.Count;
        Count(lines, ref _achievements, PlayGamesPlatform.AchievementsUIShowCount, "  achievements shown");
        Count(lines, ref _interstitials, InterstitialAd.ShowCount, "  interstitial ad shown");
        Count(lines, ref _rewarded, RewardedAd.ShowCount, "  rewarded ad shown");
        return lines;
    }

    private static void Count(List<string> lines, ref int seen, int now, string line)
    {
        lines.AddRange(Enumerable.Repeat(line, now - seen));
        seen = now;
    }
}
