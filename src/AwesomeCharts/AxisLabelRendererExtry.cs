namespace AwesomeCharts
{
	/// <summary>
	/// One axis label handed out by an IAxisLabelProvider. Nothing in the tree reads a member of it.
	/// </summary>
	[System.Serializable]
	public class AxisLabelRendererExtry
	{
	}
}
