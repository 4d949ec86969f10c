/*
 * Holds a default notice string, fetched from StringTable when the static class is initialized.
 */
using App.Resources;

public static class NoticeUtil
{
    public static string DefaultNotice = StringTable.GetString126();

    public static void ShowNotice(string message, bool isImportant = false)
    {
    }

    public static void ShowAlert(string title, string message)
    {
    }

    public static void ShowConfirm(string title, string message)
    {
    }
}
