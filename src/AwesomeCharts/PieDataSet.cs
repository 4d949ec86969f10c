using UnityEngine;
using System.Collections.Generic;

namespace AwesomeCharts
{
	/// <summary>
	/// Pie series. It caches the total, the fractions and the start angles, and rebuilds them
	/// whenever the entries change.
	/// </summary>
	[System.Serializable]
	public class PieDataSet : DataSet<PieEntry>
	{
		// The total sum of all entries 
		private float totalValueSum;
		// Percentage width for each segment compared to total sum
		private List<float> widthPercentages = new List<float>();
		// Angle for each segment if they were placed one after another in one whole circle (360deg)
		private List<float> angleSequence = new List<float>();

		// True if the values are to be displayed as a percentage of the overall sum
		[SerializeField] private bool valuesAsPercentages;

		public bool ValuesAsPercentages { get => valuesAsPercentages;
			set
			{
				valuesAsPercentages = value;
				// Switching percentage mode changes the total, so every fraction and angle is
				// rebuilt.
				Recalculate();
			}
		}
		
		public PieDataSet() : this(App.Resources.StringTable.GetString127()) {}
		
		public PieDataSet(string title) : base(title) {}
		
		public PieDataSet(string title, List<PieEntry> entries) : base(title, entries) {}

		internal void Recalculate()
		{
			OnEntriesChanged();
		}
		
		protected override void OnEntriesChanged()
		{
			// The order matters: fractions divide by the total, and angles add up the fractions.
			totalValueSum = CalculateTotalValueSum();
			widthPercentages = CalculateWidthPercentages();
			angleSequence = CalculateAngleSequence();
		}

		private float CalculateTotalValueSum()
		{
			float sum = 0f;
			if (ValuesAsPercentages)
			{
				// In percentage mode, entry values are treated as percents. For example, 25
				// becomes the fraction 0.25 whatever the other entries are.
				sum = 100f;
			}
			else
			{
				// This throws if Entries is null.
				foreach (var e in Entries)
				{
					sum += e.Value;
				}
			}
			return sum;
		}
		
		private List<float> CalculateWidthPercentages()
		{
			List<float> values = new List<float>();
			for (int i = 0; i < EntryCount(); i++)
			{
				// A total of 0 gives NaN fractions, for example when every value is 0.
				values.Add(Entries[i].Value / totalValueSum);
			}

			return values;
		}

		private List<float> CalculateAngleSequence()
		{
			List<float> values = new List<float>();
			float angle = 0;

			for (int i = 0; i < EntryCount(); i++)
			{
				// Each angle is taken before adding the current width. For fractions 0.25, 0.5,
				// 0.25 the angles are 0, 90, 270.
				values.Add(angle * 360f);
				angle += widthPercentages[i];
			}
				return values;
		}

		public override List<PieEntry> GetSortedEntries()
		{
			// Slices keep their insertion order. This returns the live list, not a copy.
			return Entries;
		}

		/// <returns>The total sum of all entries</returns>
		public float GetTotal()
		{
			return totalValueSum;
		}

		/// <returns>The percentage width of the entry compared to the overall sum of all entries</returns>
		public float GetFraction(int index)
		{
			// Negative indexes are not checked here, so they throw.
			if (widthPercentages.Count > index)
			{
				return widthPercentages[index];
			}
			return 0f;
		}
		
		/// <returns>The angle of the entry if they were placed one after another in one whole circle (360deg)</returns>
		public float GetStartAngle(int index)
		{
			if (angleSequence.Count > index)
			{
				return angleSequence[index];
			}
			return 0f;
		}

		/// <summary>
		/// Returns the first slice whose end angle is beyond the given angle. It returns -1 when
		/// the angle is at or past the last end, which is below 360 in percentage mode if the
		/// values sum to under 100.
		/// </summary>
		public int GetSliceIndexAt(double angle)
		{

			for (int i = 0; i < EntryCount(); i++)
			{
				var sequence = GetStartAngle(i) + GetFraction(i) * 360f;
				if (sequence > angle)
				{
					return i;
				}
			}

			return -1;
		}
	}
}
