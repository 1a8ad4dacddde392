/*
 * Tracks whether a UI element is held down, using Unity's pointer down and up callbacks. It also
 * passes each change on to optional subscribers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPressChecker : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public bool IsPressing {
        get;
        private set;
    }
    public System.Action OnPointDownEvent;
    public System.Action OnPointUpEvent;

    public void OnPointerDown(PointerEventData eventData) {
        // The flag is set before the event fires, so a subscriber that reads IsPressing sees the
        // new state.
        IsPressing = true;
        OnPointDownEvent?.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData) {
        IsPressing = false;
        OnPointUpEvent?.Invoke();
    }
}
