/*
 * Keeps undo and redo history of cell edits as two stacks of motion batches, and shows the buttons
 * only when auto-check is off. AddMotions records a batch and drops the redo history. Undo and
 * redo move one batch between the stacks and replay each cell's previous or next state through
 * MapChecker. After each cell they recheck its row and column hints, then redraw the map texture
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static LogicHintGroupController;

public class UndoController : MonoBehaviour
{
    [SerializeField] private Button undoButton;
    [SerializeField] private Button redoButton;

    [SerializeField] private MapChecker mapChecker;
    [SerializeField] private LogicHintGroupController logicController;
    [SerializeField] private MapRenderer mapRenderer;

    private Stack<List<CellMotionInfo>> prevMotions = new Stack<List<CellMotionInfo>>();
    private Stack<List<CellMotionInfo>> nextMotions = new Stack<List<CellMotionInfo>>();

    private void Awake()
    {
        // With auto-check on, both buttons are hidden; otherwise they start disabled with empty
        // history.
        if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
        {
            OnAutoCheck();
        }
        else
        {
            OffAutoCheck();
        }

        undoButton.onClick.AddListener(() => UndoButtonClick());
        redoButton.onClick.AddListener(() => RedoButtonClick());
    }

    public void OnAutoCheck()
    {
        undoButton.gameObject.SetActive(false);
        redoButton.gameObject.SetActive(false);
    }

    public void OffAutoCheck()
    {
        undoButton.gameObject.SetActive(true);
        redoButton.gameObject.SetActive(true);
        // Both buttons start disabled because both stacks are emptied below.
        redoButton.interactable = undoButton.interactable = false;

        nextMotions.Clear();
        prevMotions.Clear();
    }

    public void AddMotions(List<CellMotionInfo> motions)
    {
        // A copy of the list, so later changes to the caller's list leave the stored batch
        // untouched.
        List<CellMotionInfo> newMotions = new List<CellMotionInfo>(motions);
        // A new edit discards the redo branch.
        nextMotions.Clear();
        prevMotions.Push(newMotions);
        undoButton.interactable = true;
        redoButton.interactable = false;
    }

    public void UndoButtonClick()
    {
        // Pop needs a batch present; the undo button is disabled whenever prevMotions becomes
        // empty.
        List<CellMotionInfo> curMotions = prevMotions.Pop();
        nextMotions.Push(curMotions);

        SetMotions(curMotions, true);

        redoButton.interactable = true;
        if (prevMotions.Count == 0)
            undoButton.interactable = false;

        mapChecker.MotionsClear();
    }

    public void RedoButtonClick()
    {
        // Pop needs a batch present; the redo button is disabled whenever nextMotions becomes
        // empty.
        List<CellMotionInfo> curMotions = nextMotions.Pop();
        prevMotions.Push(curMotions);

        SetMotions(curMotions, false);

        undoButton.interactable = true;
        if (nextMotions.Count == 0)
            redoButton.interactable = false;

        mapChecker.MotionsClear();
    }

    private void SetMotions(List<CellMotionInfo> motions, bool isUndo)
    {
        for (int i = 0; i < motions.Count; i++)
        {
            // Undo restores PrevState, and redo reapplies NextState.
            MapCell.CellState state = isUndo ? motions[i].PrevState : motions[i].NextState;
            mapChecker.HintChangeCellState(motions[i].IndexX, motions[i].IndexY, state);

            // Each changed cell rechecks the hint groups of its row (IndexY) and its column
            // (IndexX).
            logicController.RowHintGroupCheck(motions[i].IndexY, mapChecker.IsColorMarkedCell, false);
            logicController.ColHintGroupCheck(motions[i].IndexX, mapChecker.IsColorMarkedCell, false);
        }

        // The texture is applied once after the whole batch, not once per cell.
        mapRenderer.TextureApply();
    }
}
