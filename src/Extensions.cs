using UnityEngine;
using UnityEngine.UI;

public static class Extensions
{
    public static void SetAlpha(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 localPosition = transform.localPosition;
        localPosition.x = x;
        transform.localPosition = localPosition;
    }
}
