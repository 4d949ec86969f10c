/*
 * Fills a notice card from a NoticeContent record and keeps its link so a click can hand it to
 * Application.OpenURL.
 */
using TALRAREL.Data;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace TALRAREL.Lobby {
	public class Graphic_NoticeContentPrefab : MonoBehaviour
	{
		[SerializeField]
		Graphic_RawImage rawImage;
		[SerializeField]
		Text t_title;
		[SerializeField]
		Text t_context;
		[SerializeField]
		Image i_icon;
		[SerializeField]
		Image targetImage;
		/// <summary>
		/// Starts empty, so OnClickLink does nothing until SetNotice stores a non-empty link.
		/// </summary>
		string link = "";

		public void SetNotice(NoticeContent content)
		{
			// The image load is sent only when rawImage is assigned, although it loads into
			// targetImage.
			if (rawImage != null)
			{
				NetworkClient.Send(ImageCache.LoadSpriteAsync(content.Img, targetImage, true, false, false));

			}
			t_title.text = content.Title;
			t_context.text = content.Content;
			i_icon.sprite = Global_Sprite.GetBroadcastSprite(content.BroadCastType);
			link = content.Link;
		}
		public void OnClickLink()
		{
			if (string.IsNullOrEmpty(link))
			{
				return;
			}
			Application.OpenURL(link);
		}
	}
}
