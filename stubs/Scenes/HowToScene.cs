// Stand-in for the HowTo scene (engine asset): the tutorial's 5x5 board, its page texts and pictures, the masks
// that leave only the asked line reachable, and the O/X, next and cancel buttons.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class HowToScene
    {
        public static void Build()
        {
            Transform root = Obj("HowToCanvas", null, 540, 960).transform;
            HowToMap howToMap = Add<HowToMap>("HowToMap", root);
            Set(howToMap, "howToMapTexture", Assets.HowToMap);
            HowToButtonController buttons = Add<HowToButtonController>("HowToButtonController", root);

            BoardParts parts = BoardParts.Create(Obj("Board", root, 46, 120).transform);
            HowToLogicHintGroupController logicController = Add<HowToLogicHintGroupController>("HowToLogicHintGroupController", root);
            parts.SetHints(logicController);
            HowToMapChecker mapChecker = Add<HowToMapChecker>("HowToMapChecker", root);
            HowToTouchController touchController = Add<HowToTouchController>("HowToTouchController", root);

            HowToAnimationController animationController = Add<HowToAnimationController>("HowToAnimationController", root);
            var masks = new BoxCollider2D[3];
            for (int i = 0; i < masks.Length; i++)
            {
                masks[i] = Add<BoxCollider2D>("Mask" + i, root, 0, i == 0 ? 120 : 0, i == 0);
                masks[i].size = new Vector2(768, 1248);
            }
            Set(animationController, "maskCollider2Ds", masks);
            Set(animationController, "infoText", Text("InfoText", root));
            Set(animationController, "howTo1", Image("HowTo1", root, Assets.Blank("HowTo1"), active: false).gameObject);
            Set(animationController, "howTo2", Image("HowTo2", root, Assets.Blank("HowTo2"), active: false).gameObject);
            Set(animationController, "nextButton", Button("NextButton", root, animationController.NextButton, 0, -600).gameObject);
            Button("CancelButton", root, buttons.CancelButton, -440, 840);

            Sprite off = Assets.Blank("ButtonOff");
            Sprite on = Assets.Blank("ButtonOn");
            ButtonPressChecker oButton = Add<ButtonPressChecker>("OButton", root, 250, -460);
            ButtonPressChecker xButton = Add<ButtonPressChecker>("XButton", root, 400, -560);
            SpriteSwap oSwap = PlayScene.Swap(oButton.gameObject, off, on);
            SpriteSwap xSwap = PlayScene.Swap(xButton.gameObject, off, on);
            oSwap.GetComponent<Image>().sprite = on;

            Set(mapChecker, "mapRenderer", parts.MapRenderer);
            Set(mapChecker, "crossMaker", parts.CrossMaker);
            Set(mapChecker, "logicController", logicController);
            Set(mapChecker, "oButtonPressChecker", oButton);
            Set(mapChecker, "xButtonPressChecker", xButton);
            Set(mapChecker, "oButtonSpriteSwap", oSwap);
            Set(mapChecker, "xButtonSpriteSwap", xSwap);
            Set(mapChecker, "animationController", animationController);

            Set(touchController, "mapRenderer", parts.MapRenderer);
            Set(touchController, "mapChecker", mapChecker);
            Set(touchController, "logicController", logicController);
            Set(touchController, "animationController", animationController);
        }
    }
}
