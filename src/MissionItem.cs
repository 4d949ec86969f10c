/*
 * Renders one mission row from a MissionData record and sends the claim request for it.
 * ShowDailyMission and ShowWeeklyMission run the same steps and differ only in the language of the
 * status label. Each stores the record and weekly flag that the three claim methods later read, so
 * a Show call must come first. Finish drives the state: 0 in progress, 1 or 2 claimable once Cnt
 * reaches EndCnt, 3 already claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using TALRAREL.Data;
using TALRAREL.Network;
using TMPro;

public class MissionItem : MonoBehaviour
{
	public Image i_missionIcon;
	public Text t_title;
	public Image i_priceIcon;
	public Text t_priceText;
	public Button b_recv;
	/// <summary>
	/// Indexed by state, 0 claimable, 1 in progress and 2 already claimed, so it needs at least
	/// three entries.
	/// </summary>
	public Sprite[] s_recvSprites;
	public Text t_recv;
	public CanvasGroup cg;
	/// <summary>
	/// Indexed directly by MissionData.GameKind, so it needs an entry for every GameKind the server
	/// sends.
	/// </summary>
	public Sprite[] missionIcon;
	public TextMeshProUGUI statusButtonText;
	MissionData m_data;
	/// <summary>
	/// Set by the Show methods and passed unchanged to RequestFactory.MissionRecv when claiming.
	/// </summary>
	bool isweekly;
	public void OnClickRecv()
	{
		// Sends the Idx and flag stored by the last Show call.
		NetworkClient.Send(RequestFactory.MissionRecv(m_data.Idx, isweekly));
	}

	public void ClaimMissionReward()
	{
		NetworkClient.Send(RequestFactory.MissionRecv(m_data.Idx, isweekly));
	}

	public void ShowDailyMission(MissionData _data, bool _isweekly)
	{
		m_data = _data;
		isweekly = _isweekly;
		if (i_missionIcon != null)
		{
			i_missionIcon.sprite = missionIcon[_data.GameKind];
			i_missionIcon.SetNativeSize();
            // The status label is only updated when i_missionIcon is assigned, because this switch
            // sits inside that check.
            switch (m_data.Finish)
            {
                case 0:
					statusButtonText.text = "진행중";
					break;
                case 1:
				case 2:
					statusButtonText.text = "완료";
					break;
                case 3:
					statusButtonText.text = "완료됨";
					break;
            }
        }
        if (t_title != null)
		{
			t_title.text = _data.Title + " (" + _data.Cnt + " / " + _data.EndCnt;
		}
		if (i_priceIcon != null)
		{
			// RewardMoney takes priority over RewardGold and both show the money icon; the ticket
			// icon appears only when both are zero.
			if (_data.RewardMoney > 0)
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.money);
			}
			else if (_data.RewardGold > 0)
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.money);
			}
			else
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.ticket);
			}
			i_priceIcon.SetNativeSize();
		}
		if (t_priceText != null)
		{
			// The amount follows the same priority: RewardMoney 0 with RewardGold 500 shows 500,
			// and with both zero Ticket is shown.
			if (_data.RewardMoney > 0)
			{
                t_priceText.text = HoldemUtility.FormatChipAmount(_data.RewardMoney, false);

			}
			else if (_data.RewardGold > 0)
			{
				t_priceText.text = HoldemUtility.FormatChipAmount(_data.RewardGold, false);
			}
			else
			{
				t_priceText.text = HoldemUtility.FormatChipAmount(_data.Ticket, false);
			}
		}

		// A row is claimable only when it is finished and at its target: Finish 2 with Cnt 5 and
		// EndCnt 5 enables the button, but Finish 1 with Cnt 3 and EndCnt 5 leaves it disabled.
		b_recv.interactable = (_data.Finish == 1 || _data.Finish == 2) && !(_data.Cnt < _data.EndCnt);

		if (_data.Finish == 3)
		{
			//이미 받음
			b_recv.image.sprite = s_recvSprites[2];
			// Claimed rows are dimmed to half alpha, but only when a CanvasGroup is assigned.
			if (cg != null)
			{
				cg.alpha = 0.5f;
			}
		}
		else if (_data.Finish == 0)
		{
			//진행중
			b_recv.image.sprite = s_recvSprites[1];
		}
		// Runs after the state sprites, so a claimable row ends with sprite 0 and moves to the top
		// of its parent; Finish 1 or 2 rows that are not claimable keep their current sprite.
		if (b_recv.interactable)
		{
			b_recv.image.sprite = s_recvSprites[0];
			transform.SetAsFirstSibling();
		}
	}
	public void ShowWeeklyMission(MissionData _data, bool _isweekly)
	{
		m_data = _data;
		isweekly = _isweekly;
		if (i_missionIcon != null)
		{
			i_missionIcon.sprite = missionIcon[_data.GameKind];
			i_missionIcon.SetNativeSize();
			switch (m_data.Finish)
			{
				case 0:
					statusButtonText.text = "Progress";
					break;
				case 1:
				case 2:
					statusButtonText.text = "Complete";
					break;
				case 3:
					statusButtonText.text = "Already completed";
					break;
			}
		}
		if (t_title != null)
		{
			t_title.text = _data.Title + " (" + _data.Cnt + " / " + _data.EndCnt;
		}
		if (i_priceIcon != null)
		{
			if (_data.RewardMoney > 0)
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.money);
			}
			else if (_data.RewardGold > 0)
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.money);
			}
			else
			{
				i_priceIcon.sprite = Global_Sprite.GetIconSprite(IconType.ticket);
			}
			i_priceIcon.SetNativeSize();
		}
		if (t_priceText != null)
		{
			if (_data.RewardMoney > 0)
			{
				t_priceText.text = HoldemUtility.FormatChipAmount(_data.RewardMoney, false);

			}
			else if (_data.RewardGold > 0)
			{
				t_priceText.text = HoldemUtility.FormatChipAmount(_data.RewardGold, false);
			}
			else
			{
				t_priceText.text = HoldemUtility.FormatChipAmount(_data.Ticket, false);
			}
		}

		// Follows the same claimable rule as the daily view.
		b_recv.interactable = (_data.Finish == 1 || _data.Finish == 2) && !(_data.Cnt < _data.EndCnt);

		if (_data.Finish == 3)
		{
			//이미 받음
			b_recv.image.sprite = s_recvSprites[2];
			if (cg != null)
			{
				cg.alpha = 0.5f;
			}
		}
		else if (_data.Finish == 0)
		{
			//진행중
			b_recv.image.sprite = s_recvSprites[1];
		}
		if (b_recv.interactable)
		{
			b_recv.image.sprite = s_recvSprites[0];
			transform.SetAsFirstSibling();
		}
	}
	/// <summary>
	/// Sends the same request as OnClickRecv and ClaimMissionReward.
	/// </summary>
	public void SendClaimRequest()
	{
		NetworkClient.Send(RequestFactory.MissionRecv(m_data.Idx, isweekly));
	}
}
