/*
 * Serializable data holders that Unity can store and edit in the Inspector. One is a per-process
 * record of connection, login, table, option and limit values. One is a small QA record of ints.
 * The last is a client-setting struct of three flags. Apart from field initializers and one
 * constructor there is no behavior here; other code reads and writes the public fields directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TALRAREL.Data
{
    #region ProcessInfoBase
    /// <summary>
    /// A mutable record with no methods, so nothing keeps its fields consistent with one another;
    /// whoever fills it decides which groups are set.
    /// </summary>
    [Serializable]
    public class Data_ProcessInfo
    {
        //Login
        [SerializeField] public ServerType _serverType;
        [SerializeField] public int _port;
        [SerializeField] public string _address;
        [SerializeField] public string _userid;
        [SerializeField] public int _userIdx;
        [SerializeField] public string _password;
        [SerializeField] public string _gameKey;

        /// <summary>
        /// Table and room values; stakes and money limits are long, so chip amounts past the int
        /// range still fit.
        /// </summary>
        [SerializeField] public bool _isPaid;
        [SerializeField] public bool _isSix;
        [SerializeField] public long _ante;
        [SerializeField] public long _bigBlind;
        [SerializeField] public long _buyin;
        [SerializeField] public long _minMoney;
        [SerializeField] public long _maxMoney;
        [SerializeField] public int _channel;
        [SerializeField] public int _room;
        [SerializeField] public GameType _type;
        [SerializeField] public string _windowName;
        [SerializeField] public string _roomName;
        [SerializeField] public bool _isRoomMake;
        [SerializeField] public bool _isFriend;
        [SerializeField] public int _friendRoomNum;
        [SerializeField] public int _localport;

        // 설정
        [SerializeField] public CardBackColorType _isCardColorType;
        [SerializeField] public bool _isEffect;
        [SerializeField] public bool _isMusic;
        [SerializeField] public bool _isVoice;
        [SerializeField] public bool _isEmoticon;
        [SerializeField] public bool _isVibration;
        [SerializeField] public TableColor _isTableColor;
        [SerializeField] public CardType _isCardType;
        [SerializeField] public bool _isJoinRandom;

        // 책임금
        [SerializeField] public long _todayLimitMoney;
        [SerializeField] public long _todayLoseMoney;
        /// <summary>
        /// Both jackpot lists are created with the object, so they start empty rather than null and
        /// can be added to without a check.
        /// </summary>
        [SerializeField] public List<BaseJackpotData> baseBadBeatJackpots = new List<BaseJackpotData>();
        [SerializeField] public List<BaseJackpotData> baseRoyalFlushJackpots = new List<BaseJackpotData>();
    }
    #endregion

    #region QA ProcessInfo
    /// <summary>
    /// The kinds are plain ints rather than enums, so any value can be stored and no range is
    /// enforced here.
    /// </summary>
    [Serializable]
    public class QA_ProcessInfo
    {
        [SerializeField] public string _id;
        [SerializeField] public int _serverkind;
        [SerializeField] public int _moneykind;
        [SerializeField] public int _gamekind;
    }
    #endregion

    #region Client Setting
    [Serializable]
    public struct Data_ClientSetting
    {
        /// <summary>
        /// 성인 여부 확인
        /// </summary>
        public bool _adultCheck;
        public bool _userHUD;
        public bool _pairAndTieLimitBetting;

        /// <summary>
        /// Sets the adult check on and the HUD and pair-and-tie betting limit off; a struct made
        /// with default instead has all three flags false.
        /// </summary>
        public Data_ClientSetting(bool defaultCheck)
        {
            _adultCheck = true;
            _userHUD = false;
            _pairAndTieLimitBetting = false;
        }
    }
    #endregion
}
