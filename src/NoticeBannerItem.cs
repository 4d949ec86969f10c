/*
 * Shows one notice as a banner. Each Bind method stores the record and loads its image, and the
 * Raise and OnClick methods broadcast the record's idx through the global event system. Binding
 * must come first, because the event methods read the stored record.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoticeBannerItem : MonoBehaviour
{
    [SerializeField] private Image _iamge;
    private NoticeData _currentData;

    public void Bind(NoticeData noticeData)
    {
        _currentData = noticeData;
        SetDataBySetInfo();
    }


    public void BindNotice(NoticeData noticeData)
    {
        _currentData = noticeData;
        SetDataBySetInfo();
    }

    public void BindNoticeAlt(NoticeData noticeData)
    {
        _currentData = noticeData;
        SetDataBySetInfo();
    }

    public void BindNoticeAltB(NoticeData noticeData)
    {
        _currentData = noticeData;
        SetDataBySetInfo();
    }

    private void SetDataBySetInfo()
    {
        // When BannerImg equals this string-table value, the item returns before activating
        // itself. If the list hid it beforehand, it stays hidden.
        if (_currentData.BannerImg == App.Resources.StringTable.GetString127())
        {
            return;
        }
        AsyncImageReset();
        // The object is activated before the coroutine starts because StartCoroutine requires an
        // active GameObject.
        this.gameObject.SetActive(true);
        StartCoroutine(ImageCache.LoadSpriteAsync(_currentData.BannerImg, _iamge, false, false, false));
    }

    void AsyncImageReset()
    {
    }


    public void RaiseBettingEvent()
    {
        // Listeners receive only the idx of the bound notice, not the whole record.
        GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_RecvBettingT1, _currentData.idx);
    }

    public void OnClickNotice()
    {
        GlobalEventSystem.Instance.Dispatch<int>(eEventType.OnClickNoticeDetailT1, _currentData.idx);
    }

    public void RaiseJoinButtonEvent()
    {
        GlobalEventSystem.Instance.Dispatch<int>(eEventType.UpdateTournamentJoinBtnT1, _currentData.idx);
    }
}
