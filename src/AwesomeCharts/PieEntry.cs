/*
 * A pie slice: a value with a display color, white by default, and a label whose default comes
 * from a string table lookup.
 */
using UnityEngine;

namespace AwesomeCharts
{
	[System.Serializable]
	public class PieEntry : Entry
	{
		[SerializeField] private Color color = Color.white;
		[SerializeField] private string label = App.Resources.StringTable.GetString127();

		public PieEntry()
		{

		}

		/// <summary>
		/// The value passes through Entry, so a negative value reads as 0 and gives its slice no
		/// width.
		/// </summary>
		public PieEntry(float value, string label, Color color) : base(value)
		{
			this.label = label;
			this.color = color;
		}

		public Color SliceColor { get => color; set => color = value; }
		public string Label { get => label; set => label = value; }
	}
}
