/*
 * Shows one owned card back in a list and lets the player choose it. SetBoxData fills the name,
 * sprite, remaining time and choice button, and keeps the data in cardBoxInnerData, so it must run
 * before any click handler reads that data. The usedeck flag then drives both halves: the row
 * either marks the back as in use locally or asks the server to select it by Idx. Countdowns run
 * on Global_UtilManager, and _timer keeps the handle so a rebind can stop the old one.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine;
using UnityEngine.UI;

public class CardBoxItem : MonoBehaviour
{
    public Image i_card;
    public Text t_name;
    public Text t_remain;
    public Text t_choice;
    public Button b_choice;

    TALRAREL.Data.CardBoxInnerData cardBoxInnerData;

    /// <summary>
    /// Handle of the countdown running on Global_UtilManager; null while the row shows fixed text.
    /// </summary>
    Coroutine _timer;

    void Remaintime(ref System.TimeSpan ts)
    {
        if (t_remain == null)
            return;

        t_remain.text = ts.ToString(StringTable.CachedString7618());
    }
    public void OnClickChoice()
    {
        // usedeck 1 means this back is already in use: only the global colour, label and button
        // tint change, and no request is sent.
        if (cardBoxInnerData.usedeck == 1)
        {
            Global_Data.CardBackColor = cardBoxInnerData.Color;
            t_choice.text = StringTable.GetString8456();
            b_choice.image.color = Color.gray;
        }
        else
        {
            NetworkClient.Run(RequestFactory.DoReqReqSelectCaseCardParam(cardBoxInnerData.Idx));
        }
    }

    public void SetBoxData(TALRAREL.Data.CardBoxInnerData data)
    {
        cardBoxInnerData = data;
        t_name.text = data.Name;
        i_card.sprite = Global_Sprite.GetCardBackSprite(data.Color);
        // The coroutine belongs to the shared manager, so it is stopped there; without this a
        // reused row would keep an earlier countdown writing into t_remain.
        if (_timer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(_timer);
            _timer = null;
        }
    
        // There are three display cases: a value equal to one table string is shown as is, a value
        // containing another marker is parsed as a date and counted down, and anything else gets a
        // suffix. Convert.ToDateTime throws on text it cannot parse.
        if (data.RemainTime == StringTable.GetString8457())
        {
            t_remain.text = data.RemainTime;
        }
        else if (data.RemainTime.Contains(StringTable.GetString343()))
        {
            // The countdown runs from now to the parsed date.
            _timer = Global_UtilManager.Instance.StartTimerCoroutine(false, new System.TimeSpan(System.Convert.ToDateTime(data.RemainTime).Ticks - System.DateTime.UtcNow.Ticks), Remaintime, RemainTimer, null);
        }
        else
        {
            t_remain.text = data.RemainTime + StringTable.GetString8458();
        }

        if (data.usedeck == 1)
        {
            Global_Data.CardBackColor = data.Color;
            t_choice.text = StringTable.GetString8456();
            b_choice.image.color = Color.gray;
        }
        else
        {
            t_choice.text = StringTable.GetString8459();
            b_choice.image.color = Color.white;
        }
        
    }

    public void ApplyChoice()
    {
        // OnClickChoice, ApplyChoice, CancelChoice and ReleaseChoice share this branch logic and
        // differ only in the table string written to t_choice.
        if (cardBoxInnerData.usedeck == 1)
        {
            Global_Data.CardBackColor = cardBoxInnerData.Color;
            t_choice.text = StringTable.GetString8460();
            b_choice.image.color = Color.gray;
        }
        else
        {
            NetworkClient.Run(RequestFactory.DoReqReqSelectCaseCardParam(cardBoxInnerData.Idx));
        }
    }

    void RemainTimer(ref System.TimeSpan ts)
    {
        if (t_remain == null)
            return;

        t_remain.text = ts.ToString(StringTable.CachedString7618());
    }
    public void CancelChoice()
    {
        if (cardBoxInnerData.usedeck == 1)
        {
            Global_Data.CardBackColor = cardBoxInnerData.Color;
            t_choice.text = StringTable.GetString8461();
            b_choice.image.color = Color.gray;
        }
        else
        {
            NetworkClient.Run(RequestFactory.DoReqReqSelectCaseCardParam(cardBoxInnerData.Idx));
        }
    }

    public void ReleaseChoice()
    {
        if (cardBoxInnerData.usedeck == 1)
        {
            Global_Data.CardBackColor = cardBoxInnerData.Color;
            t_choice.text = StringTable.GetString8462();
            b_choice.image.color = Color.gray;
        }
        else
        {
            NetworkClient.Run(RequestFactory.DoReqReqSelectCaseCardParam(cardBoxInnerData.Idx));
        }
    }
}
