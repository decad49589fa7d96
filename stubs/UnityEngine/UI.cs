// Stand-in for Unity's UI (UnityEngine.UI): the components hold their state and draw nothing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        Material m_Material;

        /// <summary>A graphic with none set gets a material of its own.</summary>
        public virtual Material material { get => m_Material ?? (m_Material = new Material()); set => m_Material = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public int fontSize = 14;

        /// <summary>Null is kept as "", as Unity does.</summary>
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }

        /// <summary>No font: half the font size a character.</summary>
        public float preferredWidth => text.Length * fontSize / 2f;
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1;
        public Sprite sprite { get; set; }

        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>Sizes the rect to the sprite's.</summary>
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        Image m_Image;
        public bool interactable { get; set; } = true;

        /// <summary>The Image set, else the one on this object.</summary>
        public Image image { get => m_Image ?? GetComponent<Image>(); set => m_Image = value; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A tap: onClick runs when the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
        public Graphic placeholder { get; set; }
    }

    public class ScrollRect : UIBehaviour
    {
        public float decelerationRate = 0.135f;
    }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}
