/*
 * A bar series whose entries are keyed by an integer position, with an optional color palette that
 * cycles across bars. The position extremes and the span are found by sorting the entries, and 0
 * is returned when there are none.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
namespace AwesomeCharts
{
	[System.Serializable]
	public class BarDataSet : DataSet<BarEntry>
	{
		[SerializeField] private List<Color> barColors = new List<Color>();
		public List<Color> BarColors { get => barColors; set => barColors = value; }
		
		/// <summary>
		/// The parameterless constructor takes its title from a string table lookup.
		/// </summary>
		public BarDataSet() : this(App.Resources.StringTable.GetString127()) {}
		
		public BarDataSet(string title) : base(title) {}
		
		public BarDataSet(string title, List<BarEntry> entries) : base(title, entries) {}

		public long MaxPosition()
		{
			if(Entries == null || Entries.Count == 0)
			{
				return 0;
			}
			// Descending order puts the largest position at index 0.
			var sortedEntries = Entries.OrderByDescending(a => a.Position).ToList();
			return sortedEntries[0].Position;
		}

		public long MinPosition()
		{
			if(Entries == null || Entries.Count == 0)
			{
				return 0;
			}
			var sortedEntries = Entries.OrderBy(a => a.Position).ToList();
			return sortedEntries[0].Position;
		}

		/// <summary>
		/// Gets the difference between the start and finish values of this dataset.
		/// </summary>
		/// <returns>Range or 0 if fewer than two entries exist</returns>
		public long PositionSpan()
		{
			long range = 0;
			List<BarEntry> sortedEntries = GetSortedEntries();
			// The count is checked on Entries, not on the sorted copy. With one entry the span
			// stays 0. For example, positions 3, 7 and 10 give 10 - 3 = 7.
			if (Entries.Count > 1)
			{
				range = sortedEntries[sortedEntries.Count - 1].Position - sortedEntries[0].Position;
			}
			return range;
		}

		public Color GetColor(int i)
		{
			if (BarColors == null || BarColors.Count == 0)
			{
				return ChartDefaults.BarColor;
			}
			
			// Colors repeat by modulo, so with three colors bar 4 gets BarColors[1].
			return BarColors[i % BarColors.Count];
		}
		
		public override List<BarEntry> GetSortedEntries()
		{
			return Entries.OrderBy(a => a.Position).ToList();
		}
	}
}
