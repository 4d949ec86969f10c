/*
 * Fetches notice messages once at Start and cycles through them in one text field. The response
 * handler rebuilds the list from a JSON array, reading one named field from each entry. It then
 * restarts a repeating invoke that fires immediately and every 20 seconds after, and each tick
 * shows the next message.
 */
using System.Collections.Generic;
using App.Resources;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;

public class RotatingNoticeTicker : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI noticeText;

    private int messageIndex;

    private List<string> messages = new List<string>();

    public List<string> Messages
    {
        get { return messages; }
        set { messages = value; }
    }

    private void Start()
    {
        RequestNotices();
    }

    private void RequestNotices()
    {
        NetworkClient.Send(RequestFactory.EventNoticeGet(new OnResponseSuccess(OnNoticesReceived), error =>
        {
            Debug.LogError(StringTable.GetString360());
            NetworkClient.HandleError(error);
        }));
    }

    private void OnNoticesReceived(JToken rjo)
    {
        messages.Clear();
        JArray notices = JArray.Parse(rjo.ToString());
        if (notices == null)
        {
            messages.Add(StringTable.GetString361());
            return;
        }
        foreach (JToken notice in notices)
        {
            messages.Add(notice[StringTable.GetString362()].ToString());
        }
        // Both calls name the method through the same table string. Cancelling first keeps a later
        // response from adding a second repeating timer.
        CancelInvoke(StringTable.GetString363());
        InvokeRepeating(StringTable.GetString363(), 0f, 20f);
    }

    private void ChangeEventMessage()
    {
        int count = messages.Count;
        if (count < 1)
        {
            return;
        }
        // Past the end, the index resets and that tick leaves the text unchanged. With three
        // messages the ticks show 0, 1, 2, then nothing new, then 0 again.
        if (messageIndex >= count)
        {
            messageIndex = 0;
            return;
        }
        noticeText.text = messages[messageIndex];
        messageIndex++;
    }
}
