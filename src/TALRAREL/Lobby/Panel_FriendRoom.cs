/*
 * Friend-room popup that either creates a Hold'em room or joins one by a five-digit number. The
 * ShowFriendRoomPopupT1 event stores a GameRoomListData and opens the select page. Both actions
 * build a RoomConfig from that stored data and hand it off through Holdem_JoinT1, so the event
 * must have fired before either button is used.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Network;
using TALRAREL.Event;
using TALRAREL.Data;
using DG.Tweening.Plugins;
using App.Resources;

namespace TALRAREL.Lobby
{
    public class Panel_FriendRoom : Panel_Animation
    {
        /// <summary>
        /// Set only by Input. It stays null until the popup event arrives, and both room actions
        /// read from it.
        /// </summary>
        GameRoomListData data;

        [SerializeField] private InputField field;

        [SerializeField] private GameObject roomSelectPage; //방개설 수락
        [SerializeField] private GameObject roomJoinPage; //방입장 수락


        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener2<GameRoomListData>(eEventType.ShowFriendRoomPopupT1, Input);
        }

        private void Input(GameRoomListData data)
        {
            this.data = data;
            roomSelectPage.SetActive(true);
            roomJoinPage.SetActive(false);
            field.text = StringTable.GetString127();
            TogglePanel();
        }

        public void OnClickRoomMake()
        {
            // While Global_Data.isAuto is set this returns without dispatching or closing the
            // panel.
            if (Global_Data.isAuto)
                return;
            // Creation config: IsMake is true, RoomNo is 0 and the title comes from
            // StringTable.GetGameRoomTitle(). IsClosed is true only when UserMaxCount is 6, and
            // IsPaid is true for any nonzero Paid.
            var eventData = new RoomConfig
            {
                Kind = GameType.Holdem,
                Endpoint = Global_Data.FindServerByType(ServerType.Holdem),
                Port = data.Port,
                IsClosed = data.UserMaxCount == 6,
                Name = StringTable.GetGameRoomTitle(),
                BigBlind = data.BigBlind,
                SmallBlind = data.SmallBlind,
                RoomNo = 0,
                MinMoney = data.MinMoney,
                MaxMoney = data.MaxMoney,
                BuyIn = data.BuyIn,

                IsFriend = true,
                IsPaid = data.Paid == 0 ? false : true,
                IsMake = true,

                Ante = data.Ante,
                Position = data.roomNo
            };
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinT1, eventData);
            TogglePanel();
        }
        public void OnClickRoomJoinPage()
        {
            roomSelectPage.SetActive(false);
            roomJoinPage.SetActive(true);
            // Switching pages resets the field, so a number typed on an earlier visit is not
            // reused.
            field.text = StringTable.GetString127();
        }
        public void OnClickRoomMove()
        {
            int a;
            // Non-numeric or out-of-range text fails TryParse and gets the same popup as a number
            // of the wrong length.
            if (Int32.TryParse(field.text, out a))
            {
                // The length comes from the parsed value, so leading zeros drop out: "01234"
                // becomes 1234, which has four digits and is rejected, while "12345" passes.
                if (a.ToString().Length != 5)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(StringTable.GetEnterGameNoText(), null, null, null));
                    return;
                }

                // This check comes after validation, so an invalid number still shows its popup
                // while isAuto is set.
                if (Global_Data.isAuto)
                    return;
                // The join config differs from the creation config: it carries the typed
                // FriendRoomNo, the stored room's roomNo and Title, and EnterType 1, and it does
                // not set IsMake.
                var eventData = new RoomConfig
                {
                    Kind = GameType.Holdem,
                    Endpoint = Global_Data.FindServerByType(ServerType.Holdem),
                    Port = data.Port,
                    IsClosed = data.UserMaxCount == 6,
                    Name = data.Title,
                    BigBlind = data.BigBlind,
                    SmallBlind = data.SmallBlind,
                    BuyIn = data.BuyIn,

                    IsFriend = true,
                    FriendRoomNo = a,
                    RoomNo = data.roomNo,
                    MinMoney = data.MinMoney,
                    MaxMoney = data.MaxMoney,

                    IsPaid = data.Paid == 0 ? false : true,
                    Ante = data.Ante,
                    EnterType = 1,
                    Position = data.roomNo
                };
                GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinT1, eventData);
                TogglePanel();
            }
            else
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(StringTable.GetEnterGameNoText(), null, null, null));
            }
        }

    }
}
