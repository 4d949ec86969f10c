using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Share chart of the player statistics: each entry holds a value in percent (v_nowData) and
/// draws it as the fill of its image. Values are written through GetMeshGraphic().data and
/// drawn when toggle is set.
/// </summary>
public class StatsChart : MonoBehaviour
{
    [SerializeField] private StatsChartMesh mesh = new StatsChartMesh();
    [SerializeField] private bool m_toggle;

    public StatsChartMesh GetMeshGraphic()
    {
        return mesh;
    }

    /// <summary>
    /// Setting it, even to the same value, draws the entries again.
    /// </summary>
    public bool toggle
    {
        get { return m_toggle; }
        set
        {
            m_toggle = value;
            Redraw();
        }
    }

    private void Redraw()
    {
        foreach (StatsChartEntry entry in mesh.data.v_graphData)
        {
            entry.i_fill.fillAmount = entry.v_nowData / 100f;
        }
    }
}

[System.Serializable]
public class StatsChartMesh
{
    public StatsChartData data = new StatsChartData();
}

[System.Serializable]
public class StatsChartData
{
    public List<StatsChartEntry> v_graphData = new List<StatsChartEntry>();
}

[System.Serializable]
public class StatsChartEntry
{
    public Image i_fill;
    public float v_nowData;
}
