/*
 * A buy-in popup variant that only edits the auto-rebuy setting. It listens just for the
 * auto-rebuy setting click, switches to a smaller panel and reuses the base RefreshAll. OK sends
 * the toggle and stack amount as a StatusCode. Close only hides, skipping the base cancel path.
 */
using TALRAREL.Data;
using TALRAREL.Sound;
using DG.Tweening;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
	public class Graphic_AutoRebuyPopup : Graphic_BuyInPopup

	{
		public override void Initialize(Master_Holdem a)
		{
			this.holdemMaster = a;
			a.Events.AddListener(eHoldemEventType.OnClickAutoRebuySetting, OnAutoRebuySetting);
		}

		void OnAutoRebuySetting()
		{
			normalSize = new Vector2(1080f, 781f);
			RefreshAll();
		}

		public override void OnClickOK()
		{
			holdemMaster.Events.Dispatch(eHoldemEventType.SendGameAutoRebuyT1,
				new StatusCode(tg_autoRebuy.isOn ? (byte) 1 : (byte) 0, (int) sl_auto.value));
			Hide(null);
		}

         public override void OnClickCLOSE()
         {
             Hide(null);
         }

		protected override void PlayOpenSound()
		{
			holdemMaster.LocalSound.PlaySound(LOBBY_Sound.BuyInPopupShow, false);
		}
	}
}
