using App.Resources;

/// <summary>
/// Labels of the buy-in and add-chip popups. Each is a hidden string with an accessor of its own in the
/// string table.
/// </summary>
public static class LOCALIZATION
{
    public static string ACCOUNTBALANCE { get { return StringTable.Localization_ACCOUNTBALANCE(); } }
    public static string ALLIN { get { return StringTable.Localization_ALLIN(); } }
    public static string BLIND_INNER { get { return StringTable.Localization_BLIND_INNER(); } }
    public static string NEWBUYINBALANCE { get { return StringTable.Localization_NEWBUYINBALANCE(); } }
    public static string NEWBUYINCLOSETEXT { get { return StringTable.Localization_NEWBUYINCLOSETEXT(); } }
    public static string STACK { get { return StringTable.Localization_STACK(); } }
    public static string TOPUPSTACK { get { return StringTable.Localization_TOPUPSTACK(); } }
}
