/*
 * Applies changed settings in one batch. SetChange flags a setting. Change later runs the matching
 * handler for each flagged setting in enum order, then clears that flag. Awake registers this
 * component with the settings manager. The handlers refresh auto check and its lives panel, hint
 * groups, map colours, zoom and hand mode through the linked components.
 */
using UnityEngine;

public class SettingChangeController : MonoBehaviour
{
    public enum Setting
    {
        AutoCheck = 0,
        AutoFill,
        MapColor,
        Zoom,
        OneHandeMode,
        Max,
    }

    [SerializeField] private MapChecker mapChecker;
    [SerializeField] private LogicHintGroupController logicHintController;
    [SerializeField] private UndoController undoController;
    [SerializeField] private ZoomController zoomController;
    [SerializeField] private HandModeChanger handModeChanger;

    /// <summary>
    /// One flag per setting, indexed by its enum value. Max only sizes the array and is never
    /// handled.
    /// </summary>
    private bool[] _changes = new bool[(int)Setting.Max]; // 바뀜을 체크할 녀석들

    private void Awake()
    {
        MonoSingleton<SettingMgr>.Instance.changeController = this;
    }

    private void ChangeAutoCheck()
    {
        //true라면 셋에 들어가기전에 체크할 상황
        if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
        {
            // With auto check on, hint groups are rechecked and colours redrawn first. Then
            // ChangeUseAutoCheck turns each coloured cell that is off the answer into a wrong
            // mark, which can cost lives and end in a loss.
            mapChecker.ActiveLifeController(true);
            logicHintController.AllHintGroupCheck(mapChecker.IsColorMarkedCell);
            mapChecker.ChangeUseMapColor();
            mapChecker.ChangeUseAutoCheck();
            undoController.OnAutoCheck();
        }
        else
        {
            mapChecker.ActiveLifeController(false);
            logicHintController.AllHintGroupCheck(mapChecker.IsColorMarkedCell);
            mapChecker.ChangeUseMapColor();
            undoController.OffAutoCheck();
        }
    }

    private void ChangeAutoFill()
    {
        if (MonoSingleton<SettingMgr>.Instance.UseAutoFill)
        {
            logicHintController.AllHintGroupCheck(mapChecker.IsColorMarkedCell);
        }
    }

    private void ChangeMapColor()
    {
        mapChecker.ChangeUseMapColor();
    }

    private void ChangeZoom()
    {
        // Only turning zoom off resets the zoom size; turning it on does nothing here.
        if (!MonoSingleton<SettingMgr>.Instance.UseZoom) StartCoroutine(zoomController.ChangeBasicZoomSize());
    }

    private void ChangeOneHandMode()
    {
        handModeChanger.ChangeMode(MonoSingleton<SettingMgr>.Instance.UseOneHandMode);
    }

    public void SetChange(Setting setting)
    {
        _changes[(int)setting] = true;
    }

    public void Change()
    {
        for (int i = 0; i < (int)Setting.Max; i++)
        {
            if (_changes[i])
            {
                if (i == (int)Setting.AutoCheck) ChangeAutoCheck();
                else if (i == (int)Setting.AutoFill) ChangeAutoFill();
                else if (i == (int)Setting.MapColor) ChangeMapColor();
                else if (i == (int)Setting.Zoom) ChangeZoom();
                else if (i == (int)Setting.OneHandeMode) ChangeOneHandMode();

                _changes[i] = false;
            }
        }
    }
}
