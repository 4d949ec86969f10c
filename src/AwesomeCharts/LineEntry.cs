/*
 * A line data point with a float X position.
 */
using UnityEngine;

namespace AwesomeCharts
{
	[System.Serializable]
	public class LineEntry : Entry
	{
		[SerializeField] private float position;
		
		public LineEntry()
		{
			position = 0;
		}
		
		public LineEntry(float position, float value) : base (value)
		{
			this.position = position;
		}
		
		public float Position { get => position; set => position = value; }
		/// <summary>
		/// This overrides the base getter to skip clamping, so -3 reads back as -3 and line charts
		/// can dip below zero.
		/// </summary>
		public override float Value { get => value; set => this.value = value; }
	}
}
