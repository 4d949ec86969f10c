/*
 * Holds line data sets and computes axis bounds across them. X comes from entry positions and Y
 * from entry values, and each bound is 0 when no sets exist.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace AwesomeCharts
{
	[System.Serializable]
	public class LineData : AxisChartData
	{
		[SerializeField] private List<LineDataSet> dataSets;
		
		public List<LineDataSet> DataSets => dataSets;
		
		public LineData()
		{
			dataSets = new List<LineDataSet>();
		}
		
		public LineData(LineDataSet dataSet): this()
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
			if (!HasDataSets())
			{
				return 0;
			}
			// MinLineValue returns 0 for an empty set and min(0, position) for a single entry. So
			// MinX is never above 0 when any set has fewer than two entries.
			return dataSets.Select(x => x.MinLineValue()).Min();
		}

		public override float MaxX()
		{
			if (!HasDataSets())
			{
				return 0;
			}
			return dataSets.Select(x => x.MaxLineValue()).Max();
		}

		public override float MinY()
		{
			if (!HasDataSets())
			{
				return 0;
			}
			// LineEntry does not clamp its values, so MinY can be negative. For example, values -2
			// and 5 give -2.
			return dataSets.Select(x => x.MinValue()).Min();
		}

		public override float MaxY()
		{
			if (!HasDataSets())
			{
				return 0;
			}
			return dataSets.Select(x => x.MaxValue()).Max();
		}
	}
}
