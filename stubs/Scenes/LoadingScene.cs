// Stand-in for the Loading and MgrLoading scenes (engine assets): the first scene with the settings manager and its
// pop-up, and the scene that makes the other managers.
using System.Linq;
using Picross;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Scenes.Build;

namespace Scenes
{
    internal static class LoadingScene
    {
        private static readonly string[] Toggles = { "autoCheckToggle", "autoFillToggle", "mapColorToggle", "bgmToggle", "soundToggle", "zoomToggle", "oneHandeModeToggle" };

        public static void Build()
        {
            GameObject video = Obj("Video");
            Loading loading = Add<Loading>("Loading");
            GameObject animation = Obj("LoadingAnimation", loading.transform, active: false);
            Set(loading, "animationObject", animation);
            Add<IconRotate>(Obj("LoadingIcon", animation.transform));
            Set(loading, "videoTexture", video);
            Set(loading, "backGroundImage", Image("Background", loading.transform, active: false).gameObject);
            Set(loading, "videoPlayer", Add<VideoPlayer>(video));

            SettingMgr settingMgr = Add<SettingMgr>("SettingMgr");
            Set(settingMgr, "settingButton", Button("SettingButton", settingMgr.transform, settingMgr.OpenPopUp, 480, 880).gameObject);
            PopUp popUp = PopUp("SettingPopUp", settingMgr.transform, out Transform panel);
            Set(settingMgr, "popUp", popUp);
            for (int i = 0; i < Toggles.Length; i++)
            {
                Button button = NewButton(Toggles[i].Substring(0, 1).ToUpper() + Toggles[i].Substring(1), panel, 0, 300 - i * 100);
                OnOffToggle toggle = Add<OnOffToggle>(button.gameObject);
                UnityEventTools.AddVoidPersistentListener(button.onClick, toggle.Toggle);
                Set(toggle, "_target", Image("Knob", toggle.transform).transform);
                Set(toggle, "onXPos", 30f);
                Set(toggle, "offXPos", -30f);
                Set(settingMgr, Toggles[i], toggle);
            }
            Button("CloseButton", panel, popUp.ClosePopUp, true, 0, -450);
        }
    }

    internal static class MgrLoadingScene
    {
        public static void Build()
        {
            Add<SoundMgr>("SoundMgr");
            Add<MapMgr>("MapMgr");
            NormalMapMgr normalMapMgr = Add<NormalMapMgr>("NormalMapMgr");
            Set(normalMapMgr, "_totalTexture2D", Assets.ItemAtlas);
            Set(normalMapMgr, "_cupSprites", Enumerable.Range(1, NormalMapMgr.MAX_STAGE).Select(i => Assets.Blank("Cup" + i)).ToArray());
            BigMapMgr bigMapMgr = Add<BigMapMgr>("BigMapMgr");
            Set(bigMapMgr, "_BlackSprites", Assets.StoryPictures.Select(Assets.Sprite).ToArray());
            Set(bigMapMgr, "_ColorSprites", Assets.StoryPictures.Select(t => Assets.Blank(t.name + "Color", t.width, t.height)).ToArray());
            Add<SceneMgr>("SceneMgr");
            ObjPoolMgr objPoolMgr = Add<ObjPoolMgr>("ObjPoolMgr");
            Set(objPoolMgr, "_poolInfos", new[] { new PoolInfo { prefab = Assets.Cross, poolSize = 100, increaseAmount = 50 } });
            PaticleMgr paticleMgr = Add<PaticleMgr>("PaticleMgr");
            Set(paticleMgr, "_paticles", new[] { Prefab("HeartPaticle") });
            FadeMgr fadeMgr = Add<FadeMgr>("FadeMgr");
            Set(fadeMgr, "_fadeImage", Image("FadeImage", fadeMgr.transform, active: false));
            Add<AdMobMgr>("AdMobMgr");
            Add<NextSceneChanger>("NextSceneChanger");
        }
    }
}
