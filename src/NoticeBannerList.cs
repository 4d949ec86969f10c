/*
 * Keeps a scroll-snap carousel of notice banners. Start requests the daily notices once and
 * schedules a repeating call by name every five seconds. The response callback resizes a pool of
 * banner items and rebinds it.
 */
using TALRAREL.Data;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;
using DG.Tweening;

public class NoticeBannerList : MonoBehaviour
{
    [SerializeField] private SimpleScrollSnap _simpleScrollSnap;
    [SerializeField] private Button _leftRotateBtn;

    [SerializeField] private NoticeBannerItem _dayNotice;
    [SerializeField] private Transform _dayNoiceGrop;
    [SerializeField] private List<NoticeBannerItem> _dayNoticeList = new List<NoticeBannerItem>();

    void Start()
    {
        DailyNoticeUpdate();
        // The method name comes from the string table, and the first call happens five seconds
        // after Start.
        InvokeRepeating(App.Resources.StringTable.GetString579(), 5.0f, 5.0f);
    }

    private void DailyNoticeUpdate()
    {
        NetworkClient.SendPostRequest(RequestFactory.GetDailyNoticeData(1, OnSuccessGetDailyNoticeInfo));
    }

    void OnSuccessGetDailyNoticeInfo(JToken token)
    {
        var noticeInfo = Global_Data.Function.ToObjectOrDefault<NoticeData[]>(token);
        // Every pooled item is hidden first, so items beyond the new count stay hidden. For
        // example, 5 pooled items and 2 notices leave items 2 to 4 inactive.
        TALRAREL.Data.Global_Data.Function.DeactivateComponents<NoticeBannerItem>(_dayNoticeList);
        int length = noticeInfo.Length;
        int curLength = _dayNoticeList.Count;
        if (length > curLength)
        {
            // The pool only grows. With 3 pooled items and 5 notices, 2 new items are instantiated
            // under the group.
            int addCount = length - curLength;
            for (int i = 0; i < addCount; i++)
            {
                NoticeBannerItem notice = TALRAREL.Data.Global_Data.Function.InstantiateComponent<NoticeBannerItem>(_dayNotice, _dayNoiceGrop);
                _dayNoticeList.Add(notice);
            }
        }
        for (int i = 0; i < length; i++)
        {
            _dayNoticeList[i].BindNotice(noticeInfo[i]);
            _dayNoticeList[i].gameObject.SetActive(true);
            // The snap is refreshed after each activation so it recounts its visible panels.
            _simpleScrollSnap.Refresh();
        }
    }

    /// <summary>
    /// Simulates a click on the left button, so it moves the carousel the same way a manual press
    /// would.
    /// </summary>
    void RoutineRotate()
    {
        _leftRotateBtn.onClick?.Invoke();
    }
}
