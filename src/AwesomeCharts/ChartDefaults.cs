using UnityEngine;
namespace AwesomeCharts
{
	/// <summary>
	/// Default colours of the chart data sets: LineColor the line, FillColor the area under the
	/// line, BarColor the bars of a set that has no colours of its own.
	/// </summary>
	public static class ChartDefaults
	{
		public static readonly Color LineColor = Color.white;
		public static readonly Color FillColor = new Color(1F, 1F, 1F, 0.5F);
		public static readonly Color BarColor = Color.white;
	}
}
