using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
    /// <summary>
    /// One group layer of the lobby room list, with its history list.
    /// </summary>
    public class Panel_RoomGroupLayer : MonoBehaviour
    {
        [SerializeField] private ScrollRect historyRect;

        /// <summary>
        /// The history was requested again: the list goes back to its newest entries.
        /// </summary>
        public void OnClickRefreshHistory()
        {
            historyRect.verticalNormalizedPosition = 1f;
        }
    }
}
