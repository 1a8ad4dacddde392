/*
 * Swaps the sibling Image's sprite between two Inspector-assigned sprites; ChangeSprite(true)
 * shows activeSprite and false shows inactiveSprite.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SpriteSwap : MonoBehaviour
{
    [SerializeField] private Sprite inactiveSprite;
    [SerializeField] private Sprite activeSprite;

    private Image image;

    void Awake()
    {
        // ChangeSprite uses this cached Image, so calling it before Awake runs finds it null.
        image = GetComponent<Image>();
    }

    public void ChangeSprite(bool isActive)
    {
        if (isActive)
        {
            image.sprite = activeSprite;
        }
        else
        {
            image.sprite = inactiveSprite;
        }
    }
}
