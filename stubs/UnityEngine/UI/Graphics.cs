// Stand-in for the Unity engine (not the real engine): UI graphics (Graphic, Text, Image, RawImage) as plain state, no drawing.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>No art to measure: the size is left as it is.</summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic, IConsoleControl
    {
        [SerializeField] string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public string ConsoleText { get { return text; } }

        public void ConsoleInput(string input) { text = input; }
    }

    /// <summary>`show` prints the name of its sprite (missing art is a blank named after the field that holds it: a card
    /// shows as its suit's sprite list and index); an image without a sprite is not shown.</summary>
    public class Image : MaskableGraphic, IConsoleControl
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public string ConsoleText { get { return m_Sprite == null ? null : m_Sprite.name; } }

        public void ConsoleInput(string input) { }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    /// <summary>Pointer hits on a canvas: the stand-in keeps only its enabled state.</summary>
    public class GraphicRaycaster : UIBehaviour { }

    public static class LayoutRebuilder
    {
        /// <summary>No layout to compute: sizes stay as the code set them.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
