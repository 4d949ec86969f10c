using UnityEngine;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Jackpot banner of the table. Only referenced by the upper panel; nothing drives it.
    /// </summary>
    public class Graphic_JackpotBanner : MonoBehaviour
    {
    }
}
