using UnityEngine;

/// <summary>
/// Keeps the game window at the 16:9 shape the tables are laid out for.
/// </summary>
public static class AspectRatioController
{
    private const float targetAspect = 16f / 9f;

    /// <summary>
    /// Sets the window back to 16:9 at its current height, keeping the full-screen state.
    /// </summary>
    public static void Apply()
    {
        Screen.SetResolution(TargetWidth(), Screen.height, Screen.fullScreen);
    }

    /// <summary>
    /// Same size as Apply, but windowed: used when a turn needs the player, so a table hidden
    /// behind a full-screen window comes back into view.
    /// </summary>
    public static void ApplyWindowed()
    {
        Screen.SetResolution(TargetWidth(), Screen.height, false);
    }

    private static int TargetWidth()
    {
        return Mathf.RoundToInt(Screen.height * targetAspect);
    }
}
