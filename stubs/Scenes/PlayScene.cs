// Stand-in for the Play scene (engine asset): the board with its clues, the touch, pad and zoom controls, lives,
// undo, hints, the back and fail pop-ups and the settings hook; and the board parts that HowTo shares.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class PlayScene
    {
        public static void Build()
        {
            Transform root = Obj("PlayCanvas", null, 540, 960).transform;
            Transform board = Obj("Board", root, 0, 120).transform;
            Transform mapMover = Obj("MapMover", board).transform;
            BoardParts parts = BoardParts.Create(mapMover);
            MapRenderer mapRenderer = parts.MapRenderer;
            LogicHintGroupController logicController = Add<LogicHintGroupController>("LogicHintGroupController", board, -238, 238);
            parts.SetHints(logicController);
            SelectedCellLine selectedCellLine = Add<SelectedCellLine>("SelectedCellLine", mapRenderer.transform);

            MapChecker mapChecker = Add<MapChecker>("MapChecker", root);
            MapController mapController = Add<MapController>("MapController", root);
            TouchController touchController = Add<TouchController>("TouchController", root);
            PadController padController = Add<PadController>("PadController", root);
            ZoomController zoomController = Add<ZoomController>("ZoomController", root);

            Sprite off = Assets.Blank("ButtonOff");
            Sprite on = Assets.Blank("ButtonOn");
            HandModeChanger handModeChanger = Add<HandModeChanger>("ModeChanger", root, 0, -560);
            Transform pad = handModeChanger.transform;
            PadButton("PadLeft", pad, -400, 0, padController, PadController.PadDir.Left, off, on);
            PadButton("PadRight", pad, -200, 0, padController, PadController.PadDir.Right, off, on);
            PadButton("PadDown", pad, -300, -100, padController, PadController.PadDir.Down, off, on);
            PadButton("PadUp", pad, -300, 100, padController, PadController.PadDir.Up, off, on);
            ButtonPressChecker centerButton = Add<ButtonPressChecker>(Image("CenterButton", pad, off, -300, 0).gameObject);
            ButtonPressChecker oButton = Add<ButtonPressChecker>("OButton", pad, 250, 60);
            ButtonPressChecker xButton = Add<ButtonPressChecker>("XButton", pad, 400, -60);
            SpriteSwap oSwap = Swap(oButton.gameObject, off, on);
            SpriteSwap xSwap = Swap(xButton.gameObject, off, on);
            oSwap.GetComponent<Image>().sprite = on;

            SelectCellsCount selectCellsCount = Add<SelectCellsCount>("SelectCellsCount", root, active: false);
            Set(selectCellsCount, "text", Text("Count", selectCellsCount.transform));

            LifeController lifeController = Add<LifeController>("Lives", root, -300, -220);
            Image life = Add<Image>(Prefab("Life"));
            life.sprite = Assets.Blank("Life");
            Set(lifeController, "pf_life", life.gameObject);

            UndoController undoController = Add<UndoController>("UndoController", root);
            Set(undoController, "undoButton", NewButton("UndoButton", undoController.transform, -100, -220));
            Set(undoController, "redoButton", NewButton("RedoButton", undoController.transform, 50, -220));

            HintButtonController hintButtonController = Add<HintButtonController>("HintButtonController", root);
            Set(hintButtonController, "hintButton", Button("HintButton", hintButtonController.transform, hintButtonController.UseHint, 300, -220));
            Set(hintButtonController, "hintText", Text("HintCount", hintButtonController.transform, "", 360, -180));

            PagePlayButtonController buttons = Add<PagePlayButtonController>("PagePlayButtonController", root);
            MakerEffect makerEffect = Add<MakerEffect>("MakerEffect", root);
            Set(makerEffect, "_effect", Image("Effect", makerEffect.transform, Assets.Blank("Effect"), active: false).gameObject);
            Button("BackButton", root, buttons.BackButton, -440, 840);
            Button("PlaySettingButton", root, buttons.SettingButton, 440, 840);

            SettingChangeController settingChangeController = Add<SettingChangeController>("SettingChangeController", root);

            PopUp backPopUp = PopUp("BackPopUp", root, out Transform backPanel);
            Set(buttons, "backPopUpResetPlay", Button("ReplayButton", backPanel, buttons.ResetPlayButton, 0, -150, 100).transform);
            Set(buttons, "backPopUpList", Button("ListButton", backPanel, buttons.ListButton, 0, 150, 100).transform);
            Button("CloseButton", backPanel, backPopUp.ClosePopUp, true, 0, -100);

            PopUp failPopUp = PopUp("FailPopUp", root, out Transform failPanel);
            Text rewardLifeText = Text("RewardLifeText", failPanel, "", 0, 250);
            Button("RewardButton", failPanel, buttons.RewardButton, 0, 150);
            Set(buttons, "failPopUpReplay", Button("FailReplayButton", failPanel, buttons.ResetPlayButton, 1, -150, -50).transform);
            Set(buttons, "failPopUpList", Button("FailListButton", failPanel, buttons.ListButton, 1, 150, -50).transform);

            PopUp cancelHandPopUp = PopUp("CancelHandPopUp", root, out Transform cancelHandPanel);
            Add<CancelHandAnim>(cancelHandPopUp.gameObject);
            Add<CancelText>("CancelText", cancelHandPanel, 0, 100);
            Button("CancelHandCloseButton", cancelHandPanel, cancelHandPopUp.ClosePopUp, true, 0, -100);

            Set(mapRenderer, "zoomController", zoomController);
            Set(logicController, "mapChecker", mapChecker);
            Set(logicController, "zoomController", zoomController);

            Set(mapChecker, "mapRenderer", mapRenderer);
            Set(mapChecker, "crossMaker", parts.CrossMaker);
            Set(mapChecker, "logicController", logicController);
            Set(mapChecker, "oButtonPressChecker", oButton);
            Set(mapChecker, "xButtonPressChecker", xButton);
            Set(mapChecker, "oButtonSpriteSwap", oSwap);
            Set(mapChecker, "xButtonSpriteSwap", xSwap);
            Set(mapChecker, "padController", padController);
            Set(mapChecker, "lifeController", lifeController);
            Set(mapChecker, "undoController", undoController);
            Set(mapChecker, "hintButtonController", hintButtonController);
            Set(mapChecker, "FailPopUp", failPopUp);

            Set(mapController, "_controllers", new Controller[] { touchController, padController, zoomController });
            Set(mapController, "mapRenderer", mapRenderer);

            Set(touchController, "mapController", mapController);
            Set(touchController, "mapRenderer", mapRenderer);
            Set(touchController, "mapChecker", mapChecker);
            Set(touchController, "zoomController", zoomController);
            Set(touchController, "logicController", logicController);
            Set(touchController, "selectCellsCount", selectCellsCount);

            Set(padController, "mapController", mapController);
            Set(padController, "mapRenderer", mapRenderer);
            Set(padController, "mapChecker", mapChecker);
            Set(padController, "zoomController", zoomController);
            Set(padController, "selectedCellLine", selectedCellLine);
            Set(padController, "oButtonPressChecker", oButton);
            Set(padController, "xButtonPressChecker", xButton);
            Set(padController, "logicController", logicController);
            Set(padController, "centerButtonPressChecker", centerButton);

            Set(zoomController, "_target", mapMover);
            Set(zoomController, "minScale", 1f);
            Set(zoomController, "maxScale", 2f);
            Set(zoomController, "mapController", mapController);
            Set(zoomController, "moveSpeed", 1f);
            Set(zoomController, "zoomPower", 0.002f);

            Set(lifeController, "rewardLifeText", rewardLifeText);
            Set(lifeController, "failPopUp", failPopUp);
            Set(lifeController, "mapChecker", mapChecker);

            Set(undoController, "mapChecker", mapChecker);
            Set(undoController, "logicController", logicController);
            Set(undoController, "mapRenderer", mapRenderer);

            Set(hintButtonController, "mapRenderer", mapRenderer);
            Set(hintButtonController, "mapChecker", mapChecker);
            Set(hintButtonController, "logicController", logicController);

            Set(buttons, "backPopUp", backPopUp);
            Set(buttons, "makerEffect", makerEffect);

            Set(settingChangeController, "mapChecker", mapChecker);
            Set(settingChangeController, "logicHintController", logicController);
            Set(settingChangeController, "undoController", undoController);
            Set(settingChangeController, "zoomController", zoomController);
            Set(settingChangeController, "handModeChanger", handModeChanger);
        }

        private static void PadButton(string name, Transform parent, float x, float y, PadController controller, PadController.PadDir dir, Sprite off, Sprite on)
        {
            MovePadEvent padEvent = Add<MovePadEvent>(name, parent, x, y);
            Set(padEvent, "controller", controller);
            Set(padEvent, "spriteSwap", Swap(padEvent.gameObject, off, on));
            Set(padEvent, "dir", dir);
        }

        /// <summary>A button look that swaps between two sprites; it starts with the inactive one.</summary>
        internal static SpriteSwap Swap(GameObject go, Sprite inactive, Sprite active)
        {
            SpriteSwap swap = Add<SpriteSwap>(go);
            Set(swap, "inactiveSprite", inactive);
            Set(swap, "activeSprite", active);
            go.GetComponent<Image>().sprite = inactive;
            return swap;
        }
    }

    /// <summary>
    /// The board of Play and HowTo: the picture with its area, grid, crosses and highlight (board centre at the
    /// parent's origin), and the clue canvases and graduations held at its top-left corner.
    /// </summary>
    internal sealed class BoardParts
    {
        private const float Size = 480;

        public MapRenderer MapRenderer { get; private set; }
        public CrossMaker CrossMaker { get; private set; }
        private RectTransform _rowHolder;
        private RectTransform _colHolder;
        private RectTransform _rowLogicCanvas;
        private RectTransform _colLogicCanvas;
        private GraduationController _rowGraduation;
        private GraduationController _colGraduation;

        public static BoardParts Create(Transform parent)
        {
            var parts = new BoardParts();
            MapRenderer mapRenderer = parts.MapRenderer = Add<MapRenderer>("Map", parent);
            BoxCollider2D mapArea = Add<BoxCollider2D>(mapRenderer.gameObject);
            mapArea.size = new Vector2(Size, Size);
            Set(mapRenderer, "_mapArea", mapArea);
            LineMaker lineMaker = Add<LineMaker>("Lines", mapRenderer.transform, -Size / 2, Size / 2);
            GameObject line = Prefab("Line");
            Add<LineRenderer>(line);
            Set(lineMaker, "pf_line", line);
            Set(lineMaker, "thickColor", new Color(0.4f, 0.25f, 0.2f));
            Set(mapRenderer, "lineMaker", lineMaker);
            parts.CrossMaker = Add<CrossMaker>("Crosses", mapRenderer.transform);
            Set(parts.CrossMaker, "pf_cross", Assets.Cross);
            mapRenderer.highlightCellImage = (RectTransform)Image("HighlightCell", mapRenderer.transform, active: false).transform;

            Text graduation = Add<Text>(Prefab("Graduation"));
            parts._rowHolder = (RectTransform)Obj("RowHolder", parent, -Size / 2, Size / 2).transform;
            parts._rowLogicCanvas = (RectTransform)Obj("RowLogicCanvas", parts._rowHolder).transform;
            parts._rowGraduation = Add<GraduationController>("RowGraduation", parts._rowHolder);
            Set(parts._rowGraduation, "pf_graduation", graduation);
            parts._colHolder = (RectTransform)Obj("ColHolder", parent, -Size / 2, Size / 2).transform;
            parts._colLogicCanvas = (RectTransform)Obj("ColLogicCanvas", parts._colHolder).transform;
            parts._colGraduation = Add<GraduationController>("ColGraduation", parts._colHolder);
            Set(parts._colGraduation, "pf_graduation", graduation);
            return parts;
        }

        /// <summary>Sets the clue references that LogicHintGroupController and HowToLogicHintGroupController share.</summary>
        public void SetHints(MonoBehaviour controller)
        {
            LogicHint logicHint = Add<LogicHint>(Prefab("LogicHint"));
            Set(controller, "pf_rowLogicHintGroup", HintGroup("RowLogicHintGroup", true, logicHint));
            Set(controller, "pf_colLogicHintGroup", HintGroup("ColLogicHintGroup", false, logicHint));
            Set(controller, "rowHolder", _rowHolder);
            Set(controller, "colHolder", _colHolder);
            Set(controller, "rowLogicCanvas", _rowLogicCanvas);
            Set(controller, "colLogicCanvas", _colLogicCanvas);
            Set(controller, "mapRenderer", MapRenderer);
            Set(controller, "rowGraduationController", _rowGraduation);
            Set(controller, "colGraduationController", _colGraduation);
        }

        /// <summary>A line of clues, drawn for a 5-cell board (the group is scaled to the board's cell size).</summary>
        private static GameObject HintGroup(string name, bool isRow, LogicHint logicHint)
        {
            const float halfCell = Size / 5 / 2;
            GameObject prefab = Prefab(name);
            LogicHintGroup group = Add<LogicHintGroup>("Hints", prefab.transform, isRow ? 0 : halfCell, isRow ? -halfCell : 0);
            Set(group, "pf_logicHint", logicHint);
            Set(group, "_image", Add<Image>(group.gameObject));
            Set(group, "isRow", isRow);
            return prefab;
        }
    }
}
