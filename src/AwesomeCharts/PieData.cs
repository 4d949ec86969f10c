/*
 * Holds the one data set of a pie chart. The default constructor creates an empty set.
 */
using UnityEngine;

namespace AwesomeCharts
{
	[System.Serializable]
	public class PieData : ChartData
	{
		[SerializeField] private PieDataSet dataSet;

		public PieDataSet DataSet { get => dataSet; set => dataSet = value; }

		public PieData()
		{
			dataSet = new PieDataSet();
		}

		public PieData(PieDataSet dataSet)
		{
			DataSet = dataSet;
		}

		public void ClearDataSet()
		{
			// This empties the existing set's entries instead of replacing the set, so its title
			// and percentage setting are kept.
			dataSet.ClearEntries();
		}
	}
}
