using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
    /// <summary>
    /// Hold'em room list of one channel group; shows which channel is selected.
    /// </summary>
    public class Panel_HoldemRoomList : MonoBehaviour
    {
        [SerializeField] private Text t_channel;

        /// <summary>
        /// Shows the channel given as the selected one.
        /// </summary>
        public void FindChannelSelect(GameRoomListData channel)
        {
            t_channel.text = channel.ChannelString;
            gameObject.SetActive(true);
        }
    }
}
