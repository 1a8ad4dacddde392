/*
 * Displays a hint's length as a number and sizes its rect for a row or a column, with a smaller
 * layout on 5-sized maps. Awake caches the Text, so Init must run after it; ChangeColor then
 * toggles between a dimmed check color and the digit-based color.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LogicHint : MonoBehaviour
{
    private const int FONT_SIZE_5 = 48;
    private const int WIDTH_SIZE_5 = 30;
    private const int HEIGHT_SIZE_5 = 50;
    private const int HEIGHT_SIZE_DEFAULT = 60;
    private Text _text;

    private static readonly Color ONE_DIGIT_COLOR = Color.white;
    private static readonly Color TWO_DIGIT_COLOR = Color.yellow;
    private static readonly Color CHECK_COLOR = new Color(1,1,1,0.5f);

    public bool IsTwoDigit { get; private set; }

    public LogicHintInfo _logicHintInfo;

    void Awake ()
    {
        _text = GetComponent<Text>();
    }

    public void Init(LogicHintInfo logicInfo, bool isRow, int mapSize)
    {
        _logicHintInfo = logicInfo;
        _text.text = _logicHintInfo.Length.ToString();
        // Lengths above 9 need two digits; the flag lets ChangeColor restore yellow later.
        if(_logicHintInfo.Length > 9)
        {
            IsTwoDigit = true;
            _text.color = TWO_DIGIT_COLOR;
        }
        else if (_logicHintInfo.Length == 0)
        {
            // A zero length starts in the dimmed check color.
            ChangeColor(true);
        }

        var rectTransform = GetComponent<RectTransform>();
        // Only map size 5 changes width and font; other sizes keep the existing values.
        if (mapSize == 5)
        {
            rectTransform.sizeDelta = new Vector2(WIDTH_SIZE_5, rectTransform.sizeDelta.y);
            _text.fontSize = FONT_SIZE_5;
        }

        if (!isRow)
        {
            float heightSize;
            if(mapSize == 5)
            {
                heightSize = HEIGHT_SIZE_5;
            }
            else
            {
                heightSize = HEIGHT_SIZE_DEFAULT;
            }
            // For columns, the current height becomes the width.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.y, heightSize);
        }
        else if (IsTwoDigit)
        {
            // Only rows double their width to fit two digits.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x * 2, rectTransform.sizeDelta.y);
        }
    }

    public void ChangeColor(bool isCheck)
    {
        Color targetColor;
        if (isCheck)
        {
            targetColor = CHECK_COLOR;
        }
        else if (IsTwoDigit)
        {
            targetColor = TWO_DIGIT_COLOR;
        }
        else
        {
            targetColor = ONE_DIGIT_COLOR;
        }
        _text.color = targetColor;
    }
}
