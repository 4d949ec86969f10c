/*
 * Static helpers for the poker table code. They turn chip amounts into pooled chip graphics, card
 * numbers and blind levels into display strings, and money amounts into either chip text or a
 * share of a total, depending on Global_Data.MoneyUnit. Several groups repeat one body with
 * different string table entries: the tagged notices go to NoticeUtil.ShowNotice, the leveled logs
 * go to Unity's Debug log, and the empty tagged log methods discard their input. The five cached
 * wait methods share one static dictionary, so a given delay yields the same WaitForSeconds
 * instance whichever of them is called. That cache is the only state the class keeps.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Holdem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HoldemUtility {
    /// <summary>
    /// Keyed by the exact float value through FloatComparer. Entries are only ever added and never
    /// removed, so each distinct delay requested stays cached while the class is loaded.
    /// </summary>
    private static readonly Dictionary<float, WaitForSeconds> waitCache = new Dictionary<float, WaitForSeconds>(new FloatComparer());

    /// <summary>
    /// Builds one string from a table prefix, the tag, a table separator and the message, and
    /// passes it to NoticeUtil.ShowNotice with its flag set to true. LogTaggedMessage,
    /// LogTaggedEvent, LogTaggedDetail and LogTaggedNotice follow the same pattern with their own
    /// string table entries.
    /// </summary>
    public static void WriteTaggedLog(string tag, string message) {
        NoticeUtil.ShowNotice(StringTable.GetString137() + tag + StringTable.GetString138() + message, true);
    }

    /// <summary>
    /// The body is empty, so calls discard their arguments and return at once.
    /// </summary>
    public static void NoOpTaggedLogA(string tag, string message, bool force = false) {
    }

    /// <summary>
    /// Delegates to Global_Data.Function.FormatLong, so the result depends only on amount.
    /// </summary>
    public static string FormatChipAmount(long amount, bool shortForm = false) {
        return Global_Data.Function.FormatLong(amount);
    }

    public static void NoOpTaggedLogB(string tag, string message, bool force = false) {
    }

    /// <summary>
    /// Looks the delay up in waitCache and creates and stores a new WaitForSeconds only on a miss.
    /// Repeated coroutine yields with the same delay therefore reuse one object instead of
    /// allocating each time.
    /// </summary>
    public static WaitForSeconds CachedWaitForSeconds(float seconds) {
        WaitForSeconds wait;
        if (!waitCache.TryGetValue(seconds, out wait)) {
            waitCache.Add(seconds, wait = new WaitForSeconds(seconds));
        }
        return wait;
    }

    /// <summary>
    /// Puts the owner's enum name between two table strings as a prefix, then routes by type. LOG
    /// and WARNING write the prefixed message, ERROR also inserts the code from
    /// Global_Data.Function.GetErrorCode(error), and any other type writes nothing.
    /// </summary>
    public static void WriteLeveledLog(LOG_ONER owner = LOG_ONER.DEFAULT, string tag = "", string message = "", LOG_TYPE type = LOG_TYPE.LOG, B_ERROR_C error = B_ERROR_C.NONE) {
        string prefix = StringTable.GetString140() + owner.ToString() + StringTable.GetString141();
        switch (type) {
            case LOG_TYPE.LOG:
                Debug.Log(prefix + message);
                return;
            case LOG_TYPE.WARNING:
                Debug.LogWarning(prefix + message);
                return;
            case LOG_TYPE.ERROR:
                Debug.LogError(prefix + StringTable.GetString142() + Global_Data.Function.GetErrorCode(error).ToString() + StringTable.GetString143() + message);
                return;
            default:
                return;
        }
    }

    public static void NoOpTaggedLogC(string tag, string message, bool force = false) {
    }

    /// <summary>
    /// Forwards to AspectRatioController.Apply, the same call ReapplyAspectRatio makes.
    /// </summary>
    public static void RefreshAspectRatio() => AspectRatioController.Apply();

    /// <summary>
    /// Picks pooled chips by reading the amount in thousands digit by digit: each decimal place
    /// selects one ChipType, and that place's digit gives how many chips of it to take. A zero
    /// amount returns null, and anything below 1000, negatives included, returns one Chip100 chip.
    /// With isSingleOnly, each nonzero digit yields a single chip.
    /// </summary>
    public static List<Graphic_HoldemChip> BuildChipListThousands(long chipCount, long totalCount,
                                                                  Pool_Holdem chipPool, bool isSingleOnly = false) {
        var result = new List<Graphic_HoldemChip>();
        // Returns null rather than the empty list, so callers must check for null when the amount
        // can be zero.
        if (chipCount == 0) return null;

        if (chipCount < 1000) {
            var chip = chipPool.GetChip().GetComponent<Graphic_HoldemChip>();
            chip.SetSprite(Sprite_Holdem.GetChipSprite(ChipType.Chip100));
            result.Add(chip);
            return result;
        }

        // Integer division drops the remainder below 1000. For example, 23,456 becomes "23", so
        // digitChips[0] is 3 and digitChips[1] is 2.
        string chipCountStr = (chipCount / 1000).ToString();
        long[] digitChips = new long[11];
        // Walks the string from its last character backwards, so index i - 1 holds the digit for
        // the 10^(i-1) thousands place. Only the ten lowest digits are read, and slot 10 is never
        // set and stays zero.
        for (int i = 1; i <= 10; ++i) {
            if (chipCountStr.Length - i >= 0) {
                digitChips[i - 1] = System.Int32.Parse(chipCountStr.Substring(chipCountStr.Length - i, 1));
            }
        }

        // The array index doubles as the ChipType value. Tracing 23,456 gives three chips of
        // ChipType 0, then two of ChipType 1, lowest place first; with isSingleOnly it gives one
        // of each.
        for (int chipTypeIndex = 0; chipTypeIndex < digitChips.Length; ++chipTypeIndex) {
            if (digitChips[chipTypeIndex] != 0) {
                int loop = 0;
                int max = isSingleOnly ? 1 : (int)digitChips[chipTypeIndex];
                while (loop < max) {
                    var chip = chipPool.GetChip().GetComponent<Graphic_HoldemChip>();
                    chip.SetSprite(Sprite_Holdem.GetChipSprite((ChipType)chipTypeIndex));
                    result.Add(chip);
                    loop++;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Values from 1 upward are split into blocks of 13: the block picks the suit and the position
    /// within the block picks the rank.
    /// </summary>
    public static string GetCardName(int card) {
        // Zero and negative values return the same fallback string as an unmatched suit.
        if (card <= 0) {
            return StringTable.GetString144();
        }
        // For example, card 14 gives number index 0 and kind value 2, and card 5 gives number
        // index 4 and kind value 1.
        var number = (CARD_NUMBER)((card - 1) % 13);
        var kind = (CARD_KIND)((card - 1) / 13 + 1);
        string name = StringTable.GetString127();
        switch (kind) {
            case CARD_KIND.CLOVER:
                name += StringTable.GetString145();
                break;
            case CARD_KIND.DIAMOND:
                name += StringTable.GetString146();
                break;
            case CARD_KIND.HEART:
                name += StringTable.GetString147();
                break;
            case CARD_KIND.SPACE:
                name += StringTable.GetString148();
                break;
            // Any kind value outside the four listed cases returns the fallback string.
            default:
                return StringTable.GetString144();
        }
        // Index 0 (the first card of each block) and the J, Q and K values each get their own
        // string. Every other rank prints its index plus one, so card 5 ends in "5".
        if (number == default(CARD_NUMBER)) {
            return name + StringTable.GetString149();
        }
        if (number == CARD_NUMBER.J) {
            return name + StringTable.GetString150();
        }
        if (number == CARD_NUMBER.Q) {
            return name + StringTable.GetString151();
        }
        if (number == CARD_NUMBER.K) {
            return name + StringTable.GetString152();
        }
        return name + ((int)number + 1).ToString();
    }

    /// <summary>
    /// GetComponentsInChildren with includeInactive set to true returns the root's own Transform
    /// and those of inactive descendants as well, so the whole hierarchy is relayered.
    /// </summary>
    public static void SetLayerRecursively(GameObject root, int layer) {
        foreach (var child in root.GetComponentsInChildren<Transform>(true)) {
            child.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Does the same lookup against the shared waitCache as the Pause, Timer and Release variants,
    /// so a delay cached through any one of them is returned by all.
    /// </summary>
    public static WaitForSeconds CachedWaitForSecondsDelay(float seconds) {
        WaitForSeconds wait;
        if (!waitCache.TryGetValue(seconds, out wait)) {
            waitCache.Add(seconds, wait = new WaitForSeconds(seconds));
        }
        return wait;
    }

    /// <summary>
    /// In chip mode (MoneyUnit 0), the amount goes through FormatChipAmount, or through a table
    /// format string when formatted is true. Any other MoneyUnit shows amount as a share of total
    /// via FormatPercentage and ignores formatted. The B to E variants differ only in that format
    /// string.
    /// </summary>
    public static string FormatAmountByMode(long amount, long total, bool formatted = false) {
        if (Global_Data.MoneyUnit == 0) {
            if (!formatted) return FormatChipAmount(amount, false);
            return string.Format(StringTable.GetString153(), amount);
        }
        return FormatPercentage(amount, total);
    }

    /// <summary>
    /// Rounds the ratio up to the next hundredth. For example, 1 of 3 gives 33.33…, ceiling 34,
    /// value 0.34, which is then formatted and suffixed. When total is 0, the float division gives
    /// infinity (or NaN when amount is also 0), and that value is formatted unchanged.
    /// </summary>
    public static string FormatPercentage(long amount, long total) {
        return string.Format(StringTable.GetString154(), System.Math.Ceiling((double)((float)amount / (float)total * 100f)) / 100d) + StringTable.GetString155();
    }

    public static string FormatAmountByModeB(long amount, long total, bool formatted = false) {
        if (Global_Data.MoneyUnit == 0) {
            if (!formatted) return FormatChipAmount(amount, false);
            return string.Format(StringTable.GetString156(), amount);
        }
        return FormatPercentage(amount, total);
    }

    public static string FormatAmountByModeC(long amount, long total, bool formatted = false) {
        if (Global_Data.MoneyUnit == 0) {
            if (!formatted) return FormatChipAmount(amount, false);
            return string.Format(StringTable.GetString157(), amount);
        }
        return FormatPercentage(amount, total);
    }

    public static WaitForSeconds CachedWaitForSecondsPause(float seconds) {
        WaitForSeconds wait;
        if (!waitCache.TryGetValue(seconds, out wait)) {
            waitCache.Add(seconds, wait = new WaitForSeconds(seconds));
        }
        return wait;
    }

    public static WaitForSeconds CachedWaitForSecondsTimer(float seconds) {
        WaitForSeconds wait;
        if (!waitCache.TryGetValue(seconds, out wait)) {
            waitCache.Add(seconds, wait = new WaitForSeconds(seconds));
        }
        return wait;
    }

    public static string FormatAmountByModeD(long amount, long total, bool formatted = false) {
        if (Global_Data.MoneyUnit == 0) {
            if (!formatted) return FormatChipAmount(amount, false);
            return string.Format(StringTable.GetString158(), amount);
        }
        return FormatPercentage(amount, total);
    }

    public static void NoOpTaggedLogD(string tag, string message, bool checkUpdate = false) {
    }

    /// <summary>
    /// Folds the raw level onto ten labels. 0 becomes 1, and 6 and 7 become 5. 8, 9 and 10 drop by
    /// two, 11 and 12 both become 9, and 13 becomes 10. Levels 1 to 5 pass through unchanged.
    /// </summary>
    public static string GetBlindLevelLabel(int level) {
        if (level == 6 || level == 7) {
            level = 5;
        } else if (level == 8) {
            level = 6;
        } else if (level == 9) {
            level = 7;
        } else if (level == 10) {
            level = 8;
        } else if (level == 11) {
            level = 9;
        } else if (level == 12) {
            level = 9;
        } else if (level == 13) {
            level = 10;
        } else if (level == 0) {
            level = 1;
        }
        // Makes the folded level a zero-based case. For example, level 8 folds to 6, becomes 5 and
        // returns GetString166, and level 13 returns GetString170. Negative levels and those above
        // 13 land outside 0 to 9 and return the default string.
        level--;
        switch (level) {
            case 0:
                return StringTable.GetString161();
            case 1:
                return StringTable.GetString162();
            case 2:
                return StringTable.GetString163();
            case 3:
                return StringTable.GetString164();
            case 4:
                return StringTable.GetString165();
            case 5:
                return StringTable.GetString166();
            case 6:
                return StringTable.GetString167();
            case 7:
                return StringTable.GetString168();
            case 8:
                return StringTable.GetString169();
            case 9:
                return StringTable.GetString170();
            default:
                return StringTable.GetString127();
        }
    }

    public static void LogTaggedMessage(string tag, string message) {
        NoticeUtil.ShowNotice(StringTable.GetString171() + tag + StringTable.GetString172() + message, true);
    }

    public static void ReapplyAspectRatio() => AspectRatioController.Apply();

    public static void LogTaggedEvent(string tag, string message) {
        NoticeUtil.ShowNotice(StringTable.GetString173() + tag + StringTable.GetString174() + message, true);
    }

    public static void LogTaggedDetail(string tag, string message) {
        NoticeUtil.ShowNotice(StringTable.GetString175() + tag + StringTable.GetString176() + message, true);
    }

    public static string FormatAmountByModeE(long amount, long total, bool formatted = false) {
        if (Global_Data.MoneyUnit == 0) {
            if (!formatted) return FormatChipAmount(amount, false);
            return string.Format(StringTable.GetString177(), amount);
        }
        return FormatPercentage(amount, total);
    }

    /// <summary>
    /// Routes exactly like WriteLeveledLog. Only the table strings around the owner name and error
    /// code differ, as in WriteLeveledLogB and WriteLeveledLogC.
    /// </summary>
    public static void WriteLeveledLogAlt(LOG_ONER owner = LOG_ONER.DEFAULT, string tag = "", string message = "", LOG_TYPE type = LOG_TYPE.LOG, B_ERROR_C error = B_ERROR_C.NONE) {
        string prefix = StringTable.GetString180() + owner.ToString() + StringTable.GetString181();
        switch (type) {
            case LOG_TYPE.LOG:
                Debug.Log(prefix + message);
                return;
            case LOG_TYPE.WARNING:
                Debug.LogWarning(prefix + message);
                return;
            case LOG_TYPE.ERROR:
                Debug.LogError(prefix + StringTable.GetString182() + Global_Data.Function.GetErrorCode(error).ToString() + StringTable.GetString183() + message);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// With no mode argument, SceneManager.LoadScene loads in single mode, so the currently loaded
    /// scenes are replaced once the named scene finishes loading on the next frame.
    /// </summary>
    public static void LoadSceneByName(string sceneName) {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Raises the table's one-button popup for a failed seat, room or add-on request: the error
    /// text followed by the server's result code.
    /// </summary>
    public static void DispatchOneButtonEvent(Master_Holdem master, int result) {
        // The result code is appended as decimal text directly after the error text, with no
        // separator added here.
        master.Events.Dispatch(TALRAREL.Event.eHoldemEventType.OneButtonT1, new DialogOptions(StringTable.GetTableErrorCodeText() + result, null, null, null));
    }

    public static void WriteLeveledLogB(LOG_ONER owner = LOG_ONER.DEFAULT, string tag = "", string message = "", LOG_TYPE type = LOG_TYPE.LOG, B_ERROR_C error = B_ERROR_C.NONE) {
        string prefix = StringTable.GetString185() + owner.ToString() + StringTable.GetString186();
        switch (type) {
            case LOG_TYPE.LOG:
                Debug.Log(prefix + message);
                return;
            case LOG_TYPE.WARNING:
                Debug.LogWarning(prefix + message);
                return;
            case LOG_TYPE.ERROR:
                Debug.LogError(prefix + StringTable.GetString187() + Global_Data.Function.GetErrorCode(error).ToString() + StringTable.GetString188() + message);
                return;
            default:
                return;
        }
    }

    public static void LogTaggedNotice(string tag, string message) {
        NoticeUtil.ShowNotice(StringTable.GetString191() + tag + StringTable.GetString192() + message, true);
    }

    public static WaitForSeconds CachedWaitForSecondsRelease(float seconds) {
        WaitForSeconds wait;
        if (!waitCache.TryGetValue(seconds, out wait)) {
            waitCache.Add(seconds, wait = new WaitForSeconds(seconds));
        }
        return wait;
    }

    public static void WriteLeveledLogC(LOG_ONER owner = LOG_ONER.DEFAULT, string tag = "", string message = "", LOG_TYPE type = LOG_TYPE.LOG, B_ERROR_C error = B_ERROR_C.NONE) {
        string prefix = StringTable.GetString194() + owner.ToString() + StringTable.GetString195();
        switch (type) {
            case LOG_TYPE.LOG:
                Debug.Log(prefix + message);
                return;
            case LOG_TYPE.WARNING:
                Debug.LogWarning(prefix + message);
                return;
            case LOG_TYPE.ERROR:
                Debug.LogError(prefix + StringTable.GetString196() + Global_Data.Function.GetErrorCode(error).ToString() + StringTable.GetString197() + message);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Compares and hashes through float.Equals and float.GetHashCode, so keys must match exactly:
    /// 0.1f and a computed 0.1000001f get separate instances. float.Equals treats NaN as equal to
    /// itself, so a NaN delay is cached like any other key.
    /// </summary>
    private class FloatComparer : IEqualityComparer<float> {
        bool IEqualityComparer<float>.Equals(float x, float y) {
            return x.Equals(y);
        }

        int IEqualityComparer<float>.GetHashCode(float value) {
            return value.GetHashCode();
        }
    }
}
