/*
 * Fills the tournament re-entry popup when a TournamentRoomInfo arrives on the event system, and
 * wires OK to dispatch the re-entry request. The request carries 1 when the double buy-in toggle
 * is on and 0 otherwise. OnClickDoubleBuyIn redraws the price and starting chips for a single or a
 * doubled entry from the stored RoomInfo.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Sound;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Graphic_ReentryLobbyPopup : Graphic_ButtonPopup
{
    [SerializeField] private Text t_hasMoney;
    [SerializeField] private Image[] i_icon;
    [SerializeField] private Text t_myMoney;

    [SerializeField] private Text t_buyInMoney;
    [SerializeField] private Text t_startMoney;

    [SerializeField] private GameObject cantDoubleBuyIn;
    [SerializeField] private Toggle doubleBuyIn;
    [SerializeField] private Text t_remainCnt;

    private int remainCnt;
    private TournamentRoomInfo RoomInfo;

    protected override void Awake()
    {
        base.Awake();
        GlobalEventSystem.Instance.AddPrimaryListener2<TournamentRoomInfo>(eEventType.TourLobbyRegsiterPopupT2,
            OnClick);
    }

    private void OnClick(TournamentRoomInfo info)
    {
        RoomInfo = info;

        // Re-enabled on every open because OnClickDoubleBuyIn can disable it.
        doubleBuyIn.interactable = true;
        t_hasMoney.text = info.paid == 1 ? StringTable.GetString307() : StringTable.GetString306();

        foreach (Image i in i_icon)
        {
            i.sprite = info.paid == 1 ? Global_Sprite.GetIconSprite(IconType.money) : Global_Sprite.GetIconSprite(IconType.gold);
        }

        t_myMoney.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(info.paid == 1), false);

        // Remaining re-entries; for example, 3 allowed with 1 used leaves 2.
        remainCnt = info.reentry - info.ReEntryCount;
        if (remainCnt > 0)
        {
            t_remainCnt.text = StringTable.GetString308() + remainCnt.ToString();
        }
        else
        {
            t_remainCnt.text = StringTable.GetString309();
        }
        
        // Double buy-in is offered only when the room allows it and at least two re-entries
        // remain.
        if (info.DoubleBuyin == 1 && remainCnt > 1)
        {
            cantDoubleBuyIn.SetActive(false);
            doubleBuyIn.gameObject.SetActive(true);
            doubleBuyIn.SetIsOnWithoutNotify(false);
            doubleBuyIn.targetGraphic.color = new Color(1, 1, 1, 1);
        }
        else
        {
            cantDoubleBuyIn.SetActive(true);
            doubleBuyIn.gameObject.SetActive(false);
            // Unlike SetIsOnWithoutNotify above, setting isOn raises the toggle's value-changed
            // event.
            doubleBuyIn.isOn = false;
        }

        // Shows the buy-in minus the fee, then the fee. A BuyIn of "1100" with a fee of 100 shows
        // 1000 and 100.
        t_buyInMoney.text =
            HoldemUtility.FormatChipAmount(long.Parse(info.BuyIn) - info.BuyIn_Fee, false) + StringTable.GetString310() +
            HoldemUtility.FormatChipAmount(info.BuyIn_Fee, false);
        t_startMoney.text = HoldemUtility.FormatChipAmount(info.startchip, false);

        // The toggle state is read when OK is pressed, not when the popup opens.
        UnityAction buttonEvent = () =>
        {
            GlobalEventSystem.Instance.Dispatch<TournamentRoomInfo, byte>(eEventType.SendTourLobbyReentryT2, info, (byte) (doubleBuyIn.isOn ? 1 : 0));
        };

        AddOkButtonEvent(buttonEvent);
        AddCancelButtonEvent(null);
    }

    public void OnClickDoubleBuyIn(bool isOn)
    {
        if (isOn)
        {
            // With fewer than two entries left, the toggle is switched back off and locked.
            if (remainCnt <= 1)
            {
                doubleBuyIn.isOn = !isOn;
                doubleBuyIn.interactable = false;
                return;
            }

            doubleBuyIn.targetGraphic.color = new Color(1, 1, 1, 0);
            // Doubling gives 2000 and 200 for the same room, and twice the starting chips.
            t_buyInMoney.text =
                HoldemUtility.FormatChipAmount(long.Parse(RoomInfo.BuyIn) * 2 - RoomInfo.BuyIn_Fee * 2, false) + StringTable.GetString310() +
                HoldemUtility.FormatChipAmount(RoomInfo.BuyIn_Fee * 2, false);
            t_startMoney.text = HoldemUtility.FormatChipAmount(RoomInfo.startchip * 2, false);
        }
        else
        {
            doubleBuyIn.targetGraphic.color = new Color(1, 1, 1, 1);
            t_buyInMoney.text =
                HoldemUtility.FormatChipAmount(long.Parse(RoomInfo.BuyIn) - RoomInfo.BuyIn_Fee, false) + StringTable.GetString310() +
                HoldemUtility.FormatChipAmount(RoomInfo.BuyIn_Fee, false);
            t_startMoney.text = HoldemUtility.FormatChipAmount(RoomInfo.startchip, false);
        }
    }

    protected override void ShowSound()
    {
        Global_Sound.instance.PlaySfx(LOBBY_Sound.BuyInPopupShow, false);
    }
}
