/*
 * Sizes its RectTransform to its sprite's bounds and keeps that size in Size, which ContentObjects
 * adds up when it stacks images.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ContentImage : MonoBehaviour
{
    public Vector2 Size { get; private set; }
    
    public void Init()
    {
        Image img = GetComponent<Image>();
        Size = img.sprite.bounds.size;

        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.sizeDelta = Size;
    }
}
