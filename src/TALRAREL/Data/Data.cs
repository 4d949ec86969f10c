/*
 * Declares shared enums for poker table state, betting, cards, chips, login, servers and display
 * settings, plus one struct that marshals five card bytes. Most enums number their members
 * implicitly from 0, so reordering those members changes the stored integers. Where members set
 * explicit values, as in PlayerStatus, BetType, PreflopRaiseSlider, CARD_KIND, BlockEnum,
 * SocialType and GameType, only those members keep numbers that do not depend on position.
 */
using TALRAREL.Event;
using System;
using System.Runtime.InteropServices;
using TMPro;
using UnityEngine;

namespace TALRAREL.Data
{
    public enum IconType
    {
        money,
        ticket,
        gold,
        mychips,
    }

    public enum AvatarType
    {
        avatar0,
        avatar1,
        avatar2,
        avatar3,
        avatar4,
        avatar5,
        avatar6,
        avatar7,
        avatar8,
        avatar9,
        avatar10,
        avatar11,
        avatar12,
        avatar13,
        avatar14,
        avatar15,
        avatar16,
        avatar17,
        avatar18,
        avatar19,
        avatar20,
        avatar21,
        avatar22,
        avatar23,
        avatar24,
        avatar25,
        avatar26,
        avatar27,
    }

    public enum PlayerStatus
    {
        Playing,    // Fold or AllIn 상태가 아님
        AllIn,
        Fold,
        /// <summary>
        /// Pinned to 4, which leaves 3 unnamed. The members after it continue from 5 to 10, ending
        /// at NoPlayer.
        /// </summary>
        Waiting = 4,    // Wait To Start Game
        WaitPostBlind,
        WaitBigBlind,
        Booking,
        LeftSeat,
        Observe,
        NoPlayer,
    }

    public enum BetType
    {
        /// <summary>
        /// Starting at -1 makes Fold 0 and Ante 10, so default(BetType) is Fold, not None.
        /// </summary>
        None = -1,
        Fold,
        Check,
        Call,
        Raise,
        AllIn,
        MaxBetting,
        PostBlind,
        BigBlind,
        SmallBlind,
        Betting,
        Ante,
    }

    public enum RoomStatusType
    {
        Wait,
        Preflop,
        MyTurn,
        MyTurnEnd,
        Oberseve,
        Finish,
    }

    public enum GamePhase
    {
        Blind,
        Preflop,
        Flop,
        Turn,
        River,
    }

    public enum PreflopRaiseSlider
    {
        /// <summary>
        /// Each explicit value matches the number in its name (for example, Twenty is 20), so
        /// casting to int yields that number.
        /// </summary>
        Double = 2,
        Third = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9,
        Ten = 10,
        Twenty = 20,
        Thirty = 30,
        Fourty = 40,
        Fifty = 50,
        Max = 13,
    }

    /// <summary>
    /// Numbered implicitly 0 to 5 with Max first. The StringValue attributes give display labels
    /// such as 3/4 for ThirdFour.
    /// </summary>
    public enum AfterPreflopRaiseSlider
    {
        [StringValue("최대")] Max,
        [StringValue("POT")] Pot,
        [StringValue("3/4")] ThirdFour,
        [StringValue("2/3")] TwoThird,
        [StringValue("1/2")] OneDouble,
        [StringValue("1/3")] OneThird,
    }

    public enum StatusType
    {
        Join,           //참가중
        Proceeding,     //진행중
        Registering,    //등록
        // 1분 남은 등록
        RegisteringHurry,
        //재등록
        AddRegistering,
        //시작전
        NotStartYet,
        //실패
        Fail
    }

    /// <summary>
    /// Pack = 1 with a single five-byte inline array makes the native struct exactly 5 bytes, with
    /// no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct struct_finish_result
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] ArrayCard;
    }

    /// <summary>
    /// Suits start at 1, so 0, the value of default(CARD_KIND), matches no named suit.
    /// </summary>
    public enum CARD_KIND
    {
        CLOVER = 1,
        HEART = 2,
        DIAMOND = 3,
        SPACE = 4

    }

    /// <summary>
    /// Numbered implicitly, so A is 0 and K is 12.
    /// </summary>
    public enum CARD_NUMBER
    {
        A, TWO, THREE, FOUR, FIVE, SIX,
        SEVEN, EGIHT, NINE, TEN, J, Q, K
    }

    /// <summary>
    /// Values 0 to 13 follow the tenfold-increasing amounts in the names, so Chip100 is 0 and
    /// Chip10000 is 2.
    /// </summary>
    public enum ChipType
    {
        Chip100,
        Chip1000,
        Chip10000,
        Chip100000,
        Chip1000000,
        Chip10000000,
        Chip100000000,
        Chip1000000000,
        Chip10000000000,
        Chip100000000000,
        Chip1000000000000,
        Chip10000000000000,
        Chip100000000000000,
        Chip1000000000000000,
    }

    public enum MoneyUnit
    {
        Normal,
        BB,
        KRW,
    }

    /// <summary>
    /// Each member is a distinct power of two, so members combine with | into one mask: IAP | TR
    /// gives 8 + 256 = 264. No member is 0.
    /// </summary>
    public enum BlockEnum
    {
        WebView = 1,
        LoginModuleInit = 2,
        TourRelogin = 4,
        IAP = 8,
        LobbyTCPLogin = 16,
        HoldemTCPLogin = 32,
        TCPNetworkChk = 64,
        BookingReady = 128,
        TR = 256,
        WebSocket = 512,
        Baccarat = 1024,
        LoadHistory = 2048,
    }

    public enum LogInResult
    {
        Success,
        Fail,
        ModuleNotInitialized,
    }

    /// <summary>
    /// Apple is 1, so Facebook, Google and Company are 2, 3 and 4.
    /// </summary>
    public enum SocialType
    {
        Apple = 1, 
        Facebook,
        Google,
        Company,
    }

    #region CCU
    public enum TableColor
    {
        Green,
        Blue,
        Red,
        Purple,
    }

    /// <summary>
    /// Lobby is 0, Holdem 1 and SitAndGo 2. TournamentN is N + 2 (Tournament20 = 22) and
    /// GoldTournamentN is N + 22 (GoldTournament20 = 42). Baccarat is 43, and TEST_KR ends the list
    /// at 49.
    /// </summary>
    public enum ServerType
    {
        Lobby,
        Holdem,
        SitAndGo,
        Tournament1,
        Tournament2,
        Tournament3,
        Tournament4,
        Tournament5,
        Tournament6,
        Tournament7,
        Tournament8,
        Tournament9,
        Tournament10,
        Tournament11,
        Tournament12,
        Tournament13,
        Tournament14,
        Tournament15,
        Tournament16,
        Tournament17,
        Tournament18,
        Tournament19,
        Tournament20,
        GoldTournament1,
        GoldTournament2,
        GoldTournament3,
        GoldTournament4,
        GoldTournament5,
        GoldTournament6,
        GoldTournament7,
        GoldTournament8,
        GoldTournament9,
        GoldTournament10,
        GoldTournament11,
        GoldTournament12,
        GoldTournament13,
        GoldTournament14,
        GoldTournament15,
        GoldTournament16,
        GoldTournament17,
        GoldTournament18,
        GoldTournament19,
        GoldTournament20,
        Baccarat,
        API,
        DOWNLOAD,
        WEB,
        PREVIEW_KR_TEST,
        PREVIEW_KR_REAL,
        TEST_KR
    }

    /// <summary>
    /// All values are explicit, and 0 and 4 are unassigned. HoldemGold and TornamentGold are 4
    /// above Holdem and Tornament, while SitAndGoGold is 5 above SitAndGo.
    /// </summary>
    public enum GameType
    {
        Holdem = 1,
        Tornament = 2,
        SitAndGo = 3,
        HoldemGold = 5,
        TornamentGold = 6,
        Baccarat = 7,
        SitAndGoGold = 8,
    }

    public enum CardOpenType
    {
        first,
        second,
        all,
    }

    public enum CardBackColorType
    {
        Normal,
        Purple,
        Green,
        Red,
        Gold,
    }

    public enum SettingEnum
    {
        Effect,
        Music,
        Voice,
        Emoticon,
        AutoChangeMultiTable
    }

    public enum CardType
    {
        TwoColor,
        FourColor,
        FourColor_White,
    }

    public enum ServerConnectType
    {
        isDev,
        isQa,
        isLocal,
        isReal,
        RELEASE_BRALAVIK_TEST
    }

    #endregion
}
