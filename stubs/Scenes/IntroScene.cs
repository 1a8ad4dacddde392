// Stand-in for the Intro scene (engine asset): four story pages, the last a scrolled story whose sections fade in.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class IntroScene
    {
        public static void Build()
        {
            IntroButtonController buttons = Add<IntroButtonController>("IntroCanvas", null, 540, 960);
            var pages = new GameObject[4];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = Obj("IntroPage" + (i + 1), buttons.transform, active: i == 0);
                if (i < 3)
                {
                    Button("NextButton" + (i + 1), pages[i].transform, buttons.Next, i, 0, -800);
                }
            }
            Set(buttons, "pages", pages);
            Add<IntroText>("IntroText", pages[0].transform);

            IntroAnimationController animation = Add<IntroAnimationController>(pages[3]);
            Set(animation, "animator", Add<Animator>(pages[3]));
            Scrollbar scrollbar = Add<Scrollbar>("Scrollbar", pages[3].transform, 520);
            UnityEventTools.AddVoidPersistentListener(scrollbar.onValueChanged, animation.DisableScrollDown);
            Set(animation, "scrollbar", scrollbar);
            Transform content = Obj("Content", pages[3].transform).transform;
            var fadeImages = new FadeImage[5];
            for (int i = 0; i < fadeImages.Length; i++)
            {
                Image section = Image("Section" + (i + 1), content, Assets.Blank("Section" + (i + 1)), 0, 600 - i * 700);
                section.color = new Color(1, 1, 1, 0);
                fadeImages[i] = Add<FadeImage>(section.gameObject);
            }
            Set(animation, "fadeImages", fadeImages);
            Set(animation, "startFadeValue", new[] { 1f, 0.8f, 0.6f, 0.4f, 0.2f });
            Set(animation, "leavesPaticle", Obj("LeavesPaticle", content, 0, -1500, false));
            GameObject leaves2 = Obj("LeavesPaticle2", content, 0, -2200, false);
            Add<NoteSoundPlayer>(leaves2);
            Set(animation, "leavesPaticle2", leaves2);
            Button("NextButton4", content, buttons.Next, 3, 0, -2700);
            Set(animation, "skipButton", Button("SkipButton", pages[3].transform, buttons.Next, 3, 400, 800).gameObject);
            GameObject hint = Obj("ScrollDownPlease", pages[3].transform, 0, -700, false);
            Text("ScrollDownText", hint.transform, "Scroll down");
            Set(animation, "scrollDownPlease", hint);
        }
    }
}
