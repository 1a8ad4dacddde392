/*
 * Draws the puzzle grid as one LineRenderer per line, spawned from a prefab. The origin is at the
 * top-left, and cells extend right in x and downward in negative y.
 */
using UnityEngine;

public class LineMaker : MonoBehaviour
{
    [SerializeField] GameObject pf_line;

    [SerializeField] Color thickColor;

    /// <summary>
    /// 맵 크기에 맞는 격자 만들기
    /// </summary>
    /// <param name="width">맵 x</param>
    /// <param name="height">맵 y</param>
    /// <param name="cellSize">셀 크기</param>
    public void CreateLine(int width, int height, float cellSize)
    {
        //5칸마다 색 두껍게
        Gradient thickGradient = new Gradient();
        // With a single color key and a single alpha key, the gradient is flat thickColor along
        // the whole line.
        thickGradient.SetKeys(new GradientColorKey[] { new GradientColorKey(thickColor, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 1.0f) });

        //세로 줄 만들기
        for (int x = 0; x <= width; x++)
        {
            // Width+1 vertical lines are made so that both outer edges get drawn; for width 10
            // that is x = 0 through 10.
            GameObject curLine = Instantiate(pf_line, transform);
            LineRenderer curLineRenderer = curLine.GetComponent<LineRenderer>();

            curLineRenderer.SetPosition(0, new Vector3(x * cellSize, 0f));
            // Y is negated so the grid runs downward from its top edge.
            curLineRenderer.SetPosition(1, new Vector3(x * cellSize, -(height) * cellSize));

            //5칸 마다 꾸밈
            if ((x % 5) == 0)
            {
                // Every fifth line, including both lines at index 0, is widened and recolored; a
                // 15-cell grid gets heavy lines at 0, 5, 10 and 15.
                curLineRenderer.startWidth = 2;
                curLineRenderer.endWidth = 2;
                curLineRenderer.colorGradient = thickGradient;
                // Heavy lines are offset one unit along negative z from thin lines, which
                // separates them in depth where they cross.
                curLine.transform.Translate(Vector3.back);
            }
        }

        //가로 줄 만들기
        for (int y = 0; y <= height; y++)
        {
            // Horizontal lines follow the same rule: height+1 lines from the top edge down, each
            // spanning the full width.
            GameObject curLine = Instantiate(pf_line, transform);
            LineRenderer curLineRenderer = curLine.GetComponent<LineRenderer>();

            curLineRenderer.SetPosition(0, new Vector3(0f, -y * cellSize));
            curLineRenderer.SetPosition(1, new Vector3(width * cellSize, -y * cellSize));

            //5칸 마다 꾸밈
            if ((y % 5) == 0)
            {
                curLineRenderer.startWidth = 2;
                curLineRenderer.endWidth = 2;
                curLineRenderer.colorGradient = thickGradient;
                curLine.transform.Translate(Vector3.back);
            }
        }
    }
}
