using App.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Chat log of one table. Every message, from players or from the system, becomes one line
    /// under content, oldest first, and the view scrolls to the newest line.
    /// </summary>
    public class ChatManager : MonoBehaviour
    {
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private Text linePrefab;

        /// <summary>
        /// The chat input's send: the line goes to the table, which sends it back to everyone.
        /// </summary>
        public void OnClickSend(string text)
        {
            GetComponentInParent<Master_Holdem>().Events.Dispatch<string>(TALRAREL.Event.eHoldemEventType.SendChat, text);
        }

        public void AddMessage(ChatMessage message)
        {
            Text line = Instantiate(linePrefab, scrollRect.content);
            line.text = message.Name + StringTable.GetChatLineSeparator() + message.Text;
            line.gameObject.SetActive(true);
            scrollRect.verticalNormalizedPosition = 0f;
        }
    }
}
