using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// One pooled chip. It shows the sprite of its chip type, flies between two points, and goes
    /// back to the pool (inactive) when released.
    /// </summary>
    public class Graphic_HoldemChip : MonoBehaviour
    {
        [SerializeField] private Image i_chip;

        /// <summary>
        /// Returns the chip to its pool. Any running move is stopped first, so a late tween cannot
        /// move a chip that has been handed out again.
        /// </summary>
        public void delete()
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }

        public void SetSprite(Sprite sprite)
        {
            i_chip.sprite = sprite;
        }

        /// <summary>
        /// Draw order inside the stack: a higher order draws over a lower one.
        /// </summary>
        public void setSortAm(int order)
        {
            transform.SetSiblingIndex(order);
        }

        /// <summary>
        /// Places the chip at from and moves it to to over duration seconds. With release set the
        /// chip goes back to the pool when it lands.
        /// </summary>
        public void MoveChip(Vector3 from, Vector3 to, bool release, float duration)
        {
            transform.DOKill();
            transform.position = from;
            Tweener tween = transform.DOMove(to, duration);
            if (release)
            {
                tween.OnComplete(delete);
            }
        }
    }
}
