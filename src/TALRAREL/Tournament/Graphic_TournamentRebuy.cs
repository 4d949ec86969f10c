/*
 * A tournament rebuy popup. BindRebuyEvents stores the holdem master and subscribes the handlers.
 * A rebuy-pop message with RebuyPop equal to 1 fills the currency label, icons, cost, chip, count
 * and time texts. The rebuy button is enabled only when the user's money covers the full rebuy
 * cost. Any other RebuyPop value hides the popup. Both the OnClickRebuy and RecvRebuyChoice events
 * reopen the popup through Show. B_Ok sends the rebuy request and can also send the rebuy choice,
 * while B_Cancle sends only the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;

namespace TALRAREL.Tournament
{
    public class Graphic_TournamentRebuy : Graphic_PopUp
    {
        protected Master_Holdem MasterHoldem;
        public Text t_myMoney;
        public Text t_rebuy;
        public Text t_addChip;
        public Text t_remainRebuy;
        public Text t_remainTime;
        public Button b_rebuy;

        public Text t_hasMoney;
        public Image[] i_icon;

        public virtual void BindRebuyEvents(Master_Holdem o_Holdem)
        {
            MasterHoldem = o_Holdem;

            o_Holdem.Events.AddListener<RebuyPopupData>(eHoldemEventType.RecvRebuyPopT1, RecvRebuyPopT1);
            o_Holdem.Events.AddListener<ProtocolMessages.AddOnInfo>(eHoldemEventType.RecvAddOnPopT1, RecvAddOnPopT1);

            o_Holdem.Events.AddListener(eHoldemEventType.OnClickRebuy, OnClickRebuy);
            o_Holdem.Events.AddListener(eHoldemEventType.RecvRebuyChoice, RecvRebuyChoice);
        }

        private void RecvRebuyPopT1(RebuyPopupData info)
        {
            if (info.RebuyPop == 1)
            {
                // IsPaid chooses both the label text and the icon sprite, so paid rooms show money
                // and other rooms show gold.
                t_hasMoney.text = MasterHoldem.Data.RoomSettings.IsPaid ? AdjustString.TOURNAMENT_MONEY : AdjustString.TOURNAMENT_GOLD;
                foreach (var icon in i_icon)
                    icon.sprite = MasterHoldem.Data.RoomSettings.IsPaid ? Global_Sprite.GetIconSprite(IconType.money) : Global_Sprite.GetIconSprite(IconType.gold);

                t_myMoney.text = HoldemUtility.FormatChipAmount(info.n64UserMoney, false);
                // The cost is shown as the net amount, then the fee string, then the fee. For
                // RebuyMoney 1100 and Fee 100, this shows 1000, then the fee text, then 100.
                t_rebuy.text = HoldemUtility.FormatChipAmount(info.RebuyMoney - info.Fee, false) + AdjustString.TOURNAMENT_ADDON_FEE + HoldemUtility.FormatChipAmount(info.Fee, false);
                t_addChip.text = HoldemUtility.FormatChipAmount(info.RebuyChip, false);
                t_remainRebuy.text = AdjustString.TOURNAMENT_REBUY_COUNT + info.RebuyRemainCnt.ToString() + AdjustString.JOINTSTRING_REBUY_AND_TOTALCOUNT + info.RebuyTotalCnt.ToString() + AdjustString.TOURNAMENT_COUNT;
                t_remainTime.text = AdjustString.TOURNAMENT_REMAINTIME;

                // The check uses the full RebuyMoney, fee included. With 1050 money and RebuyMoney
                // 1100, the button is disabled even though the net amount shown is 1000.
                if (info.n64UserMoney < info.RebuyMoney)
                {
                    b_rebuy.interactable = false;
                }
                else
                {
                    b_rebuy.interactable = true;
                }
            }
            else
                Hide(null);
        }
        public override void Show(UnityEngine.Events.UnityAction OnComplete = null)
        {
            // The money label is refreshed from the global server balance before the base show.
            // This replaces the value that the last rebuy-pop message wrote.
            myMoney_Refresh();

            base.Show(OnComplete);
        }

        private void myMoney_Refresh()
        {
            t_myMoney.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(MasterHoldem.Data.RoomSettings.IsPaid), false);
        }

        private void RecvAddOnPopT1(ProtocolMessages.AddOnInfo needData)
        {
            // Any add-on popup message closes this popup, whatever it contains.
            Hide(null);
        }

        public void B_Ok()
        {
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendRebuyT1, (byte)1);

            // MySeat must be non-null here. When the seat's table money is zero, the rebuy choice
            // is also sent right after the rebuy request.
            if (MasterHoldem.Data.MySeat.TableMoney == 0)
                MasterHoldem.Events.Dispatch(eHoldemEventType.SendRebuyChoice);

            // A warning is raised when the request count has already reached the limit, or when
            // the requests left are fewer than the setting count. For example, with limit 10,
            // count 8 and setting 3, only 2 are left, which is below 3, so the warning shows. The
            // rebuy request has already been dispatched by this point.
            if (Global_Data.mt_request_count >= Global_Data.mt_request_count_limit
                || Global_Data.mt_request_count_limit - Global_Data.mt_request_count < MasterHoldem.Data.GetRequestSettingCount())
            {
                HoldemUtility.LogTaggedNotice(AdjustString.MASTER_REQUEST, AdjustString.MASTER_REQUEST_COUNT + Global_Data.mt_request_count.ToString());
                HoldemUtility.LogTaggedNotice(AdjustString.MASTER_REQUEST, AdjustString.MASTER_REQUEST_COUNT_LIMIT + Global_Data.mt_request_count_limit.ToString());
                HoldemUtility.LogTaggedNotice(AdjustString.MASTER_REQUEST, AdjustString.MASTER_REQUEST_SETTING_COUNT + MasterHoldem.Data.GetRequestSettingCount().ToString());

                // Pressing OK on the warning dialog sends the rebuy choice through
                // SetRequestAlarmOk.
                MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.wanning, SetRequestAlarmOk, null, null));
            }

            // The popup hides whether or not the warning was raised.
            Hide(null);

        }

        private void SetRequestAlarmOk()
        {
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendRebuyChoice);
        }

        public void B_Cancle()
        {
            // Cancelling sends only the choice event, with no rebuy request.
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendRebuyChoice);
            Hide(null);
        }
        private void OnClickRebuy() => Show(null);

        private void RecvRebuyChoice() => Show(null);
    }
}
