/*
 * Mirrors a list of RankData into a pool of RankRow views under tfRoot. Each SetRankings call
 * replaces the list and rebuilds every row.
 */
using System.Collections.Generic;
using static TALRAREL.Data.Global_Data;
using App.Resources;
using UnityEngine;
using System.Linq;


public class RankingList:MonoBehaviour
{
	private List<RankData> Datas = new List<RankData>();
	
	[SerializeField]
	private RankRow config;
	
	[SerializeField]
	private List<RankRow> Units = new List<RankRow>();
	
	[SerializeField]
	private Transform tfRoot;
	
	private void Start()
	{
		// The first call happens at once, then again every 300 seconds.
		InvokeRepeating(StringTable.GetString665(), 0f, 300f); // 예를 들어, 5분마다 갱신
	}
	
	private void CreateRank()
	{
		CheckingUnits();

		int amount = Datas.Count;
		int count = Units.Count;
		
		if (amount > count)
		{
			// With 7 entries and 4 rows, the shortfall passed here is 3.
			Function.PoolComponents<RankRow>(Units,amount-count, config, tfRoot);
		}
			
		// Rank comes from list position, so the list must already be sorted. For example, the
		// third entry gets Rank 3, written into the caller's own objects.
		for (var i = 0; i < amount; i++)
		{
			Datas[i].Rank = i+1;
			Units[i].SetData(Datas[i]);
		}

		// The rows past the list, all of them for an empty one, are hidden.
		Function.DeactivateComponents(Units, amount);
	}

	private void UpdateRank()
	{
		
	}
	
	
	private void CheckingUnits()
	{
	}

	public void SetRankings(List<RankData> rank)
	{
		// The caller's list is kept by reference, not copied.
		Datas = rank;
		CreateRank();
	}
}
