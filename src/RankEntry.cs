using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a ranking list: rank, nick and money.
/// </summary>
public class RankEntry : MonoBehaviour
{
    public Text t_rank;
    public Text t_nick;
    public Text t_money;
}
