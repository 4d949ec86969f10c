using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace AwesomeCharts
{
	/// <summary>
	/// A line series with its drawing style. Entries are kept in the order they were added, and
	/// sorting is done only on request.
	/// </summary>
	[System.Serializable]
	public class LineDataSet : DataSet<LineEntry>
	{
		[SerializeField] private float lineThickness = 3F;
		[SerializeField] private Color lineColor = ChartDefaults.LineColor;
		[SerializeField] private Color fillColor = ChartDefaults.FillColor;
		[SerializeField] private Texture fillTexture;
		[SerializeField] private bool useBezier;

		public float LineThickness { get => lineThickness; set => lineThickness = value; }
		public Color LineColor { get => lineColor; set => lineColor = value; }
		public Color FillColor { get => fillColor; set => fillColor = value; }
		public Texture FillTexture { get => fillTexture; set => fillTexture = value; }
		public bool UseBezier { get => useBezier; set => useBezier = value; }
		
		public LineDataSet() : this(App.Resources.StringTable.GetString127()) {}
		
		public LineDataSet(string title) : base(title) {}
		
		public LineDataSet(string title, List<LineEntry> entries) : base(title, entries) {}
		  
		/// <summary>
		/// Gets the max x-axis value of all entries in this dataset.
		/// </summary>
		/// <returns>The maximum value or 0 if no entries exist</returns>
		public float MaxLineValue()
		{
			if(Entries == null || Entries.Count == 0)
			{
				return 0;
			}

			if (Entries.Count == 1)
			{
				// A single entry is compared with 0, so a lone position of 4 gives a max of 4 but
				// a lone -2 gives 0.
				return Mathf.Max(0, Entries[0].Position);
			}
			
			var sortedEntries = Entries.OrderByDescending(a => a.Position).ToList();
			return sortedEntries[0].Position;
		}

		/// <summary>
		/// Gets the min x-axis value of all entries in this dataset.
		/// </summary>
		/// <returns>The minimum value or 0 if no entries exist</returns>
		public float MinLineValue()
		{
			if(Entries == null || Entries.Count == 0)
			{
				return 0;
			}

			if (Entries.Count == 1)
			{
				// A lone position of 4 gives a min of 0, so the axis still reaches back to the
				// origin.
				return Mathf.Min(0, Entries[0].Position);
			}
			
			var sortedEntries = Entries.OrderBy(a => a.Position).ToList();
			return sortedEntries[0].Position;
		}

		/// <summary>
		/// Gets the difference between the start and finish values of this dataset.
		/// </summary>
		/// <returns>Range or 0 if fewer than two entries exist</returns>
		public float ValueSpan()
		{
			float range = 0;
			List<LineEntry> sortedEntries = GetSortedEntries();
			// Example: positions 1.5 and 4 give a span of 2.5.
			if (Entries.Count > 1)
			{
				range = sortedEntries[sortedEntries.Count - 1].Position - sortedEntries[0].Position;
			}
			return range;
		}
		
		public override List<LineEntry> GetSortedEntries()
		{
			return Entries.OrderBy(a => a.Position).ToList();
		}
	}
}
