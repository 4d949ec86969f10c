/*
 * Scene component that serves sprites from four inspector-filled arrays through static getters.
 * Awake stores the component as the shared instance, so the getters work only after that has run,
 * and a later Awake replaces it.
 */
using UnityEngine;

namespace TALRAREL.Data
{
    public class Global_Sprite : MonoBehaviour
    {
        private static Global_Sprite instance = null;
        /// <summary>
        /// Returns the stored instance as is; it is null before any Awake.
        /// </summary>
        private static Global_Sprite Instance { get { if (null == instance) { return null; } return instance; } }

        [SerializeField]
        private Sprite[] avataSprites;
        [SerializeField]
        private Sprite[] iconSprites;
        [SerializeField]
        private Sprite[] cardBackSprites;
        [SerializeField]
        private Sprite[] broadcastSprites;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The enum value is the array index. An unassigned array, or an index at or past the end,
        /// returns null, so with three avatar sprites index 3 gives null. The other three getters
        /// work the same way, with the broadcast one taking a plain int.
        /// </summary>
        public static Sprite GetAvatarSprite(AvatarType index)
        {
            if (Instance.avataSprites == null)
            {
                return null;
            }
            if (Instance.avataSprites.Length <= (int)index)
            {
                return null;
            }
            return Instance.avataSprites[(int)index];
        }

        public static Sprite GetIconSprite(IconType index)
        {
            if (Instance.iconSprites == null)
            {
                return null;
            }
            if (Instance.iconSprites.Length <= (int)index)
            {
                return null;
            }
            return Instance.iconSprites[(int)index];
        }

        public static Sprite GetCardBackSprite(CardBackColorType index)
        {
            if (Instance.cardBackSprites == null)
            {
                return null;
            }
            if (Instance.cardBackSprites.Length <= (int)index)
            {
                return null;
            }
            return Instance.cardBackSprites[(int)index];
        }

        public static Sprite GetBroadcastSprite(int index)
        {
            if (Instance.broadcastSprites == null)
            {
                return null;
            }
            if (Instance.broadcastSprites.Length <= index)
            {
                return null;
            }
            return Instance.broadcastSprites[index];
        }
    }
}
