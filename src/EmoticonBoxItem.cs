/*
 * Shows one owned emoticon set with its remaining time and a choice button whose text and sprite
 * follow isSelected. Any running countdown is stopped before each rebind. When the countdown ends,
 * OnEnd hides the row.
 */
using System;
using App.Resources;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 상점 구매 아이템
/// </summary>
public class EmoticonBoxItem : MonoBehaviour
{
    /// <summary>
    /// 타이틀 이미지
    /// </summary>
    public TALRAREL.Graphic_RawImage i_title;
    /// <summary>
    /// 캐릭터 이름
    /// </summary>
    public Text t_name;
    /// <summary>
    /// 남은 기간
    /// </summary>
    public Text t_remain;
    /// <summary>
    /// 선택 글씨
    /// </summary>
    public Text t_choice;
    /// <summary>
    /// 선택 버튼
    /// </summary>
    public Button b_choice;

    /// <summary>
    /// Handle of the countdown running on Global_UtilManager, which is why it is stopped through
    /// the manager and not on this component.
    /// </summary>
    Coroutine _timer;
    
    /// <summary>
    /// 선택 한 버튼 이미지   /  선택하기 / 선택 중
    /// </summary>
    public Sprite[] s_buttonStatus;

    /// <summary>
    /// 초기화
    /// </summary>
    public void SetEmoticonBoxData(TALRAREL.Data.EmoticonBoxInnerData data, bool isSelected = false)
    {
        t_name.text = data.Name;
        if (i_title != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, i_title, false));
        }

        if (_timer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(_timer);
            _timer = null;
        }

        if (data.RemainTime.Contains(StringTable.GetString343()))
        {
            // Only the hour, minute and second of the parsed date become the span, so the day is
            // dropped. For example, a time part of 05:30:00 counts down from 5 h 30 min whatever
            // the date.
            _timer = Global_UtilManager.Instance.StartTimerCoroutine(false, new System.TimeSpan(0, Convert.ToDateTime(data.RemainTime).Hour, Convert.ToDateTime(data.RemainTime).Minute, Convert.ToDateTime(data.RemainTime).Second), Remaintime, RemainTimer, OnEnd);
        }
        else
        {
            t_remain.text = data.RemainTime + StringTable.GetString8458();
        }

        t_choice.text = isSelected ? StringTable.GetString8474() : StringTable.GetString8473();

        // Index 1 is the selected look and index 0 the unselected one, so s_buttonStatus needs at
        // least two sprites.
        b_choice.image.sprite = isSelected ? s_buttonStatus[1] : s_buttonStatus[0];
    }

    void Remaintime(ref System.TimeSpan ts)
    {
        if (t_remain == null)
            return;

        t_remain.text = ts.ToString(StringTable.CachedString7618());
    }

    void RemainTimer(ref System.TimeSpan ts)
    {
        if (t_remain == null)
            return;

        t_remain.text = ts.ToString(StringTable.CachedString7618());
    }

    private void OnEnd()
    {
        gameObject.SetActive(false);
        Global_UtilManager.Instance.StopCoroutine(_timer);
    }


}
