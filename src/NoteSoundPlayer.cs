/*
 * Plays the intro note sound once when this object wakes.
 */
using UnityEngine;
using Picross;

public class NoteSoundPlayer : MonoBehaviour {
    private void Awake() {
        SoundMgr.Instance.PlayEfx("intro_note");
    }
}
