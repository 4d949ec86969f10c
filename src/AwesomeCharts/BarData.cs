/*
 * Holds a list of bar data sets and works out the chart's axis bounds from them. Every bound is 0
 * when the list is empty.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
namespace AwesomeCharts
{
	[System.Serializable]
	public class BarData : AxisChartData
	{
		[SerializeField] private List<BarDataSet> dataSets;
		
		public List<BarDataSet> DataSets => dataSets;

		public BarData()
		{
			dataSets = new List<BarDataSet>();
		}
		
		public BarData(BarDataSet dataSet) : this()
		{
			dataSets.Add(dataSet);
		}

		public void ClearDataSets()
		{
			dataSets.Clear();
		}

		public bool HasDataSets()
		{
			return dataSets.Count > 0;
		}

		public override float MinX()
		{
			// An empty set reports position 0, so it still takes part in the minimum. For example,
			// a set spanning 5..9 plus an empty set gives MinX 0.
			return HasDataSets() ? dataSets.Select(x => x.MinPosition()).Min() : 0;
		}

		public override float MaxX()
		{
			return HasDataSets() ? dataSets.Select(x => x.MaxPosition()).Max() : 0;
		}

		public override float MinY()
		{
			// The Y axis floor is fixed at 0 whatever the entry values are.
			return 0;
		}

		public override float MaxY()
		{
			if (!HasDataSets())
			{
				return 0;
			}
			// Each set's MaxValue is already clamped at 0 or above, so MaxY is never negative.
			return dataSets.Select(x => x.MaxValue()).Max();
		}
	}
}
