/*
 * Declares chart callback delegates that take an entry and its data-set index, plus enums for axis
 * labels and bar sizing.
 */
namespace AwesomeCharts
{
    public delegate void BarChartAction(BarEntry entry, int dataSetIndex);
    public delegate void LineChartAction(LineEntry entry, int dataSetIndex);

	public enum AxisLabelGravity { START, END }
	public enum AxisOrientation { VERTICAL, HORIZONTAL }

    public enum BarSizingMethod
    {
        STANDARD,
        SIZE_TO_FIT
    }
}
