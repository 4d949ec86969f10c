/*
 * A popup for choosing the buy-in when taking a seat. A booking-ready event for this user checks
 * funds, sets confirm and cancel callbacks, records the seat, then recomputes the slider range and
 * texts and starts the seat timer. Slider moves pass through BuyInSlider, ApplyBuyInValue and
 * UpdateBuyInDisplay, which clamp the amount and write selectBuyinValue and the labels. OK hands a
 * BetRecord with seat, amount and auto-rebuy settings to the confirm callback. Close hands over a
 * seat -1 record. Both clear a paused state and dispatch SendFinish. Initialize must run before
 * any event arrives.
 */
using System;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Sound;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;

namespace TALRAREL.Holdem
{
	public class Graphic_BuyInPopup : Graphic_ButtonPopup

	{
		protected Master_Holdem holdemMaster;
		[SerializeField] protected RectTransform rt_bg;
		[SerializeField] protected Text t_roomBlind;
		[SerializeField] private Text t_buyInMoney;
		[SerializeField] protected Text t_min;
		[SerializeField] protected Text t_max;
		[SerializeField] protected Slider sl_buyin;
		[SerializeField] protected Text t_balance;
		[SerializeField] protected Text t_remainTime;
		[SerializeField] protected Toggle tg_autoRebuy;
		[SerializeField] protected Slider sl_auto;
		[SerializeField] private GameObject g_autoRebuy;
		[SerializeField] protected Text t_stackText;
		/// <summary>
		/// Panel size with auto-rebuy off; a subclass may replace it before RefreshAll.
		/// </summary>
		protected Vector2 normalSize = new Vector2(1400f, 997f);
		[SerializeField] protected Vector2 largeSize = new Vector2(1400, 1288);
		/// <summary>
		/// Both callbacks are set in HandleBookingReady; until then OK and close skip them.
		/// </summary>
		private UnityAction<BetRecord> okCallback;
		private UnityAction<BetRecord> closeCallback;
		/// <summary>
		/// Built in HandleBookingReady; OnClickOK reuses only its SeatNo.
		/// </summary>
		private BetRecord seatOnRequest;
		protected Coroutine remainTimeCoroutine;
		private long maxBuyIn;
		private bool isAllIn;
		/// <summary>
		/// While false, RefreshBuyInRange moves the selection to maxBuyIn; OK and close set it
		/// true.
		/// </summary>
		private bool isSubmitted;
		public long selectBuyinValue;
		/// <summary>
		/// True after a range reset or a slider move past maxBuyIn; OnClickOK then submits the
		/// account amount instead of selectBuyinValue.
		/// </summary>
		private bool isAtMax = true;


		/// <summary>
		/// Copy of the slider's maxValue that ApplyBuyInValue uses for its arithmetic.
		/// </summary>
		private double sliderMax;

		public virtual void Initialize(Master_Holdem a)
		{
			this.holdemMaster = a;
			a.Events.AddListener<int, int>(eHoldemEventType.RecvBookingReadyT2, this.HandleBookingReady);
			a.Events.AddListener<int, bool>(eHoldemEventType.RecvGameRoomOutT2, this.RecvGameRoomOut);
			a.Events.AddListener<bool>(eHoldemEventType.RecvGameRebuyT1, OnRecvGameRebuy);
			a.Events.AddListener(eHoldemEventType.RecvGameInit, this.RecvGameInit);
			a.Events.AddListener(eHoldemEventType.RecvTodayMoney, this.OnRecvTodayMoney);
		}

		public void RandomizeBuyIn()
		{
			// Integer Range gives 0..99. Example: 37 with min 1000 and max 5000 lerps to 2480.
			float percentage = UnityEngine.Random.Range(0, 100);
			sl_buyin.value = (long) Mathf.Lerp(holdemMaster.Data.GetMinBet(), holdemMaster.Data.GetMaxBet(), Mathf.Clamp01(percentage / 100));
		}

		protected void RefreshAll()
		{
			// Opens without a booking event, so no callbacks or seat record are created here.
			OnAfterShow();
			RefreshBuyInRange();
			RefreshTexts();
		}

		/// <summary>
		/// BuyIn 예약
		/// </summary>
		protected void HandleBookingReady(int a, int b)
		{
			// Booking events for other users are ignored.
			if (b != Global_Data.ServerInfo.UserIdx)
			{
				return;
			}

			SetCallbacks(SendSeatOnConfirm, SendSeatOnCancel);
			// Too little money for the minimum bet: a paid room offers a shop link. Closing runs
			// OnClickCLOSE, which sends the seat -1 cancel record.
			if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid) < holdemMaster.Data.GetMinBet())//OwnMoney < MinBuyIn
			{
				if (holdemMaster.Data.RoomSettings.IsPaid)
				{
					holdemMaster.Events.Dispatch(eHoldemEventType.OneButtonT1,
						new DialogOptions(PopupMessages.BRINGIN_NOT_ENOUGH_CHIP, () =>
						{
							GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop);
						}));
				}else
				{
					holdemMaster.Events.Dispatch(eHoldemEventType.OneButtonT1,
						new DialogOptions(PopupMessages.NEW_BUYIN_NOT_ENOUGH_CHIP, null));
				}
				
				this.OnClickCLOSE();
			}
			else if(Global_Data.Amount2 >= Global_Data.Amount1 
				|| Global_Data.Amount1 - Global_Data.Amount2 < holdemMaster.Data.GetMinBet())
			{
				holdemMaster.Events.Dispatch(eHoldemEventType.OneButtonT1,
					new DialogOptions(PopupMessages.RECHECK_POINT, null));
				this.OnClickCLOSE();
			}else
			{
				//금액 최신화
				holdemMaster.Events.Dispatch(eHoldemEventType.SendTodayMoney);
				OnAfterShow();
				// The amount stored here is not reused; OnClickOK builds a fresh record.
				seatOnRequest = new BetRecord(Global_Data.ServerInfo.UserIdx, a, selectBuyinValue, 0, 10);
				isSubmitted = false;
				RefreshBuyInRange();
				RefreshTexts();
			}
		}

		private void OnRecvGameRebuy(bool a)
		{
		}

		private void RefreshBuyInRange()
		{
			if (sl_buyin != null)
			{
				isAllIn = false;
				isAtMax = true;

				// With OptionEnabled, the slider top is the max bet capped by the player's Money
				// on paid tables or Gold otherwise.
				if (holdemMaster.Data.RoomSettings.OptionEnabled)
				{
					long temp = holdemMaster.Data.GetMaxBet();
					if ((holdemMaster.Data.TableRules.IsPaid ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold) >= temp)
					{
						SetSliderMax(temp);
					}else
					{
						SetSliderMax(holdemMaster.Data.TableRules.IsPaid ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold);
					}
				}else
				{
					SetSliderMax(holdemMaster.Data.GetMaxBet());
				}
				
				sl_buyin.minValue = holdemMaster.Data.GetMinBet();
				// Paid room: maxBuyIn is the difference when it is the binding limit (all-in),
				// else the max bet or the account amount. Example: account 8000, top 5000,
				// difference 3000 gives an all-in cap of 3000.
				if (holdemMaster.Data.RoomSettings.IsPaid)
				{
					var dMoney = Global_Data.Amount1 - Global_Data.Amount2;
					if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid) > sliderMax)
					{
						if (dMoney < sliderMax)
						{
							isAllIn = true;
							maxBuyIn = dMoney;
						}else
						{
							maxBuyIn = holdemMaster.Data.GetMaxBet();
						}
					}
					else if (dMoney < Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid))
					{
						isAllIn = true;
						maxBuyIn = dMoney;
					}
					else
					{
						maxBuyIn = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid);
					}
				}
				else
				{
					if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid) > sliderMax)
					{
						maxBuyIn = holdemMaster.Data.GetMaxBet();
					}
					else
					{
						maxBuyIn = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid);
					}
				}

				// So each refresh before submitting selects the maximum.
				if (isSubmitted == false)
				{
					isSubmitted = false;
					ApplyBuyInValue(maxBuyIn);
				}
			}
		}

		private void SetSliderMax(long a)
		{
			sl_buyin.maxValue = a;
			sliderMax = a;
		}

		/// <summary>
		/// With b false the amount is a. With b true the amount is rebuilt from the slider position
		/// and a only becomes the handle's resting position.
		/// </summary>
		private void ApplyBuyInValue(long a, bool b = false)
		{
			if (sl_buyin == null)
			{
				UpdateBuyInDisplay(a, a);
			}
			else
			{
				double c = 0;
				if (b == false)
				{
					sl_buyin.value = a;
					c = a;
				}
				else
				{
					double d = 0;
					// Maps the position over min..sliderMax, rounded to the nearest integer.
					// Example: min 1000, top 5000, position 0.5 gives 3000.
					c = (sliderMax - sl_buyin.minValue) * sl_buyin.normalizedValue + sl_buyin.minValue;
					d = c % 1;
					c -= d;
					c += Mathf.Round((float) d);
				}

				if (b)
				{
					if (holdemMaster.Data.TableRules.IsPaid)
					{
						// Reaching the difference Amount1 - Amount2 snaps to the difference, or to
						// the account amount if the account is smaller.
						if (c >= Global_Data.Amount1 - Global_Data.Amount2)
						{
							if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) >= c)
							{
								c = Global_Data.Amount1 - Global_Data.Amount2;
							}
							else
							{
								c = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid);
							}
						}
						else
						{
							// Below the minimum gives the minimum, or 0 when the account cannot
							// cover it. An account within range and at or below c gives the
							// account. At or above the top gives the top.
							if (c <= sl_buyin.minValue)
							{
								if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) < sl_buyin.minValue)
								{
									c = 0;
								}
								else
								{
									c = sl_buyin.minValue;
								}
							}else if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) <= c 
							      && Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) <= sliderMax)
							{
								c = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid);
							}else if (c >= sliderMax)
							{
								c = sliderMax;
							}else
							{
								// Otherwise round down to a big-blind multiple, not below the
								// minimum. Example: 2750 with blind 200 gives 2600.
								c -= c % holdemMaster.Data.TableRules.BigBlind;
								if (c < sl_buyin.minValue)
								{
									c = sl_buyin.minValue;
								}
							}
						}
					}else
					{
						if (c <= sl_buyin.minValue)
						{
							if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) < sl_buyin.minValue)
							{
								c = 0;
							}
							else
							{
								c = sl_buyin.minValue;
							}
						}else if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) <= c 
						          && Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid) <= sliderMax)
						{
							c = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid);
						}else if (c >= sliderMax)
						{
							c = sliderMax;
						}else
						{
							c -= c % holdemMaster.Data.TableRules.BigBlind;
							if (c < sl_buyin.minValue)
							{
								c = sl_buyin.minValue;
							}
						}
					}
				}
				

				// Keeps the handle from resting below the slider minimum.
				if (a < sl_buyin.minValue) a = (long) sl_buyin.minValue;
				UpdateBuyInDisplay((long) c, a);
			}
		}

		private void UpdateBuyInDisplay(long a, long b)
		{
			if (sl_buyin != null)
			{
				if (a == maxBuyIn)
				{
					// SetValueWithoutNotify moves the handle without calling BuyInSlider again.
					sl_buyin.SetValueWithoutNotify(maxBuyIn);
				}
				else
				{
					sl_buyin.SetValueWithoutNotify(b);
				}
			}
			
			selectBuyinValue = a;
			
			t_buyInMoney.text = HoldemUtility.FormatChipAmount(a, false);
			// ALLIN shows when all-in applies and the selection equals the whole difference.
			t_balance.text = isAllIn && (selectBuyinValue == Global_Data.Amount1 - Global_Data.Amount2) ? LOCALIZATION.ALLIN
				: ((holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.NEWBUYINBALANCE : LOCALIZATION.NEWBUYINBALANCE) +
				   HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid), false));
		}

		private void RefreshTexts()
		{
			if (t_roomBlind != null)
			{
				t_roomBlind.text = LOCALIZATION.BLIND_INNER + HoldemUtility.FormatChipAmount(holdemMaster.Data.RoomSettings.SmallBlind, false) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(holdemMaster.Data.RoomSettings.BigBlind, false);
			}

			if (t_min != null)
			{
				t_min.text = HoldemUtility.FormatChipAmount(holdemMaster.Data.GetMinBet(), true);
				// At a friend table where Gold is below the max bet, the max label shows the
				// player's own Money or Gold.
				if (holdemMaster.Data.TableRules.IsFriend && Global_Data.ServerInfo.Gold < holdemMaster.Data.GetMaxBet())
				{
					t_max.text = HoldemUtility.FormatChipAmount(holdemMaster.Data.TableRules.IsPaid ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold, false);
				}
				else
				{
					t_max.text = HoldemUtility.FormatChipAmount(holdemMaster.Data.GetMaxBet(), true);
				}
			}

			// Resets the selection to maxBuyIn on every text refresh.
			ApplyBuyInValue(maxBuyIn);
			t_stackText.text = ((int) holdemMaster.Data.RoomSettings.AutoRebuyAmount) + StringTable.GetString270();
			tg_autoRebuy.isOn = holdemMaster.Data.RoomSettings.AutoRebuy;
			sl_auto.value = holdemMaster.Data.RoomSettings.AutoRebuyAmount;

			if (holdemMaster.Data.RoomSettings.AutoRebuy == false)
			{
				// The panel size follows the saved auto-rebuy flag.
				rt_bg.sizeDelta = this.normalSize;
			}
			else
			{
				rt_bg.sizeDelta = largeSize;
			}

			if (t_remainTime != null)
			{
				if (remainTimeCoroutine != null)
				{
					// Stopped first so only one countdown updates the label.
					StopCoroutine(remainTimeCoroutine);
				}

				remainTimeCoroutine = StartCoroutine(RemainTimeCountdown(holdemMaster.Data.SeatLimit));
			}
		}

		/// <summary>
		/// Counts down a seconds. Once more than a second of deltaTime has built up, the whole
		/// seconds are subtracted. At zero a paused game is resumed with SendFinish, and the popup
		/// closes through the base close, without the cancel callback.
		/// </summary>
		protected IEnumerator RemainTimeCountdown(int a)
		{
			if (a < 1)
			{
				yield break;
			}
			else
			{
				t_remainTime.text = LOCALIZATION.NEWBUYINCLOSETEXT + (new TimeSpan(0, 0, a)).ToString();
				float temp = 0;
				while (true)
				{
					temp += Time.deltaTime;
					if (temp > 1f)
					{
						a -= (int) temp;
						t_remainTime.text = LOCALIZATION.NEWBUYINCLOSETEXT + (new TimeSpan(0, 0, a)).ToString();
						temp = 0;
					}

					if (a <= 0)
					{
						if (holdemMaster.Data.IsPaused)
						{
							holdemMaster.Data.IsPaused = false;
							if (holdemMaster.Data.MySeat != null)
							{
								holdemMaster.Data.MySeat.IsSitOut = false;
							}

							holdemMaster.Events.Dispatch(eHoldemEventType.SendFinish);
						}

						CloseOnTimeout();
						break;
					}
					else
					{
						yield return null;
					}
				}
			}
		}

		/// <summary>
		/// Closes without the cancel callback when the local seat is gone.
		/// </summary>
		private void RecvGameInit()
		{
			if (this.holdemMaster.Data.MySeat == null || this.holdemMaster.Data.MySeat.Status == PlayerStatus.NoPlayer)
			{
				base.OnClickCLOSE();
			}
		}

		private void RecvGameRoomOut(int pos, bool isme)
		{
			if (this.holdemMaster.Data.MySeat == null || this.holdemMaster.Data.MySeat.Status == PlayerStatus.NoPlayer)
			{
				base.OnClickCLOSE();
			}
		}

		private void OnRecvTodayMoney()
		{
			// A money update rebuilds the range, which also resets an unsubmitted selection to the
			// maximum.
			RefreshBuyInRange();
		}

		private void SetCallbacks(UnityAction<BetRecord> a, UnityAction<BetRecord> b)
		{
			okCallback = a;
			closeCallback = b;
		}

		private void SendSeatOnConfirm(BetRecord a)
		{
			holdemMaster.Events.Dispatch(eHoldemEventType.SendSeatOnT1, a);
		}

		private void SendSeatOnCancel(BetRecord a)
		{
			holdemMaster.Events.Dispatch(eHoldemEventType.SendSeatOnT1, a);
		}

		private void CloseOnTimeout()
		{
			base.OnClickCLOSE();
		}

		public void OnClickMin()
		{
			ApplyBuyInValue((long) sl_buyin.minValue);
		}

		public void OnClickMax()
		{
			ApplyBuyInValue(maxBuyIn);
		}

		public void OnClickAutoRebuy(bool isOn)
		{
			// Stops a running size tween so quick toggles do not fight; on open the panel grows
			// before its content shows, on close the content hides before it shrinks.
			rt_bg.DOKill();

			if (isOn)
			{
				rt_bg.DOSizeDelta(largeSize, 0.2f).OnComplete(() =>
				{
					g_autoRebuy.SetActive(true);
				});
			}
			else
			{
				g_autoRebuy.SetActive(false);
				rt_bg.DOSizeDelta(normalSize, 0.2f);
			}
		}

		public void BuyInSlider(float i)
		{
			// Past maxBuyIn counts as the maximum. Otherwise the position is rounded down to big
			// blinds and used as the handle's resting spot.
			if ((long)i > maxBuyIn)
			{
				ApplyBuyInValue(maxBuyIn, true);
				isAtMax = true;
			}
			else
			{
				ApplyBuyInValue((long) ((long) i / holdemMaster.Data.RoomSettings.BigBlind) * holdemMaster.Data.RoomSettings.BigBlind, true);
				isAtMax = false;
			}
		}

		public void AutoRebuySlider(float i)
		{
			t_stackText.text = HoldemUtility.FormatChipAmount((long) i, false) + StringTable.GetString270();
		}

		public override void OnClickOK()
		{

			isSubmitted = true;

			// Needs at least one whole big blind. Example: blind 200 and selection 150 give 0, and
			// the popup stays open.
			if (selectBuyinValue / holdemMaster.Data.RoomSettings.BigBlind * holdemMaster.Data.RoomSettings.BigBlind > 0)
			{
				long settedMoney;

				if (selectBuyinValue == maxBuyIn)
				{
					settedMoney = maxBuyIn;
				}
				else
				{
					// Above the account, or after reaching the top, the account amount is sent
					// instead.
					if (selectBuyinValue > Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid) || isAtMax)
					{
						settedMoney = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid);
					}else
					{
						settedMoney = selectBuyinValue;
					}
					
				}
				BetRecord temp = new BetRecord(Global_Data.ServerInfo.UserIdx, seatOnRequest.SeatNo, settedMoney,
					Convert.ToByte(tg_autoRebuy.isOn), (int) sl_auto.value);
				// Saves the choice in room settings; the amount becomes 0 when auto-rebuy is off.
				holdemMaster.Data.RoomSettings.AutoRebuy = tg_autoRebuy.isOn;
				if (tg_autoRebuy.isOn)
				{
					holdemMaster.Data.RoomSettings.AutoRebuyAmount = (int) sl_auto.value;
				}
				else
				{
					holdemMaster.Data.RoomSettings.AutoRebuyAmount = 0;
				}

				if (okCallback != null)
				{
					okCallback(temp);
				}

				// Submitting also resumes a paused game.
				if (holdemMaster.Data.IsPaused)
				{
					holdemMaster.Data.IsPaused = false;
					holdemMaster.Data.MySeat.IsSitOut = false;
					holdemMaster.Events.Dispatch(eHoldemEventType.SendFinish);
				}

				holdemMaster.Events.Dispatch(eHoldemEventType.SendTodayMoney);
				
				Hide(null);
			}
		}

		public override void OnClickCLOSE()
		{
			isSubmitted = true;
			// Seat -1 with zero amount marks a cancelled seat request.
			BetRecord temp = new BetRecord(Global_Data.ServerInfo.UserIdx, -1, 0, 0, 0);
			if (closeCallback != null)
			{
				closeCallback(temp);
			}

			if (holdemMaster.Data.IsPaused)
			{
				holdemMaster.Data.IsPaused = false;
				holdemMaster.Data.MySeat.IsSitOut = false;
				holdemMaster.Events.Dispatch(eHoldemEventType.SendFinish);
			}

			base.OnClickCLOSE();
		}

		protected override void PlayOpenSound()
		{
			holdemMaster.LocalSound.PlaySound(LOBBY_Sound.BuyInPopupShow, false);
		}

		/// <summary>
		/// Closing plays no sound.
		/// </summary>
		protected override void PlayCloseSound()
		{
		}
	}
}
