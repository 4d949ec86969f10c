/*
 * Drives the tournament registration popup. It opens when a TourRegsiterPopupT1 event delivers a
 * TournamentRoomInfo. It then fills in the buy-in, start-chip and balance texts and shows or hides
 * the double buy-in and ticket options by buy-in type. The two toggle handlers redraw parts of the
 * popup and recheck whether the player can afford it through CheckMoneyandChipB, which enables or
 * disables the OK button. OnClickOK packs the choices into a PacketHeader, dispatches it as
 * SendTourRegisterT1 and hides the popup.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
        public class Panel_TournamentRegisterPopup : Panel_Animation
        {
                /// <summary>
                /// Popup Content
                /// </summary>
                public Text t_subTitle;
                public Text t_haschip;
                public Text t_myMoney;
                public Image[] i_chip;
                public GameObject ico_chip;
                public GameObject ico_ticket;
                public Text t_buyIn;
                public Text t_startChip;
                public GameObject t_doubleBuyIn;
                public GameObject t_cantDoubleBuyIn;
                public Toggle toggleDoubleBuyIn;
                public GameObject t_ticketBuyIn;
                public GameObject t_cantTicketBuyIn;
                public Toggle toggleTicketBuyIn;

                /// <summary>
                /// Stored by OnTourRegsiterPopupT1 and read by the toggle handlers,
                /// CheckMoneyandChipB and OnClickOK, so those assume the popup has been opened at
                /// least once.
                /// </summary>
                private TournamentRoomInfo tourRoomInfo;

                /// <summary>
                /// Popup b
                /// </summary>
                public Button b_OK;
                /// <summary>
                /// Entries left for this player, reentry minus ReEntryCount; the double buy-in
                /// toggle is offered only when this is above 1.
                /// </summary>
                private int maxReentry;

                protected override void Awake()
                {
                        base.Awake();
                        // The popup opens only through this event, so it must be registered before
                        // any TourRegsiterPopupT1 is dispatched.
                        GlobalEventSystem.Instance.AddPrimaryListener2<TournamentRoomInfo>(eEventType.TourRegsiterPopupT1, OnTourRegsiterPopupT1);
                }

                private void OnTourRegsiterPopupT1(TournamentRoomInfo roomInfo)
                {
                        tourRoomInfo = roomInfo;

                        t_subTitle.text = StringTable.CachedString7755() + roomInfo.Title + StringTable.GetString8697();
                        t_haschip.text = roomInfo.paid == 1 ? StringTable.GetString306() : StringTable.GetString306();
                        t_myMoney.text = roomInfo.paid == 1 ? HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false) : HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Gold, false);
                        // BuyIn is a numeric string that includes the fee. For BuyIn "1100" and
                        // BuyIn_Fee 100, this shows the amount 1000, then the GetString310
                        // separator, then 100. A BuyIn of 0 shows GetString8532 instead.
                        t_buyIn.text = long.Parse(roomInfo.BuyIn) == 0 ? StringTable.GetString8532() : HoldemUtility.FormatChipAmount((long.Parse(roomInfo.BuyIn) - roomInfo.BuyIn_Fee), false) + StringTable.GetString310() + HoldemUtility.FormatChipAmount(roomInfo.BuyIn_Fee, false);
                        // For BuyinType 2 the chip amounts are replaced by the ticket's name.
                        if (roomInfo.BuyinType == 2) t_buyIn.text = roomInfo.BuyInTicketName;
                        t_startChip.text = HoldemUtility.FormatChipAmount(roomInfo.startchip, false);

                        foreach (Image image in i_chip)
                        {
                                // Every chip icon uses the money sprite when paid is 1 and the
                                // gold sprite otherwise, matching the balance chosen for
                                // t_myMoney.
                                image.sprite = roomInfo.paid == 1 ? Global_Sprite.GetIconSprite(IconType.money) : Global_Sprite.GetIconSprite(IconType.gold);
                        }

                        // Example: reentry 3 and ReEntryCount 1 give 2, so the double buy-in
                        // toggle can be shown.
                        maxReentry = roomInfo.reentry - roomInfo.ReEntryCount;
                        // Both toggles are reset without firing their callbacks, so reopening the
                        // popup never carries over choices from the previous room.
                        toggleTicketBuyIn.SetIsOnWithoutNotify(false);
                        toggleDoubleBuyIn.SetIsOnWithoutNotify(false);
                        // A free tournament with a normal buy-in type has no payment icon and no
                        // ticket option. It still offers the double buy-in toggle on the same
                        // terms as a paid one.
                        if (long.Parse(roomInfo.BuyIn) == 0 && roomInfo.BuyinType == 0)
                        {
                                t_doubleBuyIn.SetActive(true);
                                t_cantDoubleBuyIn.gameObject.SetActive(roomInfo.DoubleBuyin == 0);
                                toggleDoubleBuyIn.gameObject.SetActive(roomInfo.DoubleBuyin == 1 && maxReentry > 1);
                                ico_chip.SetActive(false);
                                ico_ticket.SetActive(false);

                                // t_ticketBuyIn is reached through a null-conditional here and in
                                // the else branch, while the other objects are used directly.
                                t_ticketBuyIn?.gameObject.SetActive(false);
                                t_cantTicketBuyIn.gameObject.SetActive(false);
                                toggleTicketBuyIn.gameObject.SetActive(false);
                        }
                        else
                        {
                                t_ticketBuyIn?.gameObject.SetActive(true);

                                if (roomInfo.BuyinType > 0) //잠자면서 뛰는 토너는 현금으로 베팅할 수 없다.
                                {
                                        t_cantDoubleBuyIn.gameObject.SetActive(false);
                                        toggleDoubleBuyIn.gameObject.SetActive(false);
                                        t_doubleBuyIn.SetActive(false);
                                        ico_chip.SetActive(false);
                                        ico_ticket.SetActive(true);
                                }
                                else
                                {
                                        t_doubleBuyIn.SetActive(true);
                                        t_cantDoubleBuyIn.gameObject.SetActive(roomInfo.DoubleBuyin == 0);
                                        toggleDoubleBuyIn.gameObject.SetActive(roomInfo.DoubleBuyin == 1 && maxReentry > 1);
                                        ico_chip.SetActive(true);
                                        ico_ticket.SetActive(false);
                                }

                                // A positive ticket count makes the ticket toggle available.
                                // Otherwise a "can't use ticket" label is shown in its place.
                                if (roomInfo.ticket > 0)
                                {
                                        t_cantTicketBuyIn.gameObject.SetActive(false);
                                        toggleTicketBuyIn.gameObject.SetActive(true);
                                        if(roomInfo.BuyinType > 0) //잠자면서 뛰는 토너는 별도의 티켓으로 재베팅이 불가능.
                                        {
                                                // Assigning isOn, unlike SetIsOnWithoutNotify, fires
                                                // the toggle's onValueChanged listeners. Disabling
                                                // the component then locks the ticket choice on for
                                                // this buy-in type.
                                                toggleTicketBuyIn.isOn = true;
                                                toggleTicketBuyIn.enabled = false;
                                        }
                                        else
                                        {
                                                toggleTicketBuyIn.enabled = true;
                                        }
                                }
                                else
                                {
                                        t_cantTicketBuyIn.gameObject.SetActive(true);
                                        toggleTicketBuyIn.gameObject.SetActive(false);
                                }
                        }


                        // The OK button state must be computed after the toggles are reset and
                        // configured, since CheckMoneyandChipB reads their isOn values.
                        CheckMoneyandChipB();
                        Show();
                }

                /// <summary>
                /// Doubles both parts of the buy-in and the start chips. For BuyIn "1100" with fee
                /// 100, the amounts become 2000 and 200, and startchip 5000 becomes 10000. Turning
                /// it off restores the single amounts.
                /// </summary>
                public void OnClickDoubleBuyInToggle(bool b)
                {
                        if (b)
                        {
                                t_buyIn.text = HoldemUtility.FormatChipAmount((long.Parse(tourRoomInfo.BuyIn) - tourRoomInfo.BuyIn_Fee) * 2, false) + StringTable.GetString310() + HoldemUtility.FormatChipAmount(tourRoomInfo.BuyIn_Fee * 2, false);
                                t_startChip.text = HoldemUtility.FormatChipAmount(tourRoomInfo.startchip * 2, false);
                                CheckMoneyandChipB();
                        }
                        else
                        {
                                t_buyIn.text = HoldemUtility.FormatChipAmount(long.Parse(tourRoomInfo.BuyIn) - tourRoomInfo.BuyIn_Fee, false) + StringTable.GetString310() + HoldemUtility.FormatChipAmount(tourRoomInfo.BuyIn_Fee, false);
                                t_startChip.text = HoldemUtility.FormatChipAmount(tourRoomInfo.startchip, false);
                                CheckMoneyandChipB();
                        }
                }

                /// <summary>
                /// Swaps the chip icon for the ticket icon while a ticket is used. The
                /// affordability check is rerun because a ticket cancels the doubled cost.
                /// </summary>
                public void OnClickTicketBuyInToggle(bool b)
                {
                        if (b)
                        {
                                ico_chip.SetActive(false);
                                ico_ticket.SetActive(true);
                                CheckMoneyandChipB();
                        }
                        else
                        {
                                ico_chip.SetActive(true);
                                ico_ticket.SetActive(false);
                                CheckMoneyandChipB();
                        }
                }

                /// <summary>
                /// The cost is BuyIn, doubled only when double buy-in is on and the ticket is off.
                /// It is compared with Gold when paid is 0 and with Money otherwise. Example: BuyIn
                /// "1100" doubled is 2200, so Gold 2000 disables OK.
                /// </summary>
                private void CheckMoneyandChipB()
                {
                        if ((long.Parse(tourRoomInfo.BuyIn) * (toggleTicketBuyIn.isOn == false && toggleDoubleBuyIn.isOn == true ? 2 : 1)) > (tourRoomInfo.paid == 0 ? Global_Data.ServerInfo.Gold : Global_Data.ServerInfo.Money))
                        {
                                b_OK.interactable = false;
                        }
                        else
                        {
                                // Even when affordable, a room whose buy-in type needs a ticket
                                // keeps OK disabled if the player holds no ticket.
                                if(tourRoomInfo.ticket == 0 && tourRoomInfo.BuyinType > 0)
                                {
                                        b_OK.interactable = false;
                                }
                                else
                                {
                                        b_OK.interactable = true;
                                }
                        }
                }

                /// <summary>
                /// PacketHeader fields are reused as carriers: Token holds the room Idx, Timestamp
                /// the raw buy-in, Mode 1 for ticket use, Flag 1 for double buy-in, and Version the
                /// paid flag.
                /// </summary>
                public void OnClickOK()
                {
                        GlobalEventSystem.Instance.Dispatch<PacketHeader>(eEventType.SendTourRegisterT1, new PacketHeader
                        {
                                Token = tourRoomInfo.Idx.ToString(),
                                Timestamp = long.Parse(tourRoomInfo.BuyIn),
                                Mode = (byte)(toggleTicketBuyIn.isOn ? 1 : 0),
                                Flag = (byte)(toggleDoubleBuyIn.isOn ? 1 : 0),
                                Version = tourRoomInfo.paid
                        });
                        Hide();
                }
        }
}
