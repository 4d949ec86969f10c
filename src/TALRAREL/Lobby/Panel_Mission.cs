/*
 * Runs the mission panel, which switches between daily and weekly mission tabs in response to
 * global events. Awake registers listeners for the mission button, per-tab red-dot counts and
 * weekly refreshes. Opening the panel selects the daily tab and reloads the weekly list. Each tab
 * click deactivates both tabs, activates one, then dispatches that tab's refresh event.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using DG.Tweening;

namespace TALRAREL.Lobby
{
    public class Panel_Mission : Panel_Animation
    {
        [SerializeField] PanelTab dailyTab;
        [SerializeField] PanelTab weeklyTab;
        [SerializeField] Graphic_MissionDailyContent dailyContent;
        [SerializeField] Graphic_MissionWeeklyContent weeklyContent;
        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickMission, OnClickMission);
            GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.ShowDailyMissionT1, SetDailyT1Reddot);
            GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.ShowWeeklyMissionT1, SetWeeklyT1Reddot);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.RefreshWeeklyMission, RefreshWeeklyMission);
        }

        void OnClickMission()
        {
            OpenPanelAnimation();
            // Tab setup runs only if the panel is on after OpenPanelAnimation; the weekly list is
            // reloaded even though the daily tab is the one shown.
            if (IsOn)
            {
                OnClickDailyTab();
                RefreshWeeklyMission();
            }
        }

        void RefreshWeeklyMission()
        {
            weeklyContent.ReloadWeeklyMissions();
        }

        void SetDailyT1Reddot(int stage)
        {
            dailyTab.SetAlarmCount(stage);
        }

        void SetWeeklyT1Reddot(int stage)
        {
            weeklyTab.SetAlarmCount(stage);
        }

        /// <summary>
        /// Both tabs are cleared first so exactly one stays active after a tab click.
        /// </summary>
        void HideAllTabAnimation()
        {
            dailyTab.Deactivate();
            weeklyTab.Deactivate();
        }

        public void OnClickClose()
        {
            this.gameObject.SetActive(false);
        }

        public void OnClickDailyTab()
        {
            HideAllTabAnimation();
            dailyTab.Activate();
            GlobalEventSystem.Instance.Dispatch(eEventType.RefreshDailyMission);
        }

        public void OnClickWeeklyTab()
        {
            HideAllTabAnimation();
            weeklyTab.Activate();
            // This event also reaches this panel's own RefreshWeeklyMission listener registered in
            // Awake.
            GlobalEventSystem.Instance.Dispatch(eEventType.RefreshWeeklyMission);
        }
    }
}
