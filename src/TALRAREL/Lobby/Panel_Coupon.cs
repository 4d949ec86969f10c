/*
 * Coupon entry panel. The OnClickCoupon event opens it, and it sends the typed code to the server.
 * A non-null CouponData reply triggers an attendance status request and a completion popup. The
 * panel closes whether or not the reply is null.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;


using TALRAREL.Network;
using TALRAREL.Data;
using DG.Tweening;
using TALRAREL.Event;
using App.Resources;

namespace TALRAREL.Lobby
{
    public class Panel_Coupon : Panel_Animation
    {
        [SerializeField] protected InputField inputField;
        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickCoupon, OnClickCoupon);
        }

        protected virtual void OnClickCoupon()
        {
            // The field is reset to StringTable.GetString127() before TogglePanel on every event,
            // so reopening does not show the previous code.
            inputField.text = StringTable.GetString127();
            TogglePanel();
        }

        public virtual void OnClickOK()
        {
            NetworkClient.Send(RequestFactory.cs_redeeming_coupons(inputField.text, OnCouponResponse));
        }


        public void OnChangeInputField(string s)
        {
            // Fires when the text length equals the field's characterLimit exactly, e.g. on the
            // 16th character with a limit of 16; shorter input shows nothing.
            if (s.Length == inputField.characterLimit)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.store_available_gift, null, null, null));
            }
        }

        protected virtual void OnCouponResponse(JToken token)
        {
            CouponData result = Global_Data.Function.ToObjectOrDefault<CouponData>(token);
            if (result == null)
            {
                // A null reply closes the panel with no popup and no attendance request.
                Hide(null);
                return;
            }
            NetworkClient.Send(RequestFactory.cs_get_attendance_status());
            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.gift_complete, null, null, null));
            Hide(null);
        }
    }
}
