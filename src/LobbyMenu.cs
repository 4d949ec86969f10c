/*
 * Lobby button bar that turns clicks into global events and keeps the inbox and mission "new"
 * badges in step. Awake subscribes to four events. Panel_Inbox dispatches HideInboxnNew when it
 * toggles open and ShowInboxNew when its emoticon reply reports pending notices. RefreshMissionNew
 * makes this class request mission alarms itself. Most buttons only dispatch an event and leave it
 * to listening panels to open themselves, as Panel_Coupon does for OnClickCoupon.
 */
using Newtonsoft.Json.Linq;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine;
using UnityEngine.UI;


public class LobbyMenu : MonoBehaviour
{
    public GameObject inboxNew;
    public GameObject missionNew;
    public GameObject coupon;

    private void Awake()
    {
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.HideMissionNew, hideMission);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.HideInboxnNew, hideMail);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ShowInboxNew, showMail);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.RefreshMissionNew, refreshMission);
    }
    public void OnClickMission()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickMission);
    }

    void refreshMission()
    {
        // The reply goes to missionAlarmCallback, which sets the mission badge, so nothing visible
        // changes until the server answers.
        NetworkClient.Send(RequestFactory.cs_mission_alarm(missionAlarmCallback));
    }

    public void OnClickShop()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop);
    }

    public void OnClickGoCustomerService()
    {
        Application.OpenURL(Global_Data.customerUrl);
    }

    /// <summary>
    /// 금고 열기
    /// </summary>
    public void OnClickSafe(int isPaid = 1)
    {
        // isPaid defaults to 1 and is passed through as the event payload, so a button wired
        // without an argument sends 1.
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickSafeT1, isPaid);
    }

    void hideMission()
    {
        missionNew.SetActive(false);
    }
    public void OnClickInBox()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickInbox);
    }

    void hideMail()
    {
        inboxNew.SetActive(false);

    }
    void showMail()
    {
        inboxNew.SetActive(true);
    }

    void missionAlarmCallback(JToken token)
    {
        var data = Global_Data.Function.ToObjectOrDefault<MissionAlarmData[]>(token);
        // Unity's overloaded == treats a destroyed component as null, so a reply that arrives
        // after this menu is destroyed stops here instead of touching its badge.
        if (null == this)
            return;
        if (null != missionNew)
            missionNew.SetActive(!(data == null || data.Length == 0));
    }

    /// <summary>
    /// 은행 통장
    /// </summary>
    public void OnClickBankBook()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickBankBook);
    }
    public void OnClickTicket()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickTicket);
    }
    public void OnClickAttendance()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickAttendance);
    }
    public void OnClickNotice()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickNotice);
    }

    public void OnClickCoupon()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickCoupon);
    }

    public void OnClickSetting()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickSetting);
    }
}
