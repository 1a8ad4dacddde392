// Stand-in for the PageItem and PageItem2 scenes (engine assets): the item stage list on two swiped pages, and the
// map list of one stage.
using Picross;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class PageItemScene
    {
        private const int StageCount = 20;

        public static void Build()
        {
            Transform canvas = Obj("PageItemCanvas", null, 540, 960).transform;
            PageItemButtonController buttonController = Add<PageItemButtonController>("PageItemButtonController", canvas);
            PageController pageController = Add<PageController>("PageController", canvas);
            Set(buttonController, "pageController", pageController);
            pageController.Pages = new[] { Obj("ItemPage1", pageController.transform), Obj("ItemPage2", pageController.transform) };

            var waterImages = new Image[StageCount];
            var progressTextes = new Text[StageCount];
            for (int i = 0; i < StageCount; i++)
            {
                Transform page = pageController.Pages[i / 10].transform;
                Button button = Button("StageButton" + (i + 1), page, buttonController.NextPageButton, i, -250 + i % 2 * 500, 600 - i % 10 / 2 * 300);
                waterImages[i] = Image("Water" + (i + 1), button.transform);
                progressTextes[i] = Text("Progress" + (i + 1), button.transform, "", 0, -100);
            }
            ProgressSetter progressSetter = Add<ProgressSetter>("ProgressSetter", canvas);
            Set(progressSetter, "waterImages", waterImages);
            Set(progressSetter, "progressTextes", progressTextes);

            Transform cafe = Obj("Cafe", canvas, 0, -700).transform;
            var stageImages = new GameObject[StageCount];
            for (int i = 0; i < StageCount; i++)
            {
                stageImages[i] = Image("StageImage" + (i + 1), cafe, Assets.Blank("Cafe" + (i + 1)), active: false).gameObject;
            }
            GameObject cafeFillInfo = Obj("CafeFillInfo", canvas, 0, -500);
            StageCompleteChecker checker = Add<StageCompleteChecker>("StageCompleteChecker", canvas);
            Set(checker, "stageImages", stageImages);
            Set(checker, "allClearButton", Image("AllClearButton", canvas, null, 0, -850, false).gameObject);
            Set(checker, "cafeFillInfo", cafeFillInfo);
            Set(checker, "cafeFillInfoText", Text("CafeFillInfoText", cafeFillInfo.transform));

            Button("BackButton", canvas, buttonController.BackButton, -440, 860);
        }
    }

    internal static class PageItem2Scene
    {
        private const int MapCount = 18;

        public static void Build()
        {
            Transform canvas = Obj("PageItem2Canvas", null, 540, 960).transform;
            PageItem2ButtonController buttonController = Add<PageItem2ButtonController>("PageItem2ButtonController", canvas);
            Image cupImage = Image("CupImage", canvas, null, 0, 650);

            ItemStageController stageController = Add<ItemStageController>("ItemStageController", canvas);
            PageController pageController = Add<PageController>(stageController.gameObject);
            Set(stageController, "pageController", pageController);
            Set(stageController, "cupImage", cupImage);
            pageController.Pages = new[] { Obj("ItemPage1", stageController.transform), Obj("ItemPage2", stageController.transform) };
            Sprite saveSprite = Assets.Blank("SaveMark");
            for (int i = 0; i < MapCount; i++)
            {
                GameObject map = Obj("Map" + (i + 1), pageController.Pages[i / 9].transform, -300 + i % 3 * 300, 300 - i % 9 / 3 * 350);
                ItemStage stage = Add<ItemStage>(map);
                Add<Image>(map);
                UnityEventTools.AddVoidPersistentListener(Add<Button>(map).onClick, stage.ButtonClick);
                Set(stage, "_sizeText", Text("SizeText", map.transform));
                Set(stage, "_nameText", Text("NameText", map.transform, "", 0, -150));
                Set(stage, "_mapImage", Image("MapImage", map.transform, active: false));
                Set(stage, "saveSprite", saveSprite);
            }

            Button("BackButton", canvas, buttonController.BackButton, -440, 860);
        }
    }
}
