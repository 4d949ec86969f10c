/*
 * Keeps the lobby user panel in step with Global_Data.ServerInfo and hides or reshows the avatar
 * block around other popups. Start registers the event listeners and a repeating invoke. A
 * Lobby_UpdateUserInfo event repaints the avatar, nickname and amounts from ServerInfo. Escape or
 * another popup closing makes g_Avatar visible again after ActiveBackBtn hid it.
 */
using App.Resources;
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;

namespace TALRAREL.Lobby
{
    public class Graphic_LobbyUserInfo : MonoBehaviour
    {
        /// <summary>
        /// 프로필 이미지
        /// </summary>
        [SerializeField]
        private Image i_avatar;
        /// <summary>
        /// 닉네임
        /// </summary>
        [SerializeField]
        private Text t_nick;
        /// <summary>
        /// 캐시
        /// </summary>
        [SerializeField]
        private Text t_money;
        /// <summary>
        /// 골드(보유 머니)
        /// </summary>
        [SerializeField]
        private Text t_gold;
        /// <summary>
        /// 젬
        /// </summary>
        [SerializeField]
        private Text t_gem;

        [SerializeField]
        private GameObject g_Avatar;
        [SerializeField]
        private Button B_Back_Profile;
        [SerializeField]
        private Text t_profile_gold;
        void Start()
        {
            GlobalEventSystem.Instance.AddPrimaryListener(TALRAREL.Event.eEventType.Lobby_UpdateUserInfo, OnAccountChanged);
            GlobalEventSystem.Instance.AddSecondaryListener(TALRAREL.Event.eEventType.InputEscape, ActiveAvatar);
            GlobalEventSystem.Instance.AddSecondaryListener(TALRAREL.Event.eEventType.OtherPopupClose, ActiveAvatar);
            // The method is invoked by name, first after 30 seconds and then every 30 seconds, so
            // the table string must name a method on this component.
            InvokeRepeating(StringTable.GetString8475(), 30, 30);
        }

        void UpdateUserMoney()
        {
            TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqUserMoneyUpdate());
        }

        /// <summary>
        /// 회원 정보 변할 때 GRP_User에 아바타,닉네임,머니 업데이트
        /// </summary>
        void OnAccountChanged()
        {
            i_avatar.sprite = TALRAREL.Data.Global_Sprite.GetAvatarSprite((TALRAREL.Data.AvatarType)Global_Data.ServerInfo.Avatar);
            t_nick.text = Global_Data.ServerInfo.FormatNickWithColor();
            // The amount fields may be unassigned on a prefab; both t_profile_gold and t_gold show
            // ServerInfo.Money.
            if (t_profile_gold != null)
            {
                t_profile_gold.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false);
            }
            if (t_gem != null)
            {
                t_gem.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Gem, false);
            }
            if (t_gold != null)
            {
                t_gold.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false);
            }

        }

        public void OnClickAvatar()
        {
            // The profile-open event is dispatched first, then SettingUpdate.
            GlobalEventSystem.Instance.Dispatch(TALRAREL.Event.eEventType.OnClickProfile);
            GlobalEventSystem.Instance.Dispatch(TALRAREL.Event.eEventType.SettingUpdate);
        }
        public void ActiveBackBtn()
        {
            // Hidden here and shown again by ActiveAvatar from the escape and popup-close
            // listeners.
            g_Avatar.SetActive(false);
        }
        public void ActiveAvatar()
        {
            g_Avatar.SetActive(true);
        }
    }
}
