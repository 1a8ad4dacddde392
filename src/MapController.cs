/*
 * Routes input to one Controller at a time and calls its ControlUpdate each frame unless a popup
 * is open. The controller is chosen by ControllState, whose values index _controllers. A mouse
 * press on the map while idle or in pad mode switches to touch control, turning the pad off first.
 * LastTouchIndex is the selected cell, shared by all the controllers.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public enum ControllState
    {
        /// <summary>
        /// None is -1 so it can never index _controllers. Touch, Pad and Zoom map to entries 0, 1
        /// and 2, so the inspector array must keep that order.
        /// </summary>
        None = -1,
        Touch,
        Pad,
        Zoom,
    }

    [SerializeField] private Controller[] _controllers;
    [SerializeField] private MapRenderer mapRenderer;
    private Controller _curController;

    ControllState _controllState = ControllState.None;
    public ControllState CurControllState { get => _controllState; }
    public Vector2Int LastTouchIndex { get; set; }

    void Start()
    {
        // The selection starts at column 0, row MaxCellCount-1.
        LastTouchIndex = new Vector2Int(0, mapRenderer.MaxCellCount - 1);
    }

    void Update()
    {
        if (PopUp.IsOpenPopUp())
        {
            return;
        }

        if(_controllState==ControllState.None|| _controllState == ControllState.Pad)
        {
            if (Input.GetMouseButtonDown(0)&&mapRenderer.OverlapPoint(Input.mousePosition))
            {
                if(_controllState == ControllState.Pad)
                {
                    _curController.OffControl();
                }
                ChangeControllState(ControllState.Touch);
            }
        }

        if (_curController != null)
        {
            _curController.ControlUpdate();
        }
    }

    public void ChangeControllState(ControllState controllState)
    {
        if(controllState==ControllState.None)
        {
            _curController = null;
        }
        else
        {
            // OnControl runs every time a state is set, even when that state is already active.
            _curController = _controllers[(int)controllState];
            _curController.OnControl();
        }

        _controllState = controllState;
    }
}
