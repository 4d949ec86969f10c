/*
 * Builds the blind schedule inside a ScrollRect by clearing the content's children and
 * instantiating one BlindItemView row per level. The four SetBlinds methods take server BlindData
 * and copy each level into a BlindInfo whose UpTime is LevelUpSeconds formatted with a
 * string-table TimeSpan format. They skip levels numbered 0 and pass CurrentLevel so the matching
 * row takes the alternate prefix, and they differ only in that format. The two Rebuild methods
 * take a ready BlindInfo array and an explicit level, and they add a row for every entry, level 0
 * included.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using System;
using App.Resources;

public class BlindListView : MonoBehaviour
{
    public GameObject blindPrefab;
    public ScrollRect rect;

    /// <summary>
    /// 토너먼트용 블라인드 유니티 이벤트
    /// </summary>
    public void SetBlindsFromInfo(ServerData2.BlindData data)
    {
        // Every entry gets the same UpTime because it comes from the table-wide LevelUpSeconds,
        // not from the level itself; 90 seconds becomes a TimeSpan of 1 minute 30 seconds before
        // formatting.
        BlindInfo[] blinds = new BlindInfo[data.Levels.Length];
        for (int i = 0; i < data.Levels.Length; i++)
        {
            blinds[i] = new BlindInfo();
            blinds[i].Ante = data.Levels[i].nAnte;
            blinds[i].BigBlind = data.Levels[i].nBigBlind;
            blinds[i].SmallBlind = data.Levels[i].nSmallBlind;
            blinds[i].LEVEL = data.Levels[i].nLevel;
            blinds[i].UpTime = new TimeSpan(0, 0, data.LevelUpSeconds).ToString(StringTable.GetString8452());
        }
        // Destroy takes effect at the end of the frame, so the old rows are still children of the
        // content while the new ones are added in this call.
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            // Levels numbered 0 get no row; 10 levels with two zero entries produce 8 rows.
            if (blinds[i].LEVEL != 0)
            {
                Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], data.CurrentLevel);
            }
        }
    }
    /// <summary>
    /// Adds a row for every array entry with no LEVEL filter and highlights the one whose LEVEL
    /// equals level; an empty array just leaves the list cleared.
    /// </summary>
    public void RebuildBlindList(BlindInfo[] blinds, int level)
    {
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], level);
        }
    }
    /// <summary>
    /// Builds the rows exactly as RebuildBlindList does.
    /// </summary>
    public void RebuildBlindListFromArray(BlindInfo[] blinds, int level)
    {
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], level);
        }
    }
    /// <summary>
    /// 씻엔고용 블라인드
    /// </summary>
    public void SetBlindsWithAlternateTime(ServerData2.BlindData data)
    {
        BlindInfo[] blinds = new BlindInfo[data.Levels.Length];
        for (int i = 0; i < data.Levels.Length; i++)
        {
            blinds[i] = new BlindInfo();
            blinds[i].Ante = data.Levels[i].nAnte;
            blinds[i].BigBlind = data.Levels[i].nBigBlind;
            blinds[i].SmallBlind = data.Levels[i].nSmallBlind;
            blinds[i].LEVEL = data.Levels[i].nLevel;
            // The only difference from the other SetBlinds methods is the TimeSpan format string
            // taken from the string table.
            blinds[i].UpTime = new TimeSpan(0, 0, data.LevelUpSeconds).ToString(StringTable.CachedString7615());
        }
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            if (blinds[i].LEVEL != 0)
            {
                Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], data.CurrentLevel);
            }
        }
    }

    /// <summary>
    /// 홀덤용 블루인드 유니티 이벤트
    /// </summary>
    public void SetBlindsWithShortTime(ServerData2.BlindData data)
    {
        BlindInfo[] blinds = new BlindInfo[data.Levels.Length];
        for (int i = 0; i < data.Levels.Length; i++)
        {
            blinds[i] = new BlindInfo();
            blinds[i].Ante = data.Levels[i].nAnte;
            blinds[i].BigBlind = data.Levels[i].nBigBlind;
            blinds[i].SmallBlind = data.Levels[i].nSmallBlind;
            blinds[i].LEVEL = data.Levels[i].nLevel;
            blinds[i].UpTime = new TimeSpan(0, 0, data.LevelUpSeconds).ToString(StringTable.GetString8453());
        }
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            if (blinds[i].LEVEL != 0)
            {
                Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], data.CurrentLevel);
            }
        }
    }
    public void SetBlindsWithLongTime(ServerData2.BlindData data)
    {
        BlindInfo[] blinds = new BlindInfo[data.Levels.Length];
        for (int i = 0; i < data.Levels.Length; i++)
        {
            blinds[i] = new BlindInfo();
            blinds[i].Ante = data.Levels[i].nAnte;
            blinds[i].BigBlind = data.Levels[i].nBigBlind;
            blinds[i].SmallBlind = data.Levels[i].nSmallBlind;
            blinds[i].LEVEL = data.Levels[i].nLevel;
            // With an empty Levels array nothing is copied, the old rows are still destroyed and
            // the list ends up empty.
            blinds[i].UpTime = new TimeSpan(0, 0, data.LevelUpSeconds).ToString(StringTable.GetString8454());
        }
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < blinds.Length; i++)
        {
            if (blinds[i].LEVEL != 0)
            {
                Instantiate(blindPrefab, rect.content).GetComponent<BlindItemView>().SetBlindInfo(blinds[i], data.CurrentLevel);
            }
        }
    }
}
