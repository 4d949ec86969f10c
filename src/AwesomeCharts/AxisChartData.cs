/*
 * Abstract base for two-axis charts. Each subclass reports the X and Y bounds of its data.
 */
namespace AwesomeCharts
{
	[System.Serializable]
	public abstract class AxisChartData : ChartData
	{
		public abstract float MinX();

		public abstract float MaxX();

		public abstract float MinY();

		public abstract float MaxY();
	}
}
