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
		InvokeRepeating(StringTable.GetString665(), 0f, 300f); // 예를 들어, 5분마다 갱신
	}
	
	private void CreateRank()
	{
		CheckingUnits();
		
		// An empty list hides every row, and the loop below then runs zero times.
		if (Datas.Count < 1)
		{
			Function.DeactivateComponents(Units);
		}

		int amount = Datas.Count;
		int count = Units.Count;
		
		// Rows are only ever added here. With 5 rows and 8 entries, 3 more are pooled.
		if (amount > count)
		{
			Function.PoolComponents<RankRow>(Units,amount-count, config, tfRoot);
		}
			
		for (var i = 0; i < amount; i++)
		{
			// Rank comes from list position, so entries must arrive in order: index 0 becomes rank
			// 1. This writes into the caller's objects.
			Datas[i].Rank = i+1;
			Units[i].SetData(Datas[i]);
		}

		for (var i = amount; i < Units.Count; i++)
		{
			Units[i].gameObject.SetActive(false);
		}
	}

	private void UpdateRank()
	{
		
	}
	
	
	private void CheckingUnits()
	{
	}

	public void SetRankings(List<RankData> rank)
	{
		Datas = rank;
		CreateRank();
	}
}
