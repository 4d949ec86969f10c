// Stand-in for the Unity engine (not the real engine): ScrollRect as plain state (content and scroll position), no scrolling.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        RectTransform m_Content;
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        /// <summary>The object that holds the rows (a child named "Content", made when the scene did not give one).</summary>
        public RectTransform content
        {
            get
            {
                if (m_Content == null)
                {
                    Transform found = transform == null ? null : transform.Find("Viewport/Content") ?? transform.Find("Content");
                    m_Content = found != null ? found as RectTransform : UIParts.Child<RectTransform>(this, "Content");
                }
                return m_Content;
            }
            set { m_Content = value; }
        }

        /// <summary>(0,0) is the bottom left, (0,1) the top left; a new list shows its top.</summary>
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set { m_NormalizedPosition = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }
    }
}
