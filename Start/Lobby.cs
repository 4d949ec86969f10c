// The start's part of the lobby scene file: the room list's row prefabs. The scene stand-in gives each prefab a
// blank object, and a blank object takes the first component asked of it; the rows of the tournament and
// sit-and-go slots are asked for as their base (GameRoomItem) and then cast, so the start asks for the derived
// row first, once per lobby scene, as the scene file's prefabs would hold it.
using System;
using System.Reflection;
using TALRAREL.Lobby;
using UnityEngine;

public static partial class Program
{
    private static bool lobbyPrefabsHooked;
    private static Panel_RoomList lastRoomList;

    private static void LobbyPrefabs()
    {
        if (lobbyPrefabsHooked) return;
        lobbyPrefabsHooked = true;
        EngineHost.FrameHooks += dt =>
        {
            Panel_RoomList list = EngineHost.Find<Panel_RoomList>();
            if (list == null || ReferenceEquals(list, lastRoomList)) return;
            lastRoomList = list;
            GameObject[] rows = (GameObject[])typeof(Panel_RoomList).GetField("roomInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            Type[] kinds = { null, typeof(Graphic_TourRoomList), typeof(SitAndGoRoomItem), null, null, typeof(Graphic_TourRoomList), null, typeof(SitAndGoRoomItem) };
            for (int i = 0; i < rows.Length && i < kinds.Length; i++)
                if (kinds[i] != null && rows[i] != null) rows[i].GetComponent(kinds[i]);
        };
    }
}
