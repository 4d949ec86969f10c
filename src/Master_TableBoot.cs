using System;
using System.Collections;
using System.Linq;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using TALRAREL.Network;
using UnityEngine;

/// <summary>
/// Boot of a table process, the program started again by Global_HoldemRoom with the table
/// argument: its key followed by the DES text of the lobby's Data_ProcessInfo. The LOAD boot goes
/// on to TABLE instead of the title when the argument is there. In TABLE this restores the
/// process info into Global_Data and the table's data, joins the lobby's local link and connects
/// the table (SendLoginT2) with the room it built.
/// </summary>
public class Master_TableBoot : MonoBehaviour
{
    [SerializeField] private Master_Holdem holdem;

    /// <summary>
    /// The DES text of the table argument, or null when the program was started without one.
    /// </summary>
    public static string Argument = Find(Environment.GetCommandLineArgs());

    public static string Find(string[] args)
    {
        string arg = args.FirstOrDefault(a => a.StartsWith(StringTable.GetString8447(), StringComparison.Ordinal));
        return arg == null ? null : arg.Substring(StringTable.GetString8447().Length);
    }

    public static Data_ProcessInfo Read(string argument)
    {
        return JsonUtility.FromJson<Data_ProcessInfo>(new DesCipher().Decrypt(argument));
    }

    private IEnumerator Start()
    {
        Data_ProcessInfo info = Read(Argument);
        Global_Data.ServerInfo = new PlayerSnapshot(info._userIdx, info._userid);
        Global_Data.LastLoginToken = info._password;
        Global_Data.Key = info._gameKey;
        Global_Data.Amount1 = info._todayLimitMoney;
        Global_Data.Amount2 = info._todayLoseMoney;
        Global_Data.JackpotList = info.baseBadBeatJackpots;
        Global_Data.JackpotHistory = info.baseRoyalFlushJackpots;
        Global_Data.CardBackColor = info._isCardColorType;
        Global_Data.SoundEffectsOn = info._isEffect;
        Global_Data.BackgroundMusicOn = info._isMusic;
        Global_Data.VoiceOn = info._isVoice;
        Global_Data.VibrationOn = info._isEmoticon;
        Global_Data.ShowHints = info._isVibration;
        Global_Data.CardType = info._isCardType;
        Global_Data.TableColor = info._isTableColor;
        ConnectionManager.Connect(info._localport);

        ServerEndpoint endpoint = new ServerEndpoint(info._serverType, info._port, info._address, false);
        RoomConfig config = new RoomConfig
        {
            Kind = info._type, Port = info._port, Endpoint = endpoint, BigBlind = info._bigBlind,
            SmallBlind = info._bigBlind / 2, MinMoney = info._minMoney, MaxMoney = info._maxMoney, BuyIn = info._buyin,
            IsPaid = info._isPaid, IsFriend = info._isFriend, FriendRoomNo = info._friendRoomNum, Ante = info._ante,
            Name = info._roomName, IsClosed = info._isSix, RoomNo = info._room, Channel = info._channel,
            IsMake = info._isRoomMake, IsVisible = info._isJoinRandom,
        };
        holdem.Initialize();
        // The table's web requests need the server list, as the title has it; the panels have started by then.
        yield return NetworkRoutines.InitializeRoutine(null);
        holdem.Events.Dispatch<object, RoomConfig>(eHoldemEventType.SendLoginT2, endpoint, config);
    }
}
