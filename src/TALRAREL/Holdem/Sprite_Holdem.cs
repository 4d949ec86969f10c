/*
 * Serves sprites to the rest of the game through static getters that read one scene instance:
 * Awake stores the instance in a static field, and each getter indexes that instance's
 * inspector-filled arrays. Calls made before any Awake has run dereference null and throw. Card
 * faces are picked by suit, then by the global CardType setting (two-colour, four-colour or
 * four-colour white, one array per suit for each), then by card number used as the array index. A
 * non-positive card index, or a suit or CardType value that matches no case, falls back to the
 * card back for the global back colour. The other getters index their arrays directly with no
 * range check.
 */
using UnityEngine;
using UnityEngine.U2D;
using TALRAREL.Data;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    public class Sprite_Holdem : MonoBehaviour
    {
        /// <summary>
        /// Written by Awake; if several instances wake, the last one to do so is the one every
        /// static getter reads.
        /// </summary>
        private static Sprite_Holdem instance = null;

        /// <summary>
        /// Two-colour face sets, one per suit, each indexed by the CARD_NUMBER value, so each array
        /// needs an entry for every number value passed in.
        /// </summary>
        [SerializeField]
        private Sprite[] cloverSprites;
        [SerializeField]
        private Sprite[] diamondSprites;
        [SerializeField]
        private Sprite[] heartSprites;
        [SerializeField]
        private Sprite[] spaceSprites;

        /// <summary>
        /// Four-colour face sets, used when Global_Data.CardType is FourColor.
        /// </summary>
        [SerializeField]
        private Sprite[] cloverFourSprites;
        [SerializeField]
        private Sprite[] diamondFourSprites;
        [SerializeField]
        private Sprite[] heartFourSprites;
        [SerializeField]
        private Sprite[] spaceFourSprites;


        /// <summary>
        /// Used when Global_Data.CardType is FourColor_White.
        /// </summary>
        [SerializeField]
        private Sprite[] cloverFourWhiteSprites;
        [SerializeField]
        private Sprite[] diamondFourWhiteSprites;
        [SerializeField]
        private Sprite[] heartFourWhiteSprites;
        [SerializeField]
        private Sprite[] spaceFourWhiteSprites;

        /// <summary>
        /// Indexed by the ChipType value cast to int.
        /// </summary>
        [SerializeField]
        private Sprite[] chipSprites;
        [SerializeField]
        private Sprite[] handJokboSprites;
        [SerializeField]
        private Sprite[] playerActionSprites;
        /// <summary>
        /// Index 0 is returned for a false argument to GetTabSprite, index 1 for true.
        /// </summary>
        [SerializeField]
        private Sprite[] tabSprites;
        [SerializeField]
        private Sprite[] emoticonSprites;
        [SerializeField]
        private Sprite[] textconSprites;
        [SerializeField]
        private Sprite[] roomMoveSprites;
        [SerializeField]
        private Sprite[] wathSprites;
        /// <summary>
        /// Handed out whole by GetNormalWinSprites, as is splitWinSprites by GetSplitWinSprites.
        /// </summary>
        [SerializeField]
        private Sprite[] normalWinSprites;
        [SerializeField]
        private Sprite[] splitWinSprites;
        [SerializeField]
        private Sprite[] historyActionSprites;
        [SerializeField] private Sprite[] historyPosSprites;

        [SerializeField]
        private Sprite[] tableSprites;

        /// <summary>
        /// Indexed by the Global_Data.TableColor value cast to int.
        /// </summary>
        [SerializeField]
        private Sprite[] tableSprites_horizontal;

        /// <summary>
        /// Returns the stored instance, which is null until an Awake has run; every getter goes
        /// through here.
        /// </summary>
        private static Sprite_Holdem Instance
        {
            get
            {
                if (instance == null)
                {
                    return null;
                }
                else
                {
                    return instance;
                }
            }
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Maps a 1-based card index to a face sprite: the index minus one is split into a number
        /// (remainder by 13) and a suit value (quotient plus 1), then the suit and the style
        /// setting pick the array.
        /// </summary>
        public static Sprite GetCardSpriteByIndex(int n)
        {
            // Zero and negative indices return the back sprite instead of a face.
            if (n <= 0)
            {
                return Global_Sprite.GetCardBackSprite(Global_Data.CardBackColor);
            }

            // For n = 14: (14 - 1) % 13 = 0 and (14 - 1) / 13 + 1 = 2, so number index 0 of suit
            // value 2; n = 52 gives number 12 and suit value 4.
            CARD_NUMBER nNum = (CARD_NUMBER)((n - 1) % 13);
            CARD_KIND nKind = (CARD_KIND)((n - 1) / 13 + 1);

            switch (nKind)
            {
                case CARD_KIND.CLOVER:
                    {
                        // The style setting picks one of the three arrays for this suit; a
                        // CardType value matching none of them reaches break and then the
                        // card-back return at the end.
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.cloverSprites[(int)nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.cloverFourSprites[(int)nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.cloverFourWhiteSprites[(int)nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.DIAMOND:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.diamondSprites[(int)nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.diamondFourSprites[(int)nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.diamondFourWhiteSprites[(int)nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.HEART:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.heartSprites[(int)nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.heartFourSprites[(int)nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.heartFourWhiteSprites[(int)nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.SPACE:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.spaceSprites[(int)nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.spaceFourSprites[(int)nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.spaceFourWhiteSprites[(int)nNum];
                                }
                        }
                    }
                    break;
                // A suit value matching none of the four cases returns the card back.
                default:
                    {
                        return Global_Sprite.GetCardBackSprite(Global_Data.CardBackColor);
                    }
            }
            return Global_Sprite.GetCardBackSprite(Global_Data.CardBackColor);
        }

        /// <summary>
        /// Same lookup as GetCardSpriteByIndex, but suit and number are given directly, so there is
        /// no 1-based conversion and no non-positive check; the number is used as the array index
        /// as it is.
        /// </summary>
        public static Sprite GetCardSpriteByKind(CARD_KIND _nKind, CARD_NUMBER _nNum)
        {         
            switch (_nKind)
            {
                case CARD_KIND.CLOVER:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.cloverSprites[(int)_nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.cloverFourSprites[(int)_nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.cloverFourWhiteSprites[(int)_nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.DIAMOND:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.diamondSprites[(int)_nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.diamondFourSprites[(int)_nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.diamondFourWhiteSprites[(int)_nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.HEART:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.heartSprites[(int)_nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.heartFourSprites[(int)_nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.heartFourWhiteSprites[(int)_nNum];
                                }
                        }
                    }
                    break;
                case CARD_KIND.SPACE:
                    {
                        switch (Global_Data.CardType)
                        {
                            case CardType.TwoColor:
                                {
                                    return Instance.spaceSprites[(int)_nNum];
                                }
                            case CardType.FourColor:
                                {
                                    return Instance.spaceFourSprites[(int)_nNum];
                                }
                            case CardType.FourColor_White:
                                {
                                    return Instance.spaceFourWhiteSprites[(int)_nNum];
                                }
                        }
                    }
                    break;
                default:
                    {
                        return Global_Sprite.GetCardBackSprite(Global_Data.CardBackColor);
                    }
            }
            return Global_Sprite.GetCardBackSprite(Global_Data.CardBackColor);
        }

        /// <summary>
        /// The enum value is the array index, so the chipSprites order must follow ChipType.
        /// </summary>
        public static Sprite GetChipSprite(ChipType _chipType)
        {
            return Instance.chipSprites[(int)_chipType];
        }

        public static Sprite GetHandJokboSprite(int _nIndex)
        {
            return Instance.handJokboSprites[_nIndex];
        }

        public static Sprite GetPlayerActionSprite(int _nIndex)
        {
            return Instance.playerActionSprites[_nIndex];
        }

        /// <summary>
        /// Picks index 1 when the argument is true and index 0 when it is false.
        /// </summary>
        public static Sprite GetTabSprite(bool _bHoldem)
        {
            return Instance.tabSprites[_bHoldem ? 1 : 0];
        }
        public static Sprite GetEmoticonSprite(int _nIndex)
        {
            return Instance.emoticonSprites[_nIndex];
        }
        public static Sprite GetTextconSprite(int _nIndex)
        {
            return Instance.textconSprites[_nIndex];
        }
        /// <summary>
        /// Returns the serialized array itself, not a copy, so a caller that changes its elements
        /// changes what later calls return.
        /// </summary>
        public static Sprite[] GetNormalWinSprites()
        {
            return Instance.normalWinSprites;
        }

        public static Sprite[] GetSplitWinSprites()
        {
            return Instance.splitWinSprites;
        }

        /// <summary>
        /// -1 returns null instead of indexing; any other value goes straight to the array.
        /// </summary>
        public static Sprite GetHistoryActionSprite(int nIndex)
        {
            if (nIndex == -1) return null;

            return Instance.historyActionSprites[nIndex];
        }

        public static Sprite GetHistoryPosSprite(int nIndex)
        {
            return Instance.historyPosSprites[nIndex];
        }

        /// <summary>
        /// Reads the horizontal table set, with the global TableColor as the index.
        /// </summary>
        public static Sprite GetTableHorizontalSprite()
        {         
           return Instance.tableSprites_horizontal[(int)Global_Data.TableColor];
        }
    }
}
