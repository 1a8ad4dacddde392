/*
 * Base for the map input modes, which MapController switches between and updates each frame.
 */
using UnityEngine;

public abstract class Controller : MonoBehaviour
{
    public abstract void ControlUpdate();
    public abstract void OnControl();
    public abstract void OffControl();
}
