/*
 * Holds a placeholder string that is loaded from StringTable when the class initializes.
 */
using App.Resources;

public static class Defaults
{
    public static string Placeholder = StringTable.GetString136();
}
