using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour
{
    public Text t_version;

    public GameObject start;
    private void Awake()
    {
        // Builds the version label from the application version plus a fixed suffix.
        t_version.text = StringTable.lpu() + Application.version + StringTable.lpv() + Defaults.Placeholder + StringTable.lly();
    }
    public void OnClickGameStart() { GlobalEventSystem.Instance.Dispatch(eEventType.OnClickGameStart); }
    public void OnGameStartRequested() { GlobalEventSystem.Instance.Dispatch(eEventType.OnClickGameStart); }
    public void OnClickSupport() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB).BuildPath(StringTable.lqc())); }
    /// <summary>
    /// Each page combines the WEB flag with a different server flag, so the lookup key differs per
    /// page.
    /// </summary>
    public void OpenCommunityPage() { Application.OpenURL(Global_Data.FindServerByType((ServerType.WEB | ServerType.PREVIEW_KR_TEST)).BuildPath(StringTable.lqe())); }
    public void OpenForumPage() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB | ServerType.PREVIEW_KR_REAL).BuildPath(StringTable.lqd())); }
    public void OpenNoticePage() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB | ServerType.TEST_KR).BuildPath(StringTable.lql())); }
}
