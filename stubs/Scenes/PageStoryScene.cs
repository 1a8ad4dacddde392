// Stand-in for the PageStory scene (engine assets): twenty story episodes on swiped pages, each with a grid of its
// unsolved maps made from the StoryStage prefab.
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class PageStoryScene
    {
        private const int EpisodeCount = 20;

        public static void Build()
        {
            Transform canvas = Obj("PageStoryCanvas", null, 540, 960).transform;
            PageStoryButtonController buttonController = Add<PageStoryButtonController>("PageStoryButtonController", canvas);

            Text titleText = Text("TitleText", canvas, "", 0, 800);
            Text mapSizeText = Text("MapSizeText", canvas, "", 0, 720);
            Image mapImage = Image("MapImage", canvas, null, 0, 200);
            FadeImage fadeImage = Add<FadeImage>(mapImage.gameObject);
            GameObject[] pageHolders = Enumerable.Range(1, EpisodeCount).Select(i => Obj("EpisodePage" + i, mapImage.transform, -240, 240)).ToArray();
            Text storyNameText = Text("StoryNameText", canvas, "", 0, -200);
            GameObject scrollView = Obj("ScrollView", canvas, 0, -350);
            RectTransform content = Obj("Content", scrollView.transform).GetComponent<RectTransform>();
            Text infoText = Text("InfoText", content);
            Text pageText = Text("PageText", canvas, "", 0, -600);

            Button toggleButton = NewButton("ColorToggle", canvas, 350, 720);
            OnOffToggle onOffToggle = Add<OnOffToggle>(toggleButton.gameObject);
            UnityEventTools.AddVoidPersistentListener(toggleButton.onClick, onOffToggle.Toggle);
            Set(onOffToggle, "_target", Image("Knob", toggleButton.transform).transform);
            Set(onOffToggle, "onXPos", 30f);
            Set(onOffToggle, "offXPos", -30f);

            Button epilogueButton = Button("EpilogueButton", canvas, buttonController.EpliogueButton, 0, -750);
            RewardChecker rewardChecker = Add<RewardChecker>("RewardChecker", canvas);
            Button rewardButton = Button("RewardButton", epilogueButton.transform, rewardChecker.RewardButtonClick);
            Set(rewardChecker, "rewardButton", rewardButton.gameObject);
            Set(rewardChecker, "clickImage", Image("ClickImage", epilogueButton.transform).gameObject);
            Set(buttonController, "rewardButton", rewardButton.gameObject);

            GameObject lackLastStage = Obj("LackLastStage", canvas, 0, 200);
            Add<LastLockTextSetter>(Obj("LastLockText", lackLastStage.transform));

            GameObject prefab = Prefab("StoryStage");
            StoryStage storyStage = Add<StoryStage>(prefab);
            Button stageButton = Add<Button>(prefab);
            UnityEventTools.AddVoidPersistentListener(stageButton.onClick, storyStage.ButtonClick);
            Set(storyStage, "_button", stageButton);
            Set(storyStage, "_image", Add<Image>(prefab));

            StoryStageController controller = Add<StoryStageController>("StoryStageController", canvas);
            Set(controller, "pageController", Add<PageController>(controller.gameObject));
            Set(controller, "pf_storyStage", storyStage);
            Set(controller, "questionMarkSprites", new[] { Assets.Blank("QuestionMark1", 48, 48), Assets.Blank("QuestionMark2", 48, 48) });
            Set(controller, "saveMark", Assets.Blank("SaveMark", 48, 48));
            Set(controller, "pageHolders", pageHolders);
            Set(controller, "mapImage", mapImage);
            Set(controller, "titleText", titleText);
            Set(controller, "mapSizeText", mapSizeText);
            Set(controller, "storyNameText", storyNameText);
            Set(controller, "pageText", pageText);
            Set(controller, "onOffToggle", onOffToggle);
            Set(controller, "EpilogueButton", epilogueButton.gameObject);
            Set(controller, "fadeImage", fadeImage);
            Set(controller, "scrollView", scrollView);
            Set(controller, "contentRectTransform", content);
            Set(controller, "infoText", infoText);
            Set(controller, "lackLastStage", lackLastStage);
            Set(controller, "rewardChecker", rewardChecker);

            Button("BackButton", canvas, buttonController.BackButton, -440, 860);
        }
    }
}
