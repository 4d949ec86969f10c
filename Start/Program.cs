// The start: does the engine host's part and no more. It registers the
// scenes by the names the code loads, each with its root components (the stand-in builds the rest of a scene
// from their serialized fields), sizes the arrays the scenes index, loads LOAD and runs the frame loop with
// the console player.
using System;
using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Intro;
using TALRAREL.Lobby;
using TALRAREL.Sound;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Program
{
    private static int Count<T>() { return Enum.GetValues(typeof(T)).Length; }

    public static void RegisterScenes()
    {
        // The build's version; the version check reads it with decimal.Parse, so it has one decimal point.
        EngineHost.Version = "1.0";
        // The sound libraries hold one clip per member of their enum.
        EngineHost.RegisterScene(SceneLoader.GetSceneKey(SCENE.LOAD), new[] { typeof(Master_Boot) },
            new Dictionary<string, int>
            {
                { "Global_Sound.bgmPlayer", 2 }, { "Global_Sound.sfxPlayer", 4 },
                { "Global_Sound.hpePlayer", 2 }, { "Global_Sound.voicePlayer", 2 },
                { "Global_SoundLibrary_UI.clips", Count<UI_Sound>() }, { "Global_SoundLibrary_UI.bgClips", 1 },
            });
        EngineHost.RegisterScene(SceneLoader.GetSceneKey(SCENE.INTRO), new[]
        {
            typeof(TitleScreen), typeof(Master_Login), typeof(Panel_Login), typeof(Panel_Register), typeof(Panel_Atterm),
            typeof(Panel_LoginNickEdit), typeof(RegisterPanel), typeof(SceneLoader2), typeof(SoundLibrary_Intro),
            typeof(VideoBackground),
        }, new Dictionary<string, int>
        {
            { "Master_Login.inputList", 2 }, { "SoundLibrary_Intro.clips", Count<INTRO_Sound>() },
            { "Graphic_RegisterContent.s_checks", 2 }, { "Graphic_RegisterContent.g_pages", 2 },
            { "Graphic_RegisterContent.toggles", 4 }, { "Graphic_AttermContent.toggles", 4 },
        });
        EngineHost.RegisterScene(SceneLoader.GetSceneKey(SCENE.LOBBY_HOLDEM), new[]
        {
            typeof(LobbyController), typeof(LobbyMenu), typeof(Graphic_LobbyUserInfo), typeof(Panel_GameList),
            typeof(Panel_RoomList), typeof(Global_HoldemRoom), typeof(SoundLibrary_Lobby),
            // The panels the lobby's menus, lists and events open.
            typeof(Panel_TournamentRoomInfo), typeof(Panel_TournamentRegisterPopup),
            typeof(Panel_TournamentRegisterSuccessFail), typeof(Graphic_ReentryLobbyPopup), typeof(Panel_MultiTableRecovery),
            typeof(Panel_FriendRoom), typeof(Graphic_FriendInvitePopup), typeof(Panel_ShopRenewal), typeof(GemShopList),
            typeof(CardShopList), typeof(EmoticonPreviewList), typeof(IapManager), typeof(Panel_BankBook), typeof(Panel_MyPoint), typeof(Panel_Mission), typeof(Panel_Attendance),
            typeof(Panel_Coupon), typeof(Panel_Inbox), typeof(NoticeBannerList), typeof(RotatingNoticeTicker),
            typeof(Graphic_Banner), typeof(Panel_LobbyNoticeBanner), typeof(RankingList), typeof(Panel_Profile_BRALAVIK),
            typeof(Panel_AvatarEdit), typeof(Panel_NickEdit), typeof(Panel_NickEditSuccess), typeof(Panel_MaxControll_BRALAVIK),
            typeof(Graphic_HistoryList), typeof(EventButtonHandler), typeof(VideoBackground),
        }, new Dictionary<string, int>
        {
            { "SoundLibrary_Lobby.clips", Count<LOBBY_Sound>() },
            // Room list slots: gamekind - 1, paid/free (0 and 4 Hold'em, 1 and 5 tournaments, 2 and 7 sit-and-go).
            { "Panel_RoomList.roomInfo", 8 }, { "Panel_RoomList.parent", 8 }, { "Panel_RoomList.gameList", 8 },
            { "Panel_RoomList.scrollRect", 8 }, { "Panel_RoomList.roomList", 5 }, { "Panel_RoomList.panel_RoomGroupLayer", 7 },
            { "Panel_RoomList.t_BadBeatJackpot", 2 }, { "Panel_GameList.b_CoinList", 2 }, { "Panel_GameList.b_GoldList", 7 },
            { "Graphic_TourRoomList.colorStatus", Count<StatusType>() }, { "Graphic_TourRoomList.sprite_status", Count<StatusType>() },
            { "Graphic_TourRoomList.t_statusTitles", Count<StatusType>() }, { "Graphic_TourRoomList.sprite_statusTitle", Count<StatusType>() },
            { "Graphic_TourRoomList.i_icoList", 3 }, { "Panel_TournamentRoomInfo.tabs", 5 }, { "Panel_TournamentRoomInfo.OnOff", 2 },
            { "Panel_BankBook.ToggleItems", 2 }, { "MissionItem.missionIcon", 9 }, { "MissionItem.s_recvSprites", 4 },
            { "InboxItem.sprites", 4 }, { "TournamentRoomView.colorStatus", Count<StatusType>() }, { "TournamentRoomView.icons", 3 },
        });
        LobbyPrefabs();
        RegisterTable();
        if (bootHooked) return;
        bootHooked = true;
        // The boot scene's layout: the dialog's toast text sits under its toast, so closing the toast hides it.
        EngineHost.SceneHooks += scene =>
        {
            if (scene != SceneLoader.GetSceneKey(SCENE.LOAD)) return;
            MessageDialog dialog = (MessageDialog)Field(EngineHost.Find<Master_Boot>(), "dialog");
            ((Component)Field(dialog, "toastText")).transform.SetParent(((GameObject)Field(dialog, "toastRoot")).transform);
        };
    }

    private static bool bootHooked;

    private static void Main(string[] args)
    {
        RegisterScenes();
        if (StartDebug(args)) { ConsolePlayer.Run(Console.In); return; }
        SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.LOAD));
        ConsolePlayer.Run(Console.In);
    }
}
