// Stand-in for the Page1 and Page2 scenes (engine assets): the main menu with its exit pop-up, and the mode choice.
using UnityEngine;
using static Scenes.Build;

namespace Scenes
{
    internal static class Page1Scene
    {
        public static void Build()
        {
            Page1ButtonController buttons = Add<Page1ButtonController>("Page1Canvas", null, 540, 960);
            Text("Title", buttons.transform, "Picross", 0, 500);
            Add<RandomFade>(Image("TitleSparkle", buttons.transform, Assets.Blank("Sparkle"), 200, 600).gameObject);
            Add<RandomAnimationPlay>(Button("StartButton", buttons.transform, buttons.StartButton, 0, 0).gameObject);
            Button("HowToButton", buttons.transform, buttons.HowToButton, 0, -200);
            Button("IntroButton", buttons.transform, buttons.IntroButton, 0, -400);
            Button("ReviewButton", buttons.transform, buttons.ReviewButton, -300, -700);
            Button("AchievementButton", buttons.transform, buttons.AchievementButton, 300, -700);
            PopUp exitPopUp = PopUp("ExitPopUp", buttons.transform, out Transform panel);
            Text("ExitText", panel, "Quit the game?", 0, 100);
            Button("ExitButton", panel, buttons.ExitButton, -150, -100);
            Button("ExitCancelButton", panel, exitPopUp.ClosePopUp, true, 150, -100);
            Set(buttons, "exitPopUp", exitPopUp);
        }
    }

    internal static class Page2Scene
    {
        public static void Build()
        {
            Page2ButtonController buttons = Add<Page2ButtonController>("Page2Canvas", null, 540, 960);
            MakerEffect makerEffect = Add<MakerEffect>("MakerEffect", buttons.transform);
            Set(makerEffect, "_effect", Image("Effect", makerEffect.transform, Assets.Blank("Effect"), active: false).gameObject);
            Set(buttons, "makerEffect", makerEffect);
            Set(buttons, "itemButton", Button("ItemButton", buttons.transform, buttons.ItemButton, 0, 300).transform);
            Set(buttons, "storyButton", Button("StoryButton", buttons.transform, buttons.StoryButton, 0, -300).transform);
            Button("BackButton", buttons.transform, buttons.BackButton, -440, 840);
        }
    }
}
