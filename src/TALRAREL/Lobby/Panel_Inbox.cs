/*
 * Inbox panel with gift, ticket and avatar tabs, each filled from a server list. OnClickInbox and
 * OnShowTicket toggle the panel and tell the lobby to hide its inbox badge. When the panel opens,
 * they load one tab and also request the other lists so the alarm counts are refreshed. Tab
 * buttons deactivate all three tabs and send a request whose second delegate activates the chosen
 * tab. Gift and ticket replies rebuild their scroll content from scratch, while avatar replies
 * reuse a pooled list of rows, and pending notices in that reply re-show the lobby badge through
 * ShowInboxNew.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace TALRAREL.Lobby
{
    public class Panel_Inbox : Panel_Animation
    {
        [SerializeField] private GameObject giftPrefab;
        [SerializeField] private GameObject ticketPrefab;
        [SerializeField] private GameObject avatarPrefab;

        [SerializeField] private ScrollRect giftscroll;
        [SerializeField] private ScrollRect ticketscroll;
        [SerializeField] private ScrollRect avatarscroll;

        [SerializeField] private PanelTab gift;
        [SerializeField] private PanelTab ticket;
        [SerializeField] private PanelTab avatar;

        [SerializeField] private Button b_recvAll;

        /// <summary>
        /// Pool of avatar rows. It grows as needed and is never shrunk; rows beyond the current
        /// reply are hidden rather than destroyed.
        /// </summary>
        List<EmoticonBoxItem> avatarItemList = new List<EmoticonBoxItem>();

        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickInbox, OnClickInbox);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickTicket, OnShowTicket);
            // RefreshInbox reloads only the gift tab and does not toggle the panel.
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.RefreshInbox, OnClickGift);
        }

        private void OnClickInbox()
        {
            TogglePanel();
            GlobalEventSystem.Instance.Dispatch(eEventType.HideInboxnNew);

            // isOn is read after TogglePanel, so the requests below are sent only when this click
            // opened the panel, not when it closed it.
            if (isOn)
            {
                OnClickGift();

                // Null is passed in place of a tab activator, so these replies update content and
                // counts without switching tabs.
                NetworkClient.Send(RequestFactory.cs_ticket_list(OnTicketListResponse, null));
                NetworkClient.Send(RequestFactory.cs_emoticon_list(OnEmoctionListResponse, null));
            }

        }
        private void OnShowTicket()
        {
            TogglePanel();
            GlobalEventSystem.Instance.Dispatch(eEventType.HideInboxnNew);

            if (isOn)
            {
                // Opens on the ticket tab; the emoticon request keeps the avatar count current.
                OnClickTicket();
                NetworkClient.Send(RequestFactory.cs_ticket_list(OnTicketListResponse, null));
                NetworkClient.Send(RequestFactory.cs_emoticon_list(OnEmoctionListResponse, null));
            }
        }
        void AllTabUnset()
        {
            gift.Deactivate();
            ticket.Deactivate();
            avatar.Deactivate();
        }
        public void OnClickGift()
        {
            AllTabUnset();
            // The gift tab is activated only by the delegate handed to the request, so it stays
            // inactive until that delegate runs.
            NetworkClient.Send(RequestFactory.cs_mailbox_list(OnGoodsListResponse, delegate { gift.Activate(); }));
        }
        public void OnClickTicket()
        {
            AllTabUnset();
            NetworkClient.Send(RequestFactory.cs_ticket_list(OnTicketListResponse, delegate { ticket.Activate(); }));
        }
        /// <summary>
        /// The card, emoticon and notice buttons only clear the tab selection; no list is loaded
        /// for them here.
        /// </summary>
        public void OnClickCard()
        {
            AllTabUnset();
        }
        public void OnClickEmoticon()
        {
            AllTabUnset();
        }
        public void OnClickAvatar()
        {
            AllTabUnset();
            NetworkClient.Send(RequestFactory.cs_emoticon_list(OnEmoctionListResponse, delegate { avatar.Activate(); }));
        }
        public void OnClickNotice()
        {
            AllTabUnset();
        }

        public void OnClickAllRecv()
        {
            // No reply handler is given, so the gift list is not reloaded from here.
            NetworkClient.Send(RequestFactory.cs_mailbox_receive_all());
        }

        private void OnGoodsListResponse(JToken result)
        {
            InBoxData listdata = Global_Data.Function.ToObjectOrDefault<InBoxData>(result);
            if (listdata == null)
                return;

            // Destroy takes effect at the end of the frame, so the old rows disappear once the new
            // ones are in place.
            foreach (Transform trans in giftscroll.content.transform)
                Destroy(trans.gameObject);

            for (int i = 0; i < listdata.List.Length; i++)
            {
                GameObject item = Instantiate(giftPrefab, giftscroll.content);
                item.GetComponent<InboxItem>().SetInboxData(listdata.List[i]);
            }
            // Receive-all is enabled only while at least one gift is listed, and the tab badge
            // gets the same count, e.g. 3 gifts give 3.
            b_recvAll.interactable = listdata.List.Length == 0 ? false : true;
            gift.SetAlarmCount(listdata.List.Length);
        }

        private void OnTicketListResponse(JToken result)
        {
            InBoxData listdata = Global_Data.Function.ToObjectOrDefault<InBoxData>(result);
            if (listdata == null)
                return;

            foreach (Transform trans in ticketscroll.content.transform)
                Destroy(trans.gameObject);

            for (int i = 0; i < listdata.List.Length; i++)
            {
                GameObject item = Instantiate(ticketPrefab, ticketscroll.content);
                item.GetComponent<InboxItem2>().ShowInbox(listdata.List[i]);
            }
            // Unlike the gift tab, no button state depends on the ticket count.
            ticket.SetAlarmCount(listdata.List.Length);
        }
        private void OnEmoctionListResponse(JToken result)
        {
            EmoticonBoxData listdata = Global_Data.Function.ToObjectOrDefault<EmoticonBoxData>(result);
            if (listdata == null)
                return;

            // allCount is the number of AvatarType names, and emptyCount is a fixed value
            // subtracted from it below.
            var allCount = Enum.GetNames(typeof(AvatarType)).Length;
            var emptyCount = 8;
            for (int i = 0; i < listdata.List.Length; i++)
            {
                EmoticonBoxItem item;
                // Reuses the pooled row at this index if there is one; otherwise a new row is
                // instantiated and added to the pool.
                if (avatarItemList.Count > i)
                    item = avatarItemList[i];
                else
                {
                    item = Instantiate(avatarPrefab, avatarscroll.content).GetComponent<EmoticonBoxItem>();
                    avatarItemList.Add(item);
                }
                item.gameObject.SetActive(true);
                // Maps Idx into the avatar index space: with 20 AvatarType names, Idx 1003 gives
                // (20 - 8) + 2 = 14, and the row is marked current when
                // Global_Data.ServerInfo.Avatar is 14.
                var overlapidx = (allCount - emptyCount) + (listdata.List[i].Idx - 1001);
                item.SetEmoticonBoxData(listdata.List[i], Global_Data.ServerInfo.Avatar == overlapidx);
            }

            // Hides leftover pooled rows, e.g. with 5 pooled rows and a reply of 3, rows 3 and 4
            // are hidden.
            if (avatarItemList.Count > listdata.List.Length)
            {
                for (int i = listdata.List.Length; i < avatarItemList.Count; i++)
                {
                    avatarItemList[i].gameObject.SetActive(false);
                }
            }

            // Re-raises the lobby inbox badge, which OnClickInbox hid, whenever the reply reports
            // pending notices.
            if (listdata.NoticeBox > 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.ShowInboxNew);
            }

            // An empty list hides the avatar alarm instead of showing a count of zero.
            if (listdata.List.Length == 0)
            {
                avatar.HideAlarm();
            }
            else
            {

                avatar.SetAlarmCount(listdata.List.Length);
            }

        }

    }
}
