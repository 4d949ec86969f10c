/*
 * Declares three small interfaces: a repeated tick, a chart value formatter and a provider of axis
 * labels.
 */
using System.Collections.Generic;
using AwesomeCharts;

public interface ITicker
{
    void Tick();
}

public interface IValueFormatter
{
    string FormatValue(int index, float value, float min, float max);
}

public interface IAxisLabelProvider
{
    List<AxisLabelRendererExtry> GetAxisLabels();
}
