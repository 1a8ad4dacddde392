// Stand-in for the PageEpliogue scene (engine asset): every episode's epilogue content, kept off screen, of which
// ContentSetter moves the current episode's into the scrolled content.
using UnityEngine;
using static Scenes.Build;

namespace Scenes
{
    internal static class PageEpliogueScene
    {
        public static void Build()
        {
            Transform canvas = Obj("EpliogueCanvas", null, 540, 960).transform;
            ContentSetter contentSetter = Add<ContentSetter>("ScrollView", canvas);
            Set(contentSetter, "contentRectTransform", Obj("Content", contentSetter.transform).GetComponent<RectTransform>());
            Sprite blank = Assets.Blank("EpliogueImage", 108, 192);
            // Active, as ContentObjects.Init finds its images only in an active hierarchy.
            Transform episodes = Obj("Episodes", canvas, 2000).transform;
            var contentObjects = new ContentObjects[20];
            for (int i = 0; i < contentObjects.Length; i++)
            {
                contentObjects[i] = Add<ContentObjects>("Episode" + (i + 1), episodes);
                for (int part = 1; part <= 2; part++)
                {
                    Add<ContentImage>(Image("Image" + part, contentObjects[i].transform, blank).gameObject);
                    Text("Text" + part, contentObjects[i].transform);
                }
            }
            Set(contentSetter, "_contentObjects", contentObjects);
            EpliogueButtonController buttons = Add<EpliogueButtonController>("EpliogueButtons", canvas);
            Button("BackButton", buttons.transform, buttons.BackButton, -440, 840);
        }
    }
}
