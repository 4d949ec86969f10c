// The start's part of the sit-and-go and tournament table scene file: the win popup's row prefab, the avatar of a
// player the winner knocked out with the nick on its first child (Graphic_SitAndGoWin.Win reads both). The scene
// stand-in gives a prefab a blank object, which takes the components asked of it but has no children; the start
// gives it the child, once per table scene, as the scene file's prefab holds it.
using TALRAREL.SitAndGo;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    private static bool tablePrefabsHooked;

    private static void TablePrefabs()
    {
        if (tablePrefabsHooked) return;
        tablePrefabsHooked = true;
        EngineHost.SceneHooks += scene =>
        {
            Panel_SitAndGoUp up = EngineHost.Find<Panel_SitAndGoUp>();
            if (up == null) return;
            Graphic_SitAndGoWin win = (Graphic_SitAndGoWin)Field(up, "graphic_win");
            if (win == null || win.winUserPrefab == null || win.winUserPrefab.transform.childCount > 0) return;
            new GameObject("nick").AddComponent<Text>().transform.SetParent(win.winUserPrefab.transform);
        };
    }
}
