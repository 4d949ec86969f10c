/*
 * A bar data point that pairs an integer X position with the clamped value inherited from Entry.
 * The default position is 0.
 */
using UnityEngine;
namespace AwesomeCharts
{
	[System.Serializable]
	public class BarEntry : Entry
	{
		[SerializeField] private long position;
		
		public BarEntry()
		{
			position = 0;
		}
		
		public BarEntry(long position, float value) : base (value)
		{
			this.position = position;
		}

		public long Position { get => position; set => position = value; }
	}
}
