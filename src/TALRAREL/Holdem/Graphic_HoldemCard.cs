using TALRAREL.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// One card on the table: a community card slot or a seat's hole card. It shows a card sprite
    /// from Sprite_Holdem, can light its highlight corners for the winning hand, and is hidden
    /// again when released.
    /// </summary>
    public class Graphic_HoldemCard : MonoBehaviour
    {
        [SerializeField] private Image i_card;
        [SerializeField] private GameObject g_highlight;
        [SerializeField] private GameObject g_effect;

        /// <summary>
        /// 1-based slot of a community card (1 to 5); 0 until Setup runs.
        /// </summary>
        private int slot;

        /// <summary>
        /// Shows the card for slot n with its highlight off. The sprite follows through UpdateImg.
        /// </summary>
        public void Setup(int n)
        {
            slot = n;
            g_highlight.SetActive(false);
            gameObject.SetActive(true);
        }

        public void UpdateImg(Sprite sprite)
        {
            i_card.sprite = sprite;
        }

        /// <summary>
        /// Hole-card reveal: sets the sprite and shows the card. isJoker marks the first of the two
        /// cards, which also clears the highlight the last hand left; PlayerCardEffect turns the
        /// reveal effect on; SoundPlay plays the card-open sound on the table the card belongs to.
        /// </summary>
        public void SetCard(Sprite sprite, bool isJoker, bool PlayerCardEffect, bool SoundPlay, int index)
        {
            slot = index + 1;
            if (isJoker)
            {
                g_highlight.SetActive(false);
            }
            i_card.sprite = sprite;
            g_effect.SetActive(PlayerCardEffect);
            gameObject.SetActive(true);
            if (SoundPlay)
            {
                Master_Holdem master = GetComponentInParent<Master_Holdem>();
                if (master != null)
                {
                    master.LocalSound.PlaySound(LOBBY_Sound.CardOpen, false);
                }
            }
        }

        public void ActivateHighlightCorners()
        {
            g_highlight.SetActive(true);
        }

        public void DeactivateHighlightCorners()
        {
            g_highlight.SetActive(false);
        }

        /// <summary>
        /// Clears the card: highlight and effect off, slot forgotten, object hidden.
        /// </summary>
        public void Released()
        {
            g_highlight.SetActive(false);
            g_effect.SetActive(false);
            slot = 0;
            gameObject.SetActive(false);
        }
    }
}
