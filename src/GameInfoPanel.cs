/*
 * Shows a tournament's info tab from one server info packet and keeps its two clocks ticking.
 * ShowGameInfo copies the packet into labels and stores the flow time, remaining time and level in
 * fields. It then restarts InfoProcess as a coroutine hosted by the passed room info popup.
 * InfoProcess reads those fields once at start and updates the labels about once a second, until
 * the level clock runs out or the blind schedule has no next level.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using TALRAREL.SitAndGo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using App.Resources;

public class GameInfoPanel : MonoBehaviour
{
    public Text t_flow;
    public Text t_title;
    public Text t_level;
    public Text t_remaintime;
    public Text t_myrank;
    public Text t_remainUser;
    public Text t_currentBlind;
    public Text t_nextblind;
    public Text t_currentAnte;
    public Text t_nextante;
    public Text t_totalPrize;
    public Text t_firstPrize;
    public Text t_secondPrize;
    public Text t_thirdPrize;

    public GameObject g_first;
    public GameObject g_second;
    public GameObject g_third;

    public Image[] i_ico;

    /// <summary>
    /// Handle of the running InfoProcess; it is started on the room info popup, so it must also be
    /// stopped through that same component.
    /// </summary>
    Coroutine textTimeCoroutine;
    int remainFlowTime = 0;
    int remainRemainTime = 0;
    int level = 0;
    bool isMaxLevel = false;
    public void ShowGameInfo(ServerData2.GameInfoData info, Graphic_SitAndGoRoomInfo sg, bool isChip)
    {
        remainFlowTime = info.flow;
        remainRemainTime = info.remaintime;
        level = info.level;
        t_title.text = info.tourName;
        t_flow.text = new TimeSpan(0, 0, info.flow).ToString(StringTable.CachedString7618());
        t_level.text = StringTable.CachedString7763() + info.level.ToString();
        t_remaintime.text = new TimeSpan(0, 0, info.remaintime).ToString(StringTable.CachedString7618());
        // A rank of -1 shows a fixed string in place of a number.
        t_myrank.text = StringTable.CachedString7764() + ((info.rank == -1) ? StringTable.GetString127() : info.rank.ToString()) + StringTable.GetString124();
        t_remainUser.text = StringTable.CachedString7765() + info.remainUserCount.ToString() + StringTable.GetString386() + info.entry.ToString() + StringTable.GetString124();
        t_currentBlind.text = HoldemUtility.FormatChipAmount(info.curblind, false) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(info.curbb, false);
        t_nextblind.text = HoldemUtility.FormatChipAmount(info.nextblind, false) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(info.nextbb, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(info.curant, false);
        t_nextante.text = HoldemUtility.FormatChipAmount(info.nextant, false);
        t_totalPrize.text = HoldemUtility.FormatChipAmount(info.maxprize, false);
        // The row objects are optional and are hidden when their prize is zero or less; the amount
        // text is set either way.
        if (g_first != null)
        {
            g_first.SetActive(info.prize1 > 0);
        }
        t_firstPrize.text = HoldemUtility.FormatChipAmount(info.prize1, false);
        if (g_second != null)
        {
            g_second.SetActive(info.prize2 > 0);
        }
        t_secondPrize.text = HoldemUtility.FormatChipAmount(info.prize2, false);
        if (g_third != null)
        {
            g_third.SetActive(info.prize3 > 0);
        }
        t_thirdPrize.text = HoldemUtility.FormatChipAmount(info.prize3, false);
        // Every icon gets the chip sprite when isChip is true and the money sprite otherwise; the
        // room info popup passes true for rooms that are not paid.
        foreach (Image img in i_ico)
        {
            img.sprite = Global_Sprite.GetIconSprite(isChip ? IconType.mychips : IconType.money);
        }
            // A next big blind equal to the current one, or a next big blind of zero, counts as
            // having no later level, so InfoProcess runs no countdown.
            isMaxLevel = (info.nextbb == info.curbb) || info.nextbb == 0;

        // Stopping the previous run first keeps two coroutines from writing the same labels when
        // info arrives again.
        if (textTimeCoroutine != null)
        {
            sg.StopCoroutine(textTimeCoroutine);
            textTimeCoroutine = null;
        }
        textTimeCoroutine = sg.StartCoroutine(InfoProcess());
    }

    IEnumerator InfoProcess()
    {
        // The locals snapshot the fields, so a later packet only takes effect through the new
        // coroutine that ShowGameInfo starts.
        int flowTime = remainFlowTime;
        int remainTime = remainRemainTime;
        float time = 0f;
        if (isMaxLevel)
        {
            t_remaintime.text = StringTable.CachedString7761();
            yield break;
        }
        while (true)
        {
            // Time is summed per frame and reset to zero on each tick, which drops the part above
            // one second; for example, frames summing 1.02 s give one tick and the next second
            // starts again from 0.
            time += Time.deltaTime;
            if (time >= 1f)
            {
                time = 0;

                // The flow clock only counts up when it started from a positive value; a zero flow
                // keeps the label ShowGameInfo wrote.
                if (flowTime > 0)
                {
                    flowTime++;
                }
                if (remainTime > 0)
                {
                    remainTime--;
                }

                if (flowTime > 0)
                {
                    t_flow.text = new TimeSpan(0, 0, flowTime).ToString(StringTable.CachedString7618());
                }
                t_remaintime.text = new TimeSpan(0, 0, remainTime).ToString(StringTable.CachedString7618());

                // For example, remaintime 3 at level 2 reaches 0 after three ticks, the label
                // switches to a fixed string and the coroutine ends; at level 0 the loop keeps
                // running and shows zero time.
                if(remainTime <= 0 && level > 0)
                {
                    t_remaintime.text = StringTable.CachedString7762();
                    yield break;
                }
                
            }
            yield return null;
        }
    }
}
