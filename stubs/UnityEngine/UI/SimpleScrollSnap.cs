// Stand-in for the Simple Scroll-Snap package (not the real package): a paged scroll list, as plain state.
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
        /// <summary>The pages: the children of the scroll view's content (counted again by Refresh).</summary>
        public int NumberOfPanels { get; private set; }

        /// <summary>Counts the pages again after the code added or removed some.</summary>
        public void Refresh()
        {
            UnityEngine.UI.ScrollRect scroll = GetComponent<UnityEngine.UI.ScrollRect>();
            Transform content = scroll != null ? scroll.content : transform;
            NumberOfPanels = content == null ? 0 : content.childCount;
        }
    }
}
