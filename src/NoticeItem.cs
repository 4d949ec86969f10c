/*
 * Shows one notice entry (title, a date line and an image loaded from Img) and turns its button
 * clicks into global events that carry the notice's idx.
 */
using TALRAREL;
using DG.Tweening;
using System;
using UniWebViewNamespace;
using UnityEngine;
using UnityEngine.UI;
using static TALRAREL.InfoPopup;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;

public class NoticeItem : MonoBehaviour
{
	public Graphic_RawImage rawImage;
	public Text t_title;
	public Text t_term;
	public Image targetImage;
	public NoticeData data;

	public void SetNoticeData(NoticeData data)
	{
		this.data = data;
		if (t_title != null)
		{
			t_title.text = data.Title;
		}
		if (t_term != null)
		{
			// An empty startDate shows only RegDate as an open-ended notice; otherwise startDate
			// and enddate form a range, and each string must parse with Convert.ToDateTime or a
			// FormatException is thrown.
			if (data.startDate == "")
			{
				t_term.text = "상시 진행 : " + Convert.ToDateTime(data.RegDate).ToString("yyyy. MM. dd");
			}
			else
			{
				t_term.text = "진행일자 : " + Convert.ToDateTime(data.startDate).ToString("yyyy. MM. dd") + "~" + Convert.ToDateTime(data.enddate).ToString("yyyy. MM. dd");
			}
		}
		// The image request is sent only when both the target Image and Img are present.
		if (targetImage != null && data.Img!=null)
		{
			NetworkClient.Send(ImageCache.LoadSpriteAsync(data.Img, targetImage,false,false,false));
		}
	}

	/// <summary>
	/// The three click handlers differ only in the event type; each dispatches data.idx.
	/// </summary>
	public void OnClickAddWaitList()
	{
		GlobalEventSystem.Instance.Dispatch(eEventType.AddTournamentWaitList, data.idx);
	}
	public void RaiseNoticeEvent()
	{
		GlobalEventSystem.Instance.Dispatch(eEventType.T1AddTournamentWaitList, data.idx);
	}

	public void OnClickDetail()
	{
		GlobalEventSystem.Instance.Dispatch(eEventType.OnClickNoticeDetailT1, data.idx);
	}
}
