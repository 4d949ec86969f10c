/*
 * Fills two labels of a game-list entry from a ConnListData record, choosing a title and either a
 * blinds line or a buy-in line by gamekind. The four SetGameInfo variants share one branching
 * shape and differ only in where their strings come from: literals in SetGameInfo, StringTable
 * lookups in the others. Each variant stores the record it was given, and the three getters return
 * that stored value, so they reflect whichever setter ran last.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoView : MonoBehaviour
{

	public Text t_game;
	public Text t_blind;
	/// <summary>
	/// Holds the record passed to the most recent SetGameInfo variant and keeps its default value
	/// until one of them runs.
	/// </summary>
	ConnListData data;

	public void SetGameInfo(ConnListData data)
	{

		this.data = data;

		// Only gamekind 1 gets the blinds line; every other value, including unexpected ones,
		// takes the buy-in branch.
		if (data.gamekind == 1)
		{
			t_game.text = "핼로";
			if (data.Paid == 0)
			{
				t_game.text += "(무료)";
			}
			// The small blind is not stored but shown as bigblind / 2, so bigblind 200 shows 100 /
			// 200. When ante is 0 the line still ends with " ante", just without an amount.
			t_blind.text = "SB/BB/Ante : " + HoldemUtility.FormatChipAmount(data.bigblind / 2, false)
				+ " / " + HoldemUtility.FormatChipAmount(data.bigblind, false)
				+ (data.ante > 0 ? " / " + HoldemUtility.FormatChipAmount(data.ante, false) + " ante" : " ante");
		}
		else
		{
			// Only gamekind 2 has its own title; any other non-1 value shows SNG, and the free
			// marker below is added only for gamekind 2 with Paid 0.
			t_game.text = data.gamekind == 2 ? "바이잰" : "SNG";
			if (data.gamekind == 2 && data.Paid == 0)
			{
				t_game.text += "(무료)";
			}
			// A buyin of 0 shows FREE instead of a formatted zero amount.
			t_blind.text = "바이인 : " + (data.buyin == 0 ? "FREE" : HoldemUtility.FormatChipAmount(data.buyin, false));
		}
	}
	public ConnListData GetConnListData()
	{
		return data;
	}
	#region Get, Set
	/// <summary>
	/// Returns the same stored value as GetConnListData.
	/// </summary>
	public ConnListData GetConnListDataCopy()
	{
		return data;
	}
	#endregion

	public void SetGameInfoAlt(ConnListData data)
	{
		this.data = data;
		if (data.gamekind == 1)
		{
			t_game.text = StringTable.AltHoldemTitle();
			if (data.Paid == 0)
			{
				t_game.text += StringTable.AltFreeMark();
			}
			// The no-ante case appends its own StringTable suffix rather than nothing.
			t_blind.text = StringTable.AltBlindLabel() + HoldemUtility.FormatChipAmount(data.bigblind / 2, false)
				+ StringTable.AltBlindSeparator() + HoldemUtility.FormatChipAmount(data.bigblind, false)
				+ (data.ante > 0 ? StringTable.AltAntePrefix() + HoldemUtility.FormatChipAmount(data.ante, false) + StringTable.AltAnteSuffix() : StringTable.AltNoAnteSuffix());
		}
		else
		{
			t_game.text = data.gamekind == 2 ? StringTable.AltTournamentTitle() : StringTable.AltOtherGameTitle();
			if (data.gamekind == 2 && data.Paid == 0)
			{
				t_game.text += StringTable.AltTournamentFreeMark();
			}
			t_blind.text = StringTable.AltBuyinLabel() + (data.buyin == 0 ? StringTable.AltFreeBuyin() : HoldemUtility.FormatChipAmount(data.buyin, false));
		}
	}
	public void SetGameInfoAltTwo(ConnListData data)
	{
		this.data = data;
		if (data.gamekind == 1)
		{
			t_game.text = StringTable.AltTwoHoldemTitle();
			if (data.Paid == 0)
			{
				t_game.text += StringTable.AltTwoFreeMark();
			}
			t_blind.text = StringTable.AltTwoBlindLabel() + HoldemUtility.FormatChipAmount(data.bigblind / 2, false)
				+ StringTable.AltTwoBlindSeparator() + HoldemUtility.FormatChipAmount(data.bigblind, false)
				+ (data.ante > 0 ? StringTable.AltTwoAntePrefix() + HoldemUtility.FormatChipAmount(data.ante, false) + StringTable.AltTwoAnteSuffix() : StringTable.AltTwoNoAnteSuffix());
		}
		else
		{
			t_game.text = data.gamekind == 2 ? StringTable.AltTwoTournamentTitle() : StringTable.AltTwoOtherGameTitle();
			if (data.gamekind == 2 && data.Paid == 0)
			{
				t_game.text += StringTable.AltTwoTournamentFreeMark();
			}
			t_blind.text = StringTable.AltTwoBuyinLabel() + (data.buyin == 0 ? StringTable.AltTwoFreeBuyin() : HoldemUtility.FormatChipAmount(data.buyin, false));
		}
	}
	public void SetGameInfoAltThree(ConnListData data)
	{
		this.data = data;
		if (data.gamekind == 1)
		{
			t_game.text = StringTable.AltThreeHoldemTitle();
			if (data.Paid == 0)
			{
				t_game.text += StringTable.AltThreeFreeMark();
			}
			// Unlike the other variants, the separator is a literal and a zero ante appends
			// nothing, so the line ends after the big blind.
			t_blind.text = StringTable.AltThreeBlindLabel() + HoldemUtility.FormatChipAmount(data.bigblind / 2, false)
				+ " / " + HoldemUtility.FormatChipAmount(data.bigblind, false)
				+ (data.ante > 0 ? StringTable.AltThreeAntePrefix() + HoldemUtility.FormatChipAmount(data.ante, false) + StringTable.AnteSuffix() : "");
		}
		else
		{
			t_game.text = data.gamekind == 2 ? StringTable.AltThreeTournamentTitle() : StringTable.AltThreeOtherGameTitle();
			if (data.gamekind == 2 && data.Paid == 0)
			{
				// The gamekind 2 free marker reuses AltThreeFreeMark, the same string as the
				// gamekind 1 branch.
				t_game.text += StringTable.AltThreeFreeMark();
			}
			t_blind.text = StringTable.AltThreeBuyinLabel() + (data.buyin == 0 ? StringTable.AltThreeFreeBuyin() : HoldemUtility.FormatChipAmount(data.buyin, false));
		}
	}
	public ConnListData GetConnListForView()
	{
		return data;
	}
}
