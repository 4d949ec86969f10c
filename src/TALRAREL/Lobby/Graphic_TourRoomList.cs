/*
 * Fills one tournament lobby row from a TourRoomListData record and keeps its time label current.
 * ApplyRoomData stores the record and stops any timer the row is already running. It then writes
 * the title, seat count, buy-in and prize text, and picks a StatusType from statusview and the
 * fail and isjoin flags; that type indexes the color, sprite and title arrays. Timers run on
 * Global_UtilManager's coroutine host and dispatch UpdateTournamentList when a countdown ends, so
 * the list can be rebuilt. OnClickShowRoomInfo passes the stored record's index and paid flag to
 * the detail view.
 */
using System;
namespace TALRAREL.Lobby
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;

	using TALRAREL.Data;
	using TALRAREL.Event;
	using App.Resources;

	using DG.Tweening;
	using Newtonsoft.Json.Linq;
	using TMPro;

	public class Graphic_TourRoomList : GameRoomItem
	{
		public Text t_win;
		/// <summary>
		/// Indexed by (int)StatusType, as are sprite_status, t_statusTitles and sprite_statusTitle,
		/// so each array must have a slot for every type the code can pick.
		/// </summary>
		public Color[] colorStatus;
		public Image i_status;
		public Sprite[] sprite_status;
		public Sprite sprite_joinSuccess;
		public Image i_statusTitle;
		public Text t_statusTitle;
		public string[] t_statusTitles;
		public Sprite[] sprite_statusTitle;

		public Text t_remainTimeTitle;
		public Text t_remainTime;

		public Image[] i_icoList;

		TourRoomListData roomData;
		/// <summary>
		/// Kept so that a row reused with new data can stop its old timer before starting another.
		/// </summary>
		Coroutine timerCoroutine;

		public void ApplyRoomData(TourRoomListData p_data)
		{
			roomData = p_data;
			// Without this stop, an earlier timer would keep writing into the same text alongside
			// the new one.
			if (timerCoroutine != null) Global_UtilManager.Instance.StopCoroutine(timerCoroutine);
			timerCoroutine = null;

			t_title.text = p_data.Title;
			t_person.text = p_data.usercnt + StringTable.GetString278() + p_data.maxuser;
			// A buy-in of zero shows the free label instead of an amount; BuyIn must parse as a
			// long or this line throws.
			t_buyin.text = StringTable.BuyInLabel() + (long.Parse(p_data.BuyIn) == 0 ? StringTable.FreeLabel() : HoldemUtility.FormatChipAmount(long.Parse(p_data.BuyIn), false)) + StringTable.GetString124();
			t_win.text = StringTable.GuaranteedLabel() + HoldemUtility.FormatChipAmount(long.Parse(p_data.TotalPrize), false);
			// BuyinType 2 replaces the guaranteed-prize text with the reward label.
			if (p_data.BuyinType == 2)
				t_win.text = StringTable.RewardLabel();

			StatusType type = StatusType.Join;
			// Values above 5 log and return early, leaving status sprites, colors and icons as the
			// previous data set them.
			if (p_data.statusview > 5)
			{
				HoldemUtility.NoOpTaggedLogD(StringTable.StatusViewLogTag(), StringTable.StatusViewLogMessage(), true);
				return;
			}
			else
			{
				// Values 3 and 4 match no case, so type stays Join and no timer starts.
				switch (p_data.statusview)
				{
					case 0:
						// StartTime is compared with UtcNow, so it is read as UTC. Example: a
						// start 40 minutes away is under one hour of ticks and gives
						// RegisteringHurry.
						if (DateTime.Parse(p_data.StartTime).Ticks - DateTime.UtcNow.Ticks < TimeSpan.TicksPerHour)
						{
							type = StatusType.RegisteringHurry;
						}
						else
						{
							type = StatusType.Registering;
						}						

						TimeSpan tempLeftTime = new TimeSpan(DateTime.Parse(p_data.StartTime).Ticks - DateTime.UtcNow.Ticks);
						// When a day or more remains, ShowRegisteringRemainTime shows the local
						// start date instead of a countdown.
						if (tempLeftTime.Days > 0)
						{
							t_remainTimeTitle.text = StringTable.RegisteringDaysTitle();
						}
						else
						{
							t_remainTimeTitle.text = StringTable.RegisteringTitle();
						}

						cWnStartRegisteringTimer(p_data, tempLeftTime);
						break;
					case 1:
						type = StatusType.AddRegistering;		
						t_remainTimeTitle.text = StringTable.AddRegisteringTitle();
						// Counts down to StartTime plus addsign seconds. For example, addsign 600
						// ends ten minutes after the start, and then the list refresh is
						// dispatched.
						timerCoroutine = Global_UtilManager.Instance.StartTimerCoroutine(
							false,
							new TimeSpan(DateTime.Parse(p_data.StartTime).Ticks + (TimeSpan.TicksPerSecond * p_data.addsign) - DateTime.UtcNow.Ticks),
							(ref TimeSpan leftTime) => {
								t_remainTime.text = leftTime.ToString(StringTable.RemainTimeFormat());
								},
							(ref TimeSpan leftTime) => {
								if (t_remainTime != null)
								{
									t_remainTime.text = leftTime.ToString(StringTable.RemainTimeFormat());
								}
								},
							() =>
							{
								GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
							});
						break;
					case 2:
						type = StatusType.Proceeding;
						t_remainTimeTitle.text = StringTable.ProceedingTitle();
						// Begins from the time elapsed since StartTime and has no end callback.
						timerCoroutine = Global_UtilManager.Instance.StartTimerCoroutine(
							true,
							new TimeSpan(DateTime.UtcNow.Ticks - DateTime.Parse(p_data.StartTime).Ticks),
							(ref TimeSpan leftTime) => {
								t_remainTime.text = leftTime.ToString(StringTable.RemainTimeFormat());
								},
							(ref TimeSpan leftTime) => {
								if (t_remainTime != null)
								{
									t_remainTime.text = leftTime.ToString(StringTable.RemainTimeFormat());
								}
							}, null);
						break;
					case 5:
						type = StatusType.NotStartYet;
						t_remainTimeTitle.text = StringTable.RegisteringDaysTitle();
						// Shows a fixed local start date, with the cached time-zone offset
						// formatted into the pattern; no timer runs.
						if (t_remainTime != null) t_remainTime.text = DateTime.Parse(p_data.StartTime).ToLocalTime().ToString(string.Format(StringTable.StartDateFormat(), Global_Data.CachedTimeZone_Offset));
						break;

				}
				
			}		
				

			// fail overrides any status. For joined rows the colors come from the status type,
			// while the sprite below uses Join.
			if (p_data.fail > 0)
			{
				type = StatusType.Fail;
				t_remainTimeTitle.color = colorStatus[(int)type];
				t_remainTime.color = colorStatus[(int)type];
			}
			else if (p_data.isjoin > 0)
			{

				t_remainTimeTitle.color = colorStatus[(int)type];
				t_remainTime.color = colorStatus[(int)type];
				type = StatusType.Join;
			}
			else
			{

				t_remainTimeTitle.color = colorStatus[(int)type];
				t_remainTime.color = colorStatus[(int)type];
			}

			i_status.sprite = sprite_status[(int)type];
			
			// A joined row that is still registering gets the join-success title and
			// sprite_status[2] instead of its type's own.
			if (p_data.isjoin > 0 && p_data.statusview == 0)
			{
				i_statusTitle.sprite = sprite_joinSuccess;
				i_status.sprite = sprite_status[2];

				if (t_statusTitle != null)
				{
					t_statusTitle.text = StringTable.JoinSuccessTitle();
				}
			}
			else
			{
				i_statusTitle.sprite = sprite_statusTitle[(int)type];

				if (t_statusTitle != null)
				{
					t_statusTitle.text = t_statusTitles[(int)type];
				}
			}

			// Icon slots 0, 1 and 2 follow the add-on, rebuy and game-speed flags.
			i_icoList[0].gameObject.SetActive(p_data.AddonIcon != 0);
			i_icoList[1].gameObject.SetActive(p_data.RebuyIcon != 0);
			i_icoList[2].gameObject.SetActive(p_data.gamespeedicon != 0);
		}

		void cWnStartRegisteringTimer(TourRoomListData p_data, TimeSpan tempLeftTime)
		{
			timerCoroutine = Global_UtilManager.Instance.StartTimerCoroutine(
											false,
											tempLeftTime,
											(ref TimeSpan leftTime) => 
											{
												ShowRegisteringRemainTime(p_data, leftTime);
											}, 
											(ref TimeSpan leftTime) =>
											{
												// True only during the last second before one hour
												// remains, so the list refreshes once as the row
												// enters its hurry state.
												if (leftTime.Ticks < TimeSpan.TicksPerHour && leftTime.Ticks > TimeSpan.TicksPerHour - TimeSpan.TicksPerSecond)
												{
													GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);  
												}
												ShowRegisteringRemainTime(p_data, leftTime);
											}, 
											() =>
											{
												GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
											});
		}

		/// <summary>
		/// Both registering-timer callbacks use this method; the null check skips the write when
		/// the text field is missing.
		/// </summary>
		void ShowRegisteringRemainTime(TourRoomListData p_data, TimeSpan leftTime)
		{
			if (t_remainTime != null)
			{
				if (leftTime.Days > 0)
				{
					t_remainTime.text = DateTime.Parse(p_data.StartTime).ToLocalTime().ToString(string.Format(StringTable.StartDateFormat(), Global_Data.CachedTimeZone_Offset));
				}
				else
				{
					t_remainTime.text = leftTime.ToString(StringTable.RemainTimeFormat());
				}
			}
		}

		public void OnClickShowRoomInfo()
		{
			// Requests a list refresh first, then opens the details using the record from the last
			// ApplyRoomData, passing whether paid equals 1.
			GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
			GlobalEventSystem.Instance.Dispatch(eEventType.OnClickTourRoomDetailT2, roomData.Idx, roomData.paid == 1);
		}
	}
}
