/*
 * RankData holds one ranking entry's rank, nickname, money and prize, and RankRow shows such an
 * entry in four TextMeshPro labels. SetData keeps the entry, then rewrites every label and
 * switches the row's GameObject on.
 */
using UnityEngine;
using TMPro;

public class RankData
{
	private int rank;  // 순위
	private string nick;  // 닉네임
	private long money;  // 돈
	private long prize;  // 상금

	// 순위
	public int Rank
	{
		get { return rank; }
		set { rank = value; }
	}

	// 닉네임
	public string Nick
	{
		get { return nick; }
		set { nick = value; }
	}

	// 돈
	public long Money
	{
		get { return money; }
		set { money = value; }
	}

	// 상금
	public long Prize
	{
		get { return prize; }
		set { prize = value; }
	}
}

public class RankRow : MonoBehaviour
{
	private RankData data;
	
	[SerializeField]
	private TextMeshProUGUI positionold;
	
	[SerializeField]
	private TextMeshProUGUI _nick;
	
	[SerializeField]
	private TextMeshProUGUI _money;
	
	[SerializeField]
	private TextMeshProUGUI _p;

	/// <summary>
	/// Nick must not be null, because Refresh calls ToString on it.
	/// </summary>
	public void SetData(RankData data)
	{
		this.data = data;
		Refresh();
	}

	private void PrepareView()
	{

	}

	private void Refresh()
	{
		PrepareView();
		
		positionold.text = data.Rank.ToString();
		_nick.text = data.Nick.ToString();
		// Plain long.ToString adds no digit grouping, so 1500000 shows as 1500000.
		_money.text = data.Money.ToString();
		_p.text = data.Prize.ToString();
		gameObject.SetActive(true);
	}
}
