/*
 * Gives named, read-only access to hidden texts: every getter calls its own StringTable accessor
 * on each read and stores nothing. No value is cached here, so whatever an accessor returns is
 * what the caller sees on that read.
 */
using App.Resources;

/// <summary>
/// Texts of the tournament rebuy, rank and table lists, the rich-text marks they wrap names in and the
/// animator triggers of the tournament panel. Each is a hidden string with an accessor of its own in the
/// string table.
/// </summary>
public static class AdjustString
{
    public static string BLUE_STRING { get { return StringTable.Adjust_BLUE_STRING(); } }
    public static string GRAY_STRING { get { return StringTable.Adjust_GRAY_STRING(); } }
    public static string JOINTSTRING_REBUY_AND_TOTALCOUNT { get { return StringTable.Adjust_JOINTSTRING_REBUY_AND_TOTALCOUNT(); } }
    public static string MARK_CLOSE { get { return StringTable.Adjust_MARK_CLOSE(); } }
    public static string MARK_NONE { get { return StringTable.Adjust_MARK_NONE(); } }
    public static string MARK_YELLOW { get { return StringTable.Adjust_MARK_YELLOW(); } }
    /// <summary>
    /// The four MASTER_REQUEST properties share a prefix but not a source: each reads its own
    /// accessor, so changing or removing one accessor breaks only its own property.
    /// </summary>
    public static string MASTER_REQUEST { get { return StringTable.Adjust_MASTER_REQUEST(); } }
    public static string MASTER_REQUEST_COUNT { get { return StringTable.Adjust_MASTER_REQUEST_COUNT(); } }
    public static string MASTER_REQUEST_COUNT_LIMIT { get { return StringTable.Adjust_MASTER_REQUEST_COUNT_LIMIT(); } }
    public static string MASTER_REQUEST_SETTING_COUNT { get { return StringTable.Adjust_MASTER_REQUEST_SETTING_COUNT(); } }
    public static string TABLE_INFO_LAST_TABLE_REMAIN { get { return StringTable.Adjust_TABLE_INFO_LAST_TABLE_REMAIN(); } }
    public static string TABLE_INFO_REMAIN { get { return StringTable.Adjust_TABLE_INFO_REMAIN(); } }
    /// <summary>
    /// Each property's name equals its accessor's name after the Adjust_ prefix, a rule to keep
    /// when adding a text here so the two stay easy to match.
    /// </summary>
    public static string TOURNAMENT_ADDON_FEE { get { return StringTable.Adjust_TOURNAMENT_ADDON_FEE(); } }
    public static string TOURNAMENT_COUNT { get { return StringTable.Adjust_TOURNAMENT_COUNT(); } }
    public static string TOURNAMENT_FINALROOMIN { get { return StringTable.Adjust_TOURNAMENT_FINALROOMIN(); } }
    public static string TOURNAMENT_GOLD { get { return StringTable.Adjust_TOURNAMENT_GOLD(); } }
    public static string TOURNAMENT_MONEY { get { return StringTable.Adjust_TOURNAMENT_MONEY(); } }
    public static string TOURNAMENT_REBUY_COUNT { get { return StringTable.Adjust_TOURNAMENT_REBUY_COUNT(); } }
    public static string TOURNAMENT_REMAINTIME { get { return StringTable.Adjust_TOURNAMENT_REMAINTIME(); } }
    public static string TOURNAMENT_ROOM_MOVE { get { return StringTable.Adjust_TOURNAMENT_ROOM_MOVE(); } }
}
