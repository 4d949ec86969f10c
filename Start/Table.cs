// The table scene and the table process. TABLE holds the table boot, the table
// (Master_Holdem), its pools, sprites and panels, and the TCP class of the game type the table argument names. The
// lobby starts a table as a new process at Application.dataPath + <hidden key> + Application.productName: the start,
// as the engine host, puts a launcher there that runs this program again with the arguments it gets, reading its
// console commands from its own named pipe (table.in, table2.in... for tables running at once) and writing its
// output beside it (table.out, table2.out...), both beside the launcher.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Holdem;
using TALRAREL.Lobby;
using TALRAREL.SitAndGo;
using TALRAREL.Sound;
using TALRAREL.Tournament;
using TALRAREL.Tcp;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    private static void RegisterTable()
    {
        GameType type = Master_TableBoot.Argument == null ? GameType.Holdem : Master_TableBoot.Read(Master_TableBoot.Argument)._type;
        RegisterTable(type);
        // Only the program itself is the player; a test host that registers the scenes puts its own stand-in there.
        if (System.Reflection.Assembly.GetEntryAssembly() == typeof(Program).Assembly)
            WriteLauncher();
    }

    /// <summary>TABLE with the TCP class of that game type: cash tables TCP_Holdem, sit-and-go and tournaments their own.</summary>
    public static void RegisterTable(GameType type)
    {
        Type tcp = type == GameType.SitAndGo ? typeof(TCP_SitAndGo) : type == GameType.Tornament ? typeof(TCP_Tournament) : typeof(TCP_Holdem);
        // The seats, cards and sprites the table indexes.
        Dictionary<string, int> sizes = new Dictionary<string, int>
        {
            { "Master_Holdem.userChipPos", Packets.MAX_SEAT }, { "Master_Holdem.userCardPos", Packets.MAX_SEAT },
            { "Master_Holdem.sideChipPos", Packets.MAX_SEAT }, { "Panel_HoldemUser.graphic_HoldemUsers", Packets.MAX_SEAT },
            { "Graphic_HoldemUser.cardViews", Packets.MAX_HAND_CARD }, { "Panel_HoldemUp.graphic_tableCards", Packets.MAX_BOARD_CARD },
            { "Sprite_Holdem.chipSprites", Count<ChipType>() }, { "Sprite_Holdem.handJokboSprites", Count<eHandLV>() },
            { "Sprite_Holdem.playerActionSprites", Count<BetType>() }, { "Sprite_Holdem.tabSprites", 2 },
            { "Sprite_Holdem.tableSprites", Count<TableColor>() }, { "Sprite_Holdem.tableSprites_horizontal", Count<TableColor>() },
            { "Sprite_Holdem.historyActionSprites", Count<BetType>() }, { "Sprite_Holdem.historyPosSprites", Packets.MAX_SEAT },
            { "Sprite_Holdem.normalWinSprites", 1 }, { "Sprite_Holdem.splitWinSprites", 1 },
            { "Sprite_Holdem.emoticonSprites", 40 }, { "Sprite_Holdem.textconSprites", 40 },
            { "Local_Sound.clips", Count<LOBBY_Sound>() }, { "Local_Sound.sfxPlayer", 4 }, { "Local_Sound.voicePlayer", 2 },
            { "SoundLibrary_Lobby.clips", Count<LOBBY_Sound>() },
            // The pre-select toggles, by sibling index: check-fold, call, raise, fold, all-in.
            { "Graphic_ActionPanel.notMyTurnNoBetGroup", 5 }, { "Graphic_ActionPanel.notMyTurnYesBetGroup", 5 },
            { "Graphic_ActionPanel.graphic_ShowCard", 1 }, { "Graphic_ShowCard.i_cards", Packets.MAX_HAND_CARD },
            { "Graphic_Insurance.i_my_cards", Packets.MAX_HAND_CARD }, { "Graphic_Insurance.i_underdog_cards", Packets.MAX_HAND_CARD },
            { "Graphic_Insurance.i_communityCards", Packets.MAX_BOARD_CARD }, { "Graphic_Insurance.tg_selectCards", InsuranceNotice.MAX_OUTS },
            { "Graphic_Insurance.t_insurance", 1 }, { "Graphic_GameChart.buttons", 3 }, { "Graphic_GameChart.onOff", 2 },
        };
        foreach (string suit in new[] { "clover", "diamond", "heart", "space" })
            foreach (string set in new[] { "Sprites", "FourSprites", "FourWhiteSprites" })
                sizes["Sprite_Holdem." + suit + set] = Count<CARD_NUMBER>();
        // A sit-and-go table's upper panel adds its room info, win and knock-out popups; a tournament's adds the
        // tournament info popup (in place of the room info), the add-on and rebuy popups.
        Type[] up = type == GameType.SitAndGo ? new[] { typeof(Panel_SitAndGoUp), typeof(Graphic_SitAndGoRoomInfo), typeof(Graphic_SitAndGoWin), typeof(Graphic_SitAndGoFail) }
            : type == GameType.Tornament ? new[] { typeof(Panel_TournamentUp), typeof(Graphic_TournamentInfoPopup), typeof(TournamentInfoView), typeof(Graphic_TournamentRebuy),
                typeof(Graphic_TournamentAddOn), typeof(Graphic_SitAndGoWin), typeof(Graphic_SitAndGoFail) }
            : new[] { typeof(Panel_HoldemUp) };
        EngineHost.RegisterScene(SceneLoader.GetSceneKey(SCENE.TABLE), up.Concat(new[]
        {
            typeof(Master_TableBoot), typeof(Master_Holdem), typeof(Pool_Holdem), typeof(Sprite_Holdem), typeof(Panel_HoldemBg),
            typeof(Panel_HoldemUser), typeof(Graphic_ActionPanel), typeof(Graphic_MenuPanel),
            typeof(Graphic_SettingPopup), typeof(Graphic_EmoticonPopup), typeof(Graphic_Calculator), typeof(Graphic_HoldemHistoryPopup),
            typeof(Panel_UserHUD), typeof(Panel_Jackpot), typeof(Graphic_JackpotBanner), typeof(Graphic_Insurance),
            typeof(Graphic_InsuranceWaiting), typeof(Graphic_InsurancePayout), typeof(Graphic_BuyInPopup), typeof(Graphic_AddChipPopup),
            typeof(Graphic_AutoRebuyPopup), typeof(Local_Sound), typeof(SoundLibrary_Lobby), typeof(Global_HoldemRoom), tcp,
        }).ToArray(), sizes);
        TablePrefabs();
        WireTableScene();
    }

    private static bool tableSceneHooked;

    /// <summary>The scene file's wiring the table leans on, once per table scene: the buy-in slider calls
    /// BuyInSlider when it moves (OnClickMin, OnClickMax and the percentage buttons only set the slider's value);
    /// the seats' groups hold their texts.</summary>
    private static void WireTableScene()
    {
        if (tableSceneHooked) return;
        tableSceneHooked = true;
        EngineHost.SceneHooks += scene =>
        {
            if (EngineHost.Find<Master_Holdem>() == null) return;
            foreach (Graphic_BuyInPopup popup in EngineHost.AllObjects.SelectMany(o => o.GetComponents<Graphic_BuyInPopup>()).ToList())
                if (popup.GetType() == typeof(Graphic_BuyInPopup))
                    ((Slider)Field(popup, "sl_buyin")).onValueChanged.AddListener(popup.BuyInSlider);
            // The seat's layout: its player texts under its player group, its empty-seat text under its empty group, so
            // a seat emptied (ShowEmptySeat hides the player group, leaving the texts set) no longer shows its last player;
            // its winner sprite under its winner group, which each new hand hides.
            foreach (Graphic_HoldemUser seat in EngineHost.AllObjects.SelectMany(o => o.GetComponents<Graphic_HoldemUser>()).ToList())
                foreach (string[] f in new[] { new[] { "g_player", "t_nick" }, new[] { "g_player", "t_money" }, new[] { "g_player", "i_avatar" }, new[] { "g_empty", "t_empty" }, new[] { "g_winner", "i_winner" } })
                    ((Component)Field(seat, f[1])).transform.SetParent(((GameObject)Field(seat, f[0])).transform);
        };
    }

    /// <summary>The player program where the lobby looks for it, in this program's own folder.</summary>
    private static void WriteLauncher()
    {
        string path = Application.dataPath + StringTable.GetString8446() + Application.productName;
        File.WriteAllText(path, "#!/bin/sh\n# The table process the lobby launches: Start with the table argument, commands from its own pipe, output\n"
            + "# to its own file: table.in / table.out for the first table running, table2.in / table2.out for the next...\n"
            + "dir=\"" + AppContext.BaseDirectory + "\"\nn=\"\"; i=1\n"
            + "while [ -f \"$dir/table$n.pid\" ] && kill -0 \"$(cat \"$dir/table$n.pid\")\" 2>/dev/null; do i=$((i+1)); n=$i; done\n"
            + "echo $$ > \"$dir/table$n.pid\"\n[ -p \"$dir/table$n.in\" ] || mkfifo \"$dir/table$n.in\"\n"
            + "exec dotnet \"$dir/Start.dll\" \"$@\" <> \"$dir/table$n.in\" > \"$dir/table$n.out\" 2>&1\n");
        File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
    }
}
