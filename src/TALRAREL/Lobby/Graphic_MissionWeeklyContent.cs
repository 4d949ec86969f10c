/*
 * Runs the daily panel's list-and-countdown flow for weekly missions, with three differences:
 * reloading is a public method rather than an Awake listener, the countdown starts only while the
 * object is active, and remaining time of a day or more is shown as days and hours. Rows are
 * rendered through MissionItem.ShowDailyMission with the weekly flag set to true, so their claims
 * are sent as weekly.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine;
using UnityEngine.UI;
using static TALRAREL.InfoPopup;
namespace TALRAREL.Lobby
{
	public class Graphic_MissionWeeklyContent : MonoBehaviour
	{
		[SerializeField]
		private GameObject missionPrefab;
		[SerializeField]
		private Text t_remainTime;
		[SerializeField]
		private Image i_gauge;
		[SerializeField]
		private ScrollRect scroll;
		[SerializeField]
		private Text t_progress;
		[SerializeField]
		private MissionItem completeWeeklyMission;

		List<MissionItem> weeklylist = new List<MissionItem>();
		/// <summary>
		/// Holds a timer handle owned by Global_UtilManager, which is why ReloadWeeklyMissions
		/// stops it there.
		/// </summary>
		Coroutine weklyMissionRemainTimecor;

		public void ReloadWeeklyMissions()
		{
			if (weklyMissionRemainTimecor != null)
			{
				Global_UtilManager.Instance.StopCoroutine(weklyMissionRemainTimecor);
			}
			weklyMissionRemainTimecor = null;
			DestroyWeeklyMissionList();
			// StartCoroutine fails on an inactive GameObject, so a reload while hidden rebuilds
			// the list but leaves the countdown stopped until the next reload while active.
			if (gameObject.activeSelf)
			{
				StartCoroutine(WeklyMissionRemainTime());
			}

		}
		void DestroyWeeklyMissionList()
		{
			foreach (Transform child in scroll.content)
			{
				GameObject.Destroy(child.gameObject);
			}
			weeklylist.Clear();

			NetworkClient.Send(RequestFactory.WeeklyMissionList(OnSuccessWeeklyMissionListResponse));
		}
		// 데이터 받아서 오브젝트 생성
		void OnSuccessWeeklyMissionListResponse(Newtonsoft.Json.Linq.JToken _data)
		{
			MissionData[] missionData = Global_Data.Function.ToObjectOrDefault<MissionData[]>(_data);
			if (missionData == null)
			{
				return;
			}
			if (missionData.Length == 0)
			{
				return;
			}
			List<MissionData> rewardlist = new List<MissionData>();
			for (int i = 0, imax = missionData.Length; i < imax; i++)
			{
				if (missionData[i].RewardGold > 0)
				{
					rewardlist.Add(missionData[i]);
				}
			}
			// Drops missions with RewardGold 0; if none remain, the method returns with the
			// cleared list left empty.
			missionData = rewardlist.ToArray();

			if (missionData.Length == 0)
			{
				return;
			}

			int perCnt = 0;
			int ticketPlayedCnt = 0;
			// Set Instance
			for (int i = 0; i < missionData.Length - 1; i++)
			{
				MissionItem temp = Instantiate(missionPrefab, scroll.content).GetComponent<MissionItem>();
				temp.ShowDailyMission(missionData[i], true);

				if (missionData[i].Finish == 3)
				{
					perCnt++;
				}
				else if(missionData[i].Finish!=0)
				{
					ticketPlayedCnt++;
				}
				weeklylist.Add(temp);
			}
			completeWeeklyMission.ShowDailyMission(missionData[missionData.Length - 1], true);

			// Finish 1 rows move to the top and Finish 3 rows to the bottom after all rows are
			// created.
			for (int i = 0; i < missionData.Length - 1; i++)
			{
				if (missionData[i].Finish == 1)
				{
					weeklylist[i].transform.SetAsFirstSibling();
				}
				else if (missionData[i].Finish == 3)
				{
					weeklylist[i].transform.SetAsLastSibling();
				}
			}
			GlobalEventSystem.Instance.Dispatch(eEventType.ShowWeeklyMissionT1,ticketPlayedCnt);

			// For example, 8 filtered missions leave 7 rows, and 7 claimed fills the full 620
			// width.
			i_gauge.rectTransform.sizeDelta = new Vector2(620f * ((float)perCnt / (float)(missionData.Length - 1)), i_gauge.rectTransform.sizeDelta.y);
			t_progress.text = "\" 미션 진행도는 " + perCnt + " / " + (missionData.Length - 1);
		}
		//Remain show
		IEnumerator WeklyMissionRemainTime()
		{
			// Fetches server time first so the span weeklyEnd minus serverCurTime starts from a
			// current clock.
			yield return RequestFactory.GetServerTime();
			weklyMissionRemainTimecor = Global_UtilManager.Instance.StartTimerCoroutine(false, new TimeSpan(Global_Data.weeklyEnd.Ticks - Global_Data.serverCurTime.Ticks), OnMissionRemainTime, OnMissionRemainTimeFinish, () => {

				// On expiry this raises RefreshWeeklyMission; no listener for it is registered in
				// this class.
				GlobalEventSystem.Instance.Dispatch(eEventType.RefreshWeeklyMission);
			});

		}
		void OnMissionRemainTime(ref TimeSpan remainTime)
		{
			if (t_remainTime == null)
			{
				return;
			}
			// Under one day the label shows hh:mm:ss; otherwise it shows days and hours, so 2 days
			// 5 hours 30 minutes shows "2 일 5시간" and drops the minutes.
			if (remainTime.TotalDays < 1)
			{
				t_remainTime.text = remainTime.ToString("hh':'mm':'ss");
			}
			else
			{
				t_remainTime.text = remainTime.Days + " 일 " + remainTime.Hours + "시간";
			}
		}
		void OnMissionRemainTimeFinish(ref TimeSpan remainTime)
		{
			if (t_remainTime == null)
			{
				return;
			}
			if (remainTime.TotalDays < 1)
			{
				t_remainTime.text = remainTime.ToString("hh':'mm':'ss");
			}
			else
			{
				t_remainTime.text = remainTime.Days + " 일 " + remainTime.Hours + "시간";
			}
		}
		public void OnClickRecvAll()
		{
			NetworkClient.Send(RequestFactory.WeeklyMissionRecvAll(OncompleteMissionReward));
		}
		void OncompleteMissionReward(Newtonsoft.Json.Linq.JToken _data)
		{
			MissionRewardData[] missionRewardData = Global_Data.Function.ToObjectOrDefault<MissionRewardData[]>(_data);
			if (missionRewardData.Length == 0)
			{
				return;
			}
			// Only the first reward entry is added to the local balances.
			Global_Data.ServerInfo.Money += missionRewardData[0].rewardmoney;
			Global_Data.ServerInfo.Ticket += missionRewardData[0].rewardticket;
			if (missionRewardData[0].rewardmoney > 0 || missionRewardData[0].rewardticket > 0)
			{
				GlobalEventSystem.Instance.Dispatch(eEventType.ShowRecvSuccess);
			}
			// A weekly claim raises RefreshWeeklyMission, which reloads this panel.
			GlobalEventSystem.Instance.Dispatch(eEventType.RefreshWeeklyMission);
			GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
		}
	}
}
