using UnityEngine;
using UnityEngine.UI;

public class SelectCellsCount : MonoBehaviour
{
    [SerializeField] private Text text;

    /// <summary>
    /// Set once in Awake, as a sixth of the screen width to the left.
    /// </summary>
    private Vector3 PLUS_POS;

    private void Awake()
    {
        PLUS_POS = new Vector3(-Screen.width / 6, 0);
    }

    public void SetPosition(Vector3 wPos)
    {
        // z is zeroed so the label stays on the UI plane.
        wPos.z = 0;

        transform.position = wPos + PLUS_POS;
    }

    public void SetText(int n)
    {
        text.text = n.ToString();
    }
}
