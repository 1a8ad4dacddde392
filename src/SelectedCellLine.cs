/*
 * Outlines a square with sides of cellSize using a LineRenderer, in one solid colour and width 2.
 * The object hides itself in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class SelectedCellLine : MonoBehaviour
{
    private LineRenderer lr;

    private void Awake()
    {
        lr = GetComponent<LineRenderer>();

        gameObject.SetActive(false);
    }

    public void Init(float cellSize)
    {
        // The four corners go clockwise from the top-left. Whether the last one joins back to the
        // first depends on the renderer's loop setting.
        lr.positionCount = 4;

        lr.SetPosition(0, new Vector3(0, cellSize));
        lr.SetPosition(1, new Vector3(cellSize, cellSize));
        lr.SetPosition(2, new Vector3(cellSize, 0));
        lr.SetPosition(3, new Vector3(0, 0));

        Gradient gradient = new Gradient();
        gradient.SetKeys(
            new GradientColorKey[] { new GradientColorKey(new Color(182f / 255f, 101f / 255f, 90f / 255f), 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 1.0f) }
            );
        lr.colorGradient = gradient;

        lr.startWidth = 2;
        lr.endWidth = 2;
    }
}
