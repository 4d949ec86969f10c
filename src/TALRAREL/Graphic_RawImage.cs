using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL
{
    /// <summary>
    /// A RawImage that remembers which file it shows, so ImageCache skips loading the same file
    /// into it twice.
    /// </summary>
    public class Graphic_RawImage : MonoBehaviour
    {
        [SerializeField] protected RawImage rawImage;

        public string TextureName { get; private set; }

        /// <summary>
        /// With isSizeFit the height is changed to keep the texture's aspect at the current width.
        /// </summary>
        public void SetTexture(Texture2D tex, string textureName, bool isSizeFit)
        {
            TextureName = textureName;
            if (rawImage == null)
                return;

            rawImage.texture = tex;
            if (isSizeFit && tex != null && tex.width > 0)
            {
                RectTransform rt = rawImage.rectTransform;
                if (rt != null)
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.x * tex.height / tex.width);
            }
        }
    }
}
