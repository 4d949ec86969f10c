// The start's part of the lobby scene file, applied once to each lobby scene it loads (as its prefabs and
// layout would hold them): the room list's row prefabs of the tournament and sit-and-go slots carry their row
// class (the rows are asked for as their base, GameRoomItem, then cast; a blank object takes the first component
// asked of it); every button has its label as first child, as the engine's buttons do; the avatar editor's
// content holds one avatar button per AvatarType.
using System;
using System.Reflection;
using TALRAREL.Data;
using TALRAREL.Lobby;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    private static bool lobbyHooked;

    private static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    private static void LobbyPrefabs()
    {
        if (lobbyHooked) return;
        lobbyHooked = true;
        EngineHost.SceneHooks += scene =>
        {
            if (EngineHost.Find<LobbyController>() == null) return;
            Panel_RoomList list = EngineHost.Find<Panel_RoomList>();
            GameObject[] rows = (GameObject[])Field(list, "roomInfo");
            Type[] kinds = { null, typeof(Graphic_TourRoomList), typeof(SitAndGoRoomItem), null, null, typeof(Graphic_TourRoomList), null, typeof(SitAndGoRoomItem) };
            for (int i = 0; i < rows.Length && i < kinds.Length; i++)
                if (kinds[i] != null) rows[i].GetComponent(kinds[i]);
            foreach (GameObject go in System.Linq.Enumerable.ToList(EngineHost.AllObjects))
                if (go.GetComponents<Button>().Length > 0 && go.transform.childCount == 0)
                    new GameObject("Text").AddComponent<Text>().transform.SetParent(go.transform);
            Panel_AvatarEdit avatars = EngineHost.Find<Panel_AvatarEdit>();
            RectTransform content = avatars == null ? null : (RectTransform)Field(avatars, "content");
            for (int i = 0; content != null && i < Count<AvatarType>(); i++)
            {
                AvatarItem item = new GameObject("avatar" + i).AddComponent<AvatarItem>();
                item.transform.SetParent(content);
                item.b_select = new GameObject("b_select").AddComponent<Button>();
                item.g_selectcheck = new GameObject("g_selectcheck");
                item.g_useDay = new GameObject("g_useDay");
                item.t_useDay = new GameObject("t_useDay").AddComponent<Text>();
            }
        };
    }
}
