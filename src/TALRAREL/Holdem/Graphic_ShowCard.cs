/*
 * Holds a show-cards toggle and two card images, and sets the image sprites from card indices.
 */
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    public class Graphic_ShowCard : MonoBehaviour
    {
        public CardOpenType openType;
        [SerializeField] Toggle toggle;
        [SerializeField] Image[] i_cards;

        public bool IsToggleOn()
        {
            return toggle.isOn;
        }

        public void SetCardSprites(int[] cards)
        {
            // Reads only the first two entries, so both arrays need at least two elements; null
            // image slots are skipped.
            for (int i = 0; i < 2; i++)
            {
                if (i_cards[i] == null)
                    continue;
                i_cards[i].sprite = Sprite_Holdem.GetCardSpriteByIndex(cards[i]);
            }
        }
    }
}
