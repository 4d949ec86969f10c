/*
 * Builds the daily mission list and its countdown. A RefreshDailyMission event, raised here after
 * a claim-all or when the countdown ends, stops the old countdown, destroys the rows, requests the
 * list again and restarts the countdown once server time is fetched. The response handler keeps
 * only missions with RewardGold above zero, shows the last one in completeDailyMission,
 * instantiates rows for the rest, orders them, and sets the gauge from how many are claimed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine;
using UnityEngine.UI;
namespace TALRAREL.Lobby
{
	public class Graphic_MissionDailyContent : MonoBehaviour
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
		private MissionItem completeDailyMission;

		List<MissionItem> dailylist = new List<MissionItem>();
		/// <summary>
		/// Holds the handle returned by Global_UtilManager's timer, so it must be stopped on that
		/// manager rather than on this component.
		/// </summary>
		Coroutine dailyMissionRemainTimecor;

		void Awake()
		{
			GlobalEventSystem.Instance.AddPrimaryListener(eEventType.RefreshDailyMission, DailyMissionRefresh);
		}

		void DailyMissionRefresh()
		{
			// Stops the previous countdown first, so repeated refreshes do not leave several
			// timers writing the label.
			if (dailyMissionRemainTimecor != null)
			{
				Global_UtilManager.Instance.StopCoroutine(dailyMissionRemainTimecor);
			}
			dailyMissionRemainTimecor = null;
			DestroyDailyMissionList();
			StartCoroutine(DailyMissionRemainTime());
		}
		void DestroyDailyMissionList()
		{
			// Destroy takes effect at the end of the frame, but clearing dailylist drops the old
			// rows from tracking immediately.
			foreach (Transform child in scroll.content)
			{
				GameObject.Destroy(child.gameObject);
			}
			dailylist.Clear();

			NetworkClient.Send(RequestFactory.DailyMissionList(OnSuccessDailyMissionListResponse));
		}
		// 데이터 받아서 오브젝트 생성
		void OnSuccessDailyMissionListResponse(Newtonsoft.Json.Linq.JToken _data)
		{
			MissionData[] missionData = Global_Data.Function.ToObjectOrDefault<MissionData[]>(_data);
			// On a null, empty or fully filtered response the method returns early, which leaves
			// the list cleared and the gauge unchanged.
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
				temp.ShowDailyMission(missionData[i], false);

				if (missionData[i].Finish == 3)
				{
					perCnt++;
				}
				else if (missionData[i].Finish != 0)
				{
					ticketPlayedCnt++;
				}
				dailylist.Add(temp);
			}
			completeDailyMission.ShowDailyMission(missionData[missionData.Length - 1], false);

			// Runs after all rows exist: Finish 1 rows move to the top, Finish 3 rows to the
			// bottom, and other rows keep their place, overriding any reordering MissionItem did
			// while showing each row.
			for (int i = 0; i < missionData.Length - 1; i++)
			{
				if (missionData[i].Finish == 1)
				{
					dailylist[i].transform.SetAsFirstSibling();
				}
				else if (missionData[i].Finish == 3)
				{
					dailylist[i].transform.SetAsLastSibling();
				}
			}
			GlobalEventSystem.Instance.Dispatch(eEventType.ShowDailyMissionT1, ticketPlayedCnt);

			// The gauge width is 620 times the claimed fraction: 5 filtered missions leave 4 rows,
			// and 2 claimed gives 620 * 2 / 4 = 310.
			i_gauge.rectTransform.sizeDelta = new Vector2(620f * ((float)perCnt / (float)(missionData.Length - 1)), i_gauge.rectTransform.sizeDelta.y);
			t_progress.text = StringTable.DailyProgressLabel() + perCnt + " / " + (missionData.Length - 1);
		}
		//Remain show
		IEnumerator DailyMissionRemainTime()
		{
			// Waits for the server time request so serverCurTime is current before the span
			// dailyEnd minus serverCurTime is computed.
			yield return RequestFactory.GetServerTime();
			dailyMissionRemainTimecor = Global_UtilManager.Instance.StartTimerCoroutine(false, new TimeSpan(Global_Data.dailyEnd.Ticks - Global_Data.serverCurTime.Ticks), OnMissionRemainTime, OnMissionRemainTimeFinish, OnDailyTimerFinished);
		}
		public void OnClickRecvAll()
		{
			NetworkClient.Send(RequestFactory.DailyMissionRecvAll(OncompleteMissionReward));
		}
		void ShowWaiting()
		{
			LobbyController.GetInstance().SetOverlayShown(true);
			// Calls by name, after 5 seconds, whichever method name StringTable returns.
			Invoke(StringTable.WaitingCallbackName(), 5f);
		}
		void ResetWaiting()
		{
			LobbyController.GetInstance().SetOverlayShown(false);
		}
		void OnMissionRemainTime(ref TimeSpan remainTime)
		{
			if (t_remainTime != null)
			{
				// "hh" is only the hours component of the TimeSpan, so any whole days are left out
				// of the label.
				t_remainTime.text = remainTime.ToString("hh':'mm':'ss");
			}
		}
		void OnMissionRemainTimeFinish(ref TimeSpan remainTime)
		{
			if (t_remainTime != null)
			{
				t_remainTime.text = remainTime.ToString("hh':'mm':'ss");
			}
		}
		void OnDailyTimerFinished()
		{
			// Shows the waiting overlay, then raises RefreshDailyMission, which Awake routed to
			// DailyMissionRefresh.
			ShowWaiting();
			GlobalEventSystem.Instance.Dispatch(eEventType.RefreshDailyMission);
		}
		void OncompleteMissionReward(Newtonsoft.Json.Linq.JToken _data)
		{
			MissionRewardData[] missionRewardData = Global_Data.Function.ToObjectOrDefault<MissionRewardData[]>(_data);
			if (missionRewardData.Length == 0)
			{
				return;
			}
			// Only the first reward entry is added to the local balances, and this happens before
			// the refresh events fire.
			Global_Data.ServerInfo.Money += missionRewardData[0].rewardmoney;
			Global_Data.ServerInfo.Ticket += missionRewardData[0].rewardticket;
			if (missionRewardData[0].rewardmoney > 0 || missionRewardData[0].rewardticket > 0)
			{
				GlobalEventSystem.Instance.Dispatch(eEventType.ShowRecvSuccess);
			}
			GlobalEventSystem.Instance.Dispatch(eEventType.RefreshDailyMission);
			GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
		}
	}
}
