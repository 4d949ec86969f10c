using UnityEngine;
namespace AwesomeCharts
{
	/// <summary>
	/// Default colours of the chart data sets: pgk the line, pgl the area under the line, pgn the
	/// bars of a set that has no colours of its own.
	/// </summary>
	public static class od
	{
		public static readonly Color pgk = Color.white;
		public static readonly Color pgl = new Color(1F, 1F, 1F, 0.5F);
		public static readonly Color pgn = Color.white;
	}
}
