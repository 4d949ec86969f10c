using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Statistics of one game type in the player chart: the labels and the two share charts
/// (actions and folds by street).
/// </summary>
public class HandStatsPanel : MonoBehaviour
{
    public Text t_hand;
    public Text t_maxPot;
    public Text t_winRate;
    public Text t_bestHand;
    public Text t_vpip;
    public Text t_betRate;
    public Text t_foldRate;
    public StatsChart betChart;
    public StatsChart foldChart;
}
