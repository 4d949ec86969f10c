/*
 * Empty abstract serializable base type from which the axis and pie chart data derive.
 */
using UnityEngine;
using System;
namespace AwesomeCharts
{
	[System.Serializable]
	public abstract class ChartData
	{
		protected ChartData()
		{
		}
	}
}
