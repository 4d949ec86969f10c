/*
 * A popup that lets a seated player add chips to their table stack. Initialize must run first: it
 * stores the master and subscribes to its events. The add-chip click opens or closes the popup
 * through RefreshView, and room-out or room-close events shut it. RefreshView works out the cap
 * maxAddChip from the account amount, the difference Amount1 - Amount2, the table's max bet and
 * the seat's table money, then sets the slider to span 0..maxAddChip. AddChipSlider turns each
 * slider position into addChipAmount, and OnClickOK sends that amount as SendGameAddOn.
 */
using TALRAREL.Sound;
using DG.Tweening;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Event;

namespace TALRAREL.Holdem
{
	public class Graphic_AddChipPopup : Graphic_ButtonPopup

	{
		/// <summary>
		/// Set by Initialize; every method reads room data and events through it, so the listeners
		/// must not fire before Initialize.
		/// </summary>
		private Master_Holdem holdemMaster;

		[SerializeField] private Text t_title;
		[SerializeField] private Slider sl_slider;
		[SerializeField] private Text t_balance;
		[SerializeField] private Text t_addChip;
		[SerializeField] private Text t_contextChip;
		/// <summary>
		/// Last amount worked out by AddChipSlider and the value OnClickOK sends; zero means
		/// nothing is sent.
		/// </summary>
		private long addChipAmount;
		/// <summary>
		/// True when the cap came from Amount1 - Amount2 rather than from the max bet or the
		/// account, which lets the balance label read ALLIN.
		/// </summary>
		private bool isAllIn;
		private long maxAddChip;
		
		public void Initialize(Master_Holdem a)
		{
			this.holdemMaster = a;
			a.Events.AddListener(eHoldemEventType.OnClickAddChip, RefreshView);
			a.Events.AddListener<int, bool>(eHoldemEventType.RecvGameRoomOutT2, this.RecvGameRoomOut);
			a.Events.AddListener(eHoldemEventType.RoomInCloseAllPopup, this.ClosePopup);
		}

		public void RefreshView()

		{
			// Everything below reads MySeat, so with no seat the popup hides instead of opening.
			if (this.holdemMaster.Data.MySeat == null || this.holdemMaster.Data.MySeat.Status == PlayerStatus.NoPlayer)
			{
				this.Hide(null);
			}else
			{
				if (t_contextChip != null)
				{
					t_contextChip.text = holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.STACK : LOCALIZATION.STACK;
				}

				if (t_title != null)
				{
					t_title.text = holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.TOPUPSTACK : LOCALIZATION.TOPUPSTACK;
				}
				
				// TogglePopup can also close an open popup, so the range is only rebuilt when it
				// ended up open.
				TogglePopup();
				if (isOpen)
				{
					sl_slider.minValue = 0;
					isAllIn = false;
					// Paid room: the cap is the smallest limit that applies. Example: max bet
					// 10000, table money 4000, account 20000, difference 3000 gives 24000 > 10000
					// and 3000 < 6000, so the cap is 3000 and isAllIn is set.
					if (holdemMaster.Data.RoomSettings.IsPaid)
					{
						if (Global_Data.Amount1 - Global_Data.Amount2 == 0)
						{
							isAllIn = true;
							maxAddChip = 0;
						}
						else if (Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid) + holdemMaster.Data.MySeat.TableMoney > holdemMaster.Data.GetMaxBet())
						{
							if (Global_Data.Amount1 - Global_Data.Amount2 < holdemMaster.Data.GetMaxBet() - holdemMaster.Data.MySeat.TableMoney)
							{
								isAllIn = true;
								maxAddChip = Global_Data.Amount1 - Global_Data.Amount2;
							}else
							{
								// A stack already above the max bet gets a cap of 0 rather than a
								// negative range.
								if (holdemMaster.Data.GetMaxBet() < holdemMaster.Data.MySeat.TableMoney)
								{
									maxAddChip = 0;
								}else
								{
									maxAddChip = holdemMaster.Data.GetMaxBet() - holdemMaster.Data.MySeat.TableMoney;
								}
							}
						}
						else if (Global_Data.Amount1 - Global_Data.Amount2 < Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid))
						{
							isAllIn = true;
							maxAddChip = Global_Data.Amount1 - Global_Data.Amount2;
						}
						else
						{
							maxAddChip = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid);
						}
					}
					else
					{
						// Free room: cap = min(max bet - table money, account), or 0 once the
						// stack reaches the max bet. Example: max 10000, table 7000, account 2000
						// gives 3000 > 2000, so the cap is 2000.
						if (holdemMaster.Data.MySeat.TableMoney >= holdemMaster.Data.GetMaxBet())
						{
							maxAddChip = 0;
						}
						else if ((holdemMaster.Data.GetMaxBet() - holdemMaster.Data.MySeat.TableMoney) > Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid))
						{
							maxAddChip = Global_Data.ServerInfo.GetAmount(holdemMaster.Data.RoomSettings.IsPaid);
						}
						else
						{
							maxAddChip = holdemMaster.Data.GetMaxBet() - holdemMaster.Data.MySeat.TableMoney;
						}
					}

					sl_slider.maxValue = maxAddChip;
					sl_slider.value = 0;
					// Called directly so the labels refresh even when the slider was already at 0
					// and no change event fires.
					AddChipSlider(0f);
					if (holdemMaster.Data.TableRules.IsPaid)
					{
						// The slider was just set to 0, so ALLIN shows here only when the cap
						// itself is 0 under an all-in case.
						t_balance.text = (sl_slider.value == sl_slider.maxValue) && isAllIn
							? LOCALIZATION.ALLIN
							: ((holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.ACCOUNTBALANCE : LOCALIZATION.ACCOUNTBALANCE) +
							   HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid), false));
					}
					else
					{
						t_balance.text = (holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.ACCOUNTBALANCE : LOCALIZATION.ACCOUNTBALANCE) +
							HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid), false);
					}
				}
			}
		}

		/// <summary>
		/// The seat and flag arguments are ignored; the popup closes only if the local player no
		/// longer holds a seat.
		/// </summary>
		private void RecvGameRoomOut(int pos, bool isme)
		{
			if (this.holdemMaster.Data.MySeat == null || this.holdemMaster.Data.MySeat.Status == PlayerStatus.NoPlayer)
			{
				base.OnClickCLOSE();
			}
		}

		//해당 지역에 접속했을 경우 Popup Close
		private void ClosePopup()
		{
			base.OnClickCLOSE();
		}

		public void AddChipSlider(float t)
		{

			// The amount comes from normalizedValue (0..1) times the cap, not from t; t only tells
			// whether the handle sits at the top end.
			double addChip = maxAddChip * sl_slider.normalizedValue;
			if (t == sl_slider.maxValue)
			{
				addChipAmount = (long) addChip;
				t_addChip.text = HoldemUtility.FormatChipAmount((long) addChip, false);
			}
			else
			{
				// Between the ends, the amount is rounded down to a whole number of big blinds.
				// Example: cap 3000, blind 200, position 0.55 gives 1650, which becomes 1600. At
				// the top end, 3000 is kept even when it is not a multiple.
				addChipAmount = ((long) addChip / holdemMaster.Data.RoomSettings.BigBlind) * holdemMaster.Data.RoomSettings.BigBlind;
				t_addChip.text = HoldemUtility.FormatChipAmount(((long) addChip / holdemMaster.Data.RoomSettings.BigBlind) * holdemMaster.Data.RoomSettings.BigBlind, false);
			}

			long dMoney = Global_Data.Amount1 - Global_Data.Amount2;
			if (holdemMaster.Data.TableRules.IsPaid)
			{
				// Shows ALLIN at the top end once the amount covers the whole difference Amount1 -
				// Amount2.
				t_balance.text = (sl_slider.value == sl_slider.maxValue) && dMoney <= addChipAmount
					? LOCALIZATION.ALLIN
					: ((holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.ACCOUNTBALANCE : LOCALIZATION.ACCOUNTBALANCE) +
					   HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid), false));
			}
			else
			{
				t_balance.text = (holdemMaster.Data.RoomSettings.IsPaid ? LOCALIZATION.ACCOUNTBALANCE : LOCALIZATION.ACCOUNTBALANCE) +
					HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.GetAmount(holdemMaster.Data.TableRules.IsPaid), false);
			}
		}

		public override void OnClickOK()
		{
			//Chip 추가
			if (addChipAmount != 0)
			{
				holdemMaster.Events.Dispatch(eHoldemEventType.SendGameAddOn, addChipAmount);
			}

			Hide(null);
		}
	}
}
