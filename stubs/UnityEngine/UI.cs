// Stand-in for the Unity engine's UI: graphics, images, texts, buttons, scrollbars and layout groups, as plain state.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public bool interactable { get; set; } = true;
    }

    public class Scrollbar : Behaviour
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float _value = 1;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get => _value;
            set
            {
                if (_value != Mathf.Clamp01(value))
                {
                    _value = Mathf.Clamp01(value);
                    onValueChanged.Invoke(_value);
                }
            }
        }
    }

    /// <summary>
    /// The empty body lays out nothing in this stub, unlike Unity, whose HorizontalLayoutGroup
    /// arranges its children in a row.
    /// </summary>
    public class HorizontalLayoutGroup : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
