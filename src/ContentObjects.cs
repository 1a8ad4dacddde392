/*
 * Initializes each child ContentImage and sizes itself as a vertical stack: the height is the sum
 * of the children's heights and the width is the first child's width.
 */
using UnityEngine;

public class ContentObjects : MonoBehaviour
{
	private Vector2 _size = Vector2.zero;
	public Vector2 Size => _size;

	public void Init()
	{
		ContentImage[] images = GetComponentsInChildren<ContentImage>();

		for (int i = 0; i < images.Length; ++i)
		{
			images[i].Init();
			_size.y += images[i].Size.y;
		}

		_size.x = images[0].Size.x;
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.sizeDelta = _size;
	}
}
