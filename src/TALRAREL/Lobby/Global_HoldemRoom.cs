/*
 * Manages the lobby's poker tables and the separate game processes launched from it. Join and
 * reconnect events build a Data_ProcessInfo from the event and Global_Data, serialize and encrypt
 * it, then start a new copy of the application with it as the argument, recording each Process in
 * ProcessList. In-scene tables live in holdemRoomList: CreateRoom adds one, and menu, exit, unit,
 * slider and emoticon events go to the first table whose IsTableShown is true. The static instance
 * set in Awake lets CountRunningProcesses read ProcessList.
 */
namespace TALRAREL.Lobby
{
    using App.Resources;
    using TALRAREL.Data;
    using TALRAREL.Event;
    using TALRAREL.Holdem;
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System;
    using System.Linq;

    public class Global_HoldemRoom : MonoBehaviour
    {
        /// <summary>
        /// Tables in the scene. After CreateRoom, each entry's Data.RoomNumber equals its index,
        /// and selectedRoomIndex and SlotInfo.Index refer to positions in this list.
        /// </summary>
        [SerializeField]
        private List<Master_Holdem> holdemRoomList = new List<Master_Holdem>(); // Set this from Unity inspector
        [SerializeField]
        GameObject holdem_origin;
        [SerializeField]
        GameObject holdem_six_origin;
        [SerializeField]
        GameObject holdem_sitandgo;
        [SerializeField]
        GameObject holdem_tornament;

        [SerializeField]
        GameObject holdem_horizontal;
        [SerializeField]
        GameObject holdem_six_horizontal;
        [SerializeField]
        GameObject holdem_sitandgo_horizontal_;
        [SerializeField]
        GameObject holdem_tornament_horizontal_;

        /// <summary>
        /// Index of the table last hidden by OnAddRoom, which OnJoinCancle shows again.
        /// </summary>
        protected int selectedRoomIndex;

        /// <summary>
        /// Every process started by the two launch handlers, including one whose Start threw; it is
        /// emptied only by OnTerminateAllProcess and OnDestroy.
        /// </summary>
        private List<Process> ProcessList = new List<Process>();
        private static Global_HoldemRoom instance;
        private GameType gameType = GameType.Holdem;
        /// <summary>
        /// Events queued for FixedUpdate to dispatch; it is accessed only inside functionLock.
        /// </summary>
        private List<eEventType> functionList = new List<eEventType>();
        private object functionLock = new object();
        /// <summary>
        /// Set while ChangeShowT2 is switching tables, so a second switch requested before the 0.5
        /// s wait ends is dropped.
        /// </summary>
        private bool isChangingTable;
        /// <summary>
        /// Cached, so every table switch reuses one wait object instead of allocating a new one.
        /// </summary>
        private WaitForSeconds waitForSeconds = new WaitForSeconds(0.5f);

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside holdemRoomList.
        /// </summary>
        public Master_Holdem GetRoom(int cIndex)
        {
            return holdemRoomList[cIndex];
        }

        /// <summary>
        /// Counts launched processes that are still running. Each recorded Process is looked up
        /// again by Id; if no such process exists, or reading Id throws because Start failed, the
        /// entry is skipped. Only processes whose HasExited is false are counted, and the result is
        /// 0 when no instance is alive.
        /// </summary>
        public static int CountRunningProcesses()
        {
            if (null == instance)
                return 0;

            int iProcessCnt = 0;
            foreach (var pr in instance.ProcessList)
            {
                Process tempPr;
                try
                {
                    tempPr = Process.GetProcessById(pr.Id);
                }
                catch (Exception)
                {
                    continue;
                }
                if (tempPr != null && !tempPr.HasExited)
                    iProcessCnt++;
            }

            return iProcessCnt;
        }

        // Start is called before the first frame update
        void Start()
        {
            // Registration happens in Start, after Awake has set the static instance. TryGameClose
            // and OnTerminateAllProcess both map to OnTerminateAllProcess, and Holdem_RoomInto's
            // handler just runs OnAddRoom.
            GlobalEventSystem.Instance.AddPrimaryListener2<ConnListData>(eEventType.Holdem_JoinForceT1, OnclubRoomReConnect_HoldemGame);
            GlobalEventSystem.Instance.AddPrimaryListener2<RoomConfig>(eEventType.Holdem_JoinT1, OnHoldemGameStart);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.TryGameClose, OnTerminateAllProcess);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnTerminateAllProcess, OnTerminateAllProcess);
            GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.Holdem_OutT1, OnOutGame);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ServerError, OnError);

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_Add, OnAddRoom);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_JoinCancle, OnJoinCancle);

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Game_Login_Fail, loginFail);

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_RoomInto, OnJoinRoomHoldem);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_RoomMakeSuccess, OnMakeRoomSuccess);

            GlobalEventSystem.Instance.AddPrimaryListener3<SlotInfo, Card2[]>(eEventType.Holdem_ChangeShowT2, ChangeShow);

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_OnClickMenu, OnClickMenu);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.CurrentRoomExit, OnCurrentRoomExit);
            GlobalEventSystem.Instance.AddPrimaryListener2<string>(eEventType.CheckPlayingTournamentT1, CheckTourmentPlaying);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateMoneyUnitChange, OnUpdateMoneyUnitChange);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateSliderSettingChange, OnUpdateSliderSettingChange);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.UpdateEmoticonList, OnUpdateEmoticonList);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_OutAll, OutAll);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.CheckShopOpen, CheckHoldemShopOpen);
        }

        void Awake()
        {
            // The most recently awakened instance is the one CountRunningProcesses reads.
            instance = this;
        }

        private void OnDestroy()
        {
            // Clearing only drops the Process references and does not stop the processes;
            // CountRunningProcesses returns 0 once instance is null.
            ProcessList.Clear();
            instance = null;
        }

        private void OnclubRoomReConnect_HoldemGame(ConnListData data)
        {
            // A reconnect launches only when Global_Data.ServerInfo.Site is null.
            if (Global_Data.ServerInfo.Site != null)
                return;
            ServerEndpoint serverInfo = null;
            // Holdem and SitAndGo look up the server by type and Tornament by the id in
            // data.gameport. Any other gamekind leaves serverInfo null, which is logged and ends
            // the handler without a launch.
            GameType m_GameType = (GameType)data.gamekind;

            switch (m_GameType)
            {
                case GameType.Holdem:
                    serverInfo = Global_Data.FindServerByType(ServerType.Holdem);
                    break;
                case GameType.SitAndGo:
                    serverInfo = Global_Data.FindServerByType(ServerType.SitAndGo);
                    break;
                case GameType.Tornament:
                    serverInfo = Global_Data.FindServerById(data.gameport);
                    break;
            }

            if (null == serverInfo)
            {
                UnityEngine.Debug.LogError(StringTable.GetString8443() + m_GameType.ToString());
                return;
            }

            Process currentProcess;
            Data_ProcessInfo processData = new Data_ProcessInfo();

            processData._serverType = serverInfo.Server;
            processData._port = serverInfo.GameKind;
            processData._address = serverInfo.BaseUrl;
            processData._userid = Global_Data.ServerInfo.Tag;
            processData._password = Global_Data.LastLoginToken;
            processData._gameKey = Global_Data.Key;
            processData._ante = data.ante;
            // A table counts as six-seat only when maxPlayer is exactly 6, and any nonzero Paid
            // counts as paid.
            processData._isSix = data.maxPlayer == 6;
            processData._bigBlind = data.bigblind;
            processData._maxMoney = data.maxMoney;
            processData._minMoney = data.minMoney;
            processData._isPaid = data.Paid == 0 ? false : true;
            processData._buyin = data.buyin;
            processData._room = data.room;
            processData._type = m_GameType;
            processData.baseBadBeatJackpots = Global_Data.JackpotList.ToList();
            processData.baseRoyalFlushJackpots = Global_Data.JackpotHistory.ToList();
            processData._todayLimitMoney = Global_Data.Amount1;
            processData._todayLoseMoney = Global_Data.Amount2;
            switch (m_GameType)
            {
                case GameType.Holdem:
                case GameType.HoldemGold:
                    // Window title for cash tables: buy-in, small blind as half the big blind in
                    // integer division (200 gives 100, 201 also gives 100), big blind and room
                    // number, filled into a string-table format appended to the product name.
                    processData._windowName = string.Format(Application.productName + StringTable.GetString8444(), HoldemUtility.FormatChipAmount(data.buyin, false), HoldemUtility.FormatChipAmount((long)data.bigblind / 2, false), HoldemUtility.FormatChipAmount(data.bigblind, false), data.room);
                    break;
                case GameType.Tornament:
                case GameType.SitAndGo:
                    processData._windowName = string.Format(Application.productName + StringTable.GetString8445(), data.Title, HoldemUtility.FormatChipAmount(data.buyin, false));
                    break;
            }

            // The data is serialized to JSON with JsonUtility and encrypted, then passed after a
            // string-table prefix as the command-line argument of a new copy of the application
            // found under Application.dataPath.
            DesCipher desCipher = new DesCipher();
            string strData = desCipher.Encrypt(UnityEngine.JsonUtility.ToJson(processData));

            currentProcess = new Process();
            currentProcess.StartInfo.FileName = Application.dataPath + StringTable.GetString8446() + Application.productName;
            currentProcess.StartInfo.Arguments = StringTable.GetString8447() + strData;
            // EnableRaisingEvents must be true for Exited to fire, and OnProcessExited is
            // subscribed on every launched process.
            currentProcess.EnableRaisingEvents = true;
            currentProcess.Exited += OnProcessExited;

            // Start is not wrapped in a try here, so a launch failure throws out of the handler
            // before the process is recorded and before IsMake and PlayerPrefs are touched.
            currentProcess.Start();
            ProcessList.Add(currentProcess);
            Global_Data.IsMake = false;
            PlayerPrefs.Save();
        }
        /// <summary>
        /// For each recorded process that is still running, CloseMainWindow asks it to close, and
        /// Kill is used when that returns false. Entries whose process no longer exists or never
        /// started are skipped, and the list is cleared either way.
        /// </summary>
        private void OnTerminateAllProcess()
        {
            foreach (var pr in ProcessList)
            {
                Process tempPr;
                try
                {
                    tempPr = Process.GetProcessById(pr.Id);
                }
                catch (Exception)
                {
                    continue;
                }
                if (tempPr != null && !tempPr.HasExited && !tempPr.CloseMainWindow())
                    tempPr.Kill();
            }

            ProcessList.Clear();
        }
        private void OnHoldemGameStart(RoomConfig evt)
        {
            // IsMake is true while the launch data is built and is set back to false after the
            // process is recorded.
            Global_Data.IsMake = true;

            ServerEndpoint serverInfo = null;

            // Holdem and Tornament resolve the server by evt.Port and SitAndGo by type; any other
            // kind is logged and nothing is launched.
            switch (evt.Kind)
            {
                case GameType.Holdem:
                    serverInfo = Global_Data.FindServerById(evt.Port);
                    break;
                case GameType.SitAndGo:
                    serverInfo = Global_Data.FindServerByType(ServerType.SitAndGo);
                    break;
                case GameType.Tornament:
                    serverInfo = Global_Data.FindServerById(evt.Port);
                    break;
            }

            if (null == serverInfo)
            {
                UnityEngine.Debug.LogError(StringTable.GetString8443() + evt.Kind.ToString());
                return;
            }

            Data_ProcessInfo processData = new Data_ProcessInfo();

            processData._serverType = serverInfo.Server;
            processData._port = serverInfo.GameKind;
            processData._address = serverInfo.BaseUrl;

            processData._userid = Global_Data.ServerInfo.Tag;
            processData._password = Global_Data.LastLoginToken;
            processData._gameKey = Global_Data.Key;
            processData._ante = evt.Ante;
            processData._bigBlind = evt.BigBlind;
            processData._minMoney = evt.MinMoney;
            processData._maxMoney = evt.MaxMoney;
            processData._isPaid = evt.IsPaid;
            processData._isSix = evt.IsClosed;
            processData._buyin = evt.BuyIn;
            processData._type = evt.Kind;
            processData._roomName = evt.Name;
            processData._channel = evt.Channel;
            processData._room = evt.RoomNo;
            // Beyond the reconnect fields, this launch also carries the user index, the
            // room-making and friend flags, the local port and several Global_Data options for
            // cards, table and sound.
            processData._userIdx = Global_Data.ServerInfo.UserIdx;
            processData._isRoomMake = evt.IsMake;
            processData._isFriend = evt.IsFriend;
            processData._friendRoomNum = evt.FriendRoomNo;
            processData._localport = ConnectionManager.localPort;
            processData.baseBadBeatJackpots = Global_Data.JackpotList.ToList();
            processData.baseRoyalFlushJackpots = Global_Data.JackpotHistory.ToList();
            processData._isJoinRandom = evt.IsVisible;
            processData._todayLimitMoney = Global_Data.Amount1;
            processData._todayLoseMoney = Global_Data.Amount2;
            processData._isCardColorType = Global_Data.CardBackColor;
            processData._isEffect = Global_Data.SoundEffectsOn;
            processData._isMusic = Global_Data.BackgroundMusicOn;
            processData._isVoice = Global_Data.VoiceOn;
            processData._isEmoticon = Global_Data.VibrationOn;
            processData._isVibration = Global_Data.ShowHints;
            processData._isCardType = Global_Data.CardType;
            processData._isTableColor = Global_Data.TableColor;
            switch (evt.Kind)
            {
                case GameType.Holdem:
                case GameType.HoldemGold:
                    // Same title format as the reconnect path, except that the last argument is
                    // evt.Position rather than a room number.
                    processData._windowName = string.Format(Application.productName + StringTable.GetString8444(), HoldemUtility.FormatChipAmount(evt.BuyIn, false), HoldemUtility.FormatChipAmount((long)evt.BigBlind / 2, false), HoldemUtility.FormatChipAmount(evt.BigBlind, false), evt.Position);
                    break;
                case GameType.Tornament:
                case GameType.SitAndGo:
                    processData._windowName = string.Format(Application.productName + StringTable.GetString8445(), evt.Name, HoldemUtility.FormatChipAmount(evt.BuyIn, false));
                    break;
            }

            DesCipher desCipher = new DesCipher();
            string encryptString = desCipher.Encrypt(UnityEngine.JsonUtility.ToJson(processData));

            Process currentProcess = new Process();
            currentProcess.StartInfo.FileName = Application.dataPath + StringTable.GetString8446() + Application.productName;
            currentProcess.StartInfo.Arguments = StringTable.GetString8447() + encryptString;
            currentProcess.EnableRaisingEvents = true;
            currentProcess.Exited += OnProcessExited;

            // A failed Start is logged with the executable path, and the process is still added to
            // ProcessList. The counting and termination loops skip it because reading its Id
            // throws inside their try blocks.
            try
            {
                currentProcess.Start();
            }
            catch
            {
                HoldemUtility.LogTaggedNotice(StringTable.GetString8448(), StringTable.GetString8449() + currentProcess.StartInfo.FileName);
            }

            ProcessList.Add(currentProcess);
            Global_Data.IsMake = false;
            PlayerPrefs.Save();
        }


        public void OnProcessExited(object sender, System.EventArgs e)
        {
            lock (functionLock) { }
        }

        /// <summary>
        /// Runs on the main thread and dispatches every queued event inside functionLock, then
        /// clears the queue so each event is sent once; an empty queue returns at once.
        /// </summary>
        private void FixedUpdate()
        {
            lock (functionLock)
            {
                if (functionList.Count <= 0) return;

                foreach (eEventType eventType in functionList)
                {
                    GlobalEventSystem.Instance.Dispatch(eventType);
                }
                functionList.Clear();
            }
        }

        /// <summary>
        /// 홀덤 방 입장
        /// </summary>
        public int CreateRoom(GameType type, bool isSixPlayer = false)
        {
            // Existing tables are hidden even when the type turns out to be unsupported and -1 is
            // returned.
            foreach (var item in holdemRoomList)
            {
                item.HideTable(true);
            }

            Master_Holdem holdem = null;
            // Only the horizontal prefabs are used. Holdem picks the six-seat one when isSixPlayer
            // is set, SitAndGo and Tornament have one each, and any other type, HoldemGold
            // included, is logged and returns -1 without adding a table.
            switch (type)
            {
                case GameType.Holdem:
                    holdem = Instantiate(
                        isSixPlayer ? holdem_six_horizontal : holdem_horizontal,
                        transform).GetComponent<Master_Holdem>();
                    break;
                case GameType.SitAndGo:
                    holdem = Instantiate(
                        holdem_sitandgo_horizontal_,
                        transform).GetComponent<Master_Holdem>();
                    break;
                case GameType.Tornament:
                    holdem = Instantiate(
                        holdem_tornament_horizontal_,
                        transform).GetComponent<Master_Holdem>();
                    break;
                default:
                    HoldemUtility.NoOpTaggedLogD(
                        StringTable.GetString127(),
                        StringTable.GetString8443() + type.ToString(),
                        false);
                    return -1;
            }

            if (holdem != null)
                holdemRoomList.Add(holdem);

            // Global_Data.iCurrentRoomCnt mirrors the list size after the add.
            Global_Data.iCurrentRoomCnt = holdemRoomList.Count;

            //위치 중앙에서 떨어진 index 값 부여
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                // Every table is renumbered, so each RoomNumber equals its list index before
                // Initialize runs on the new table.
                holdemRoomList[i].Data.RoomNumber = i;
            }

            if (holdem != null)
            {
                holdem.Initialize();
            }
            updateTopUIData();

            // Returns the new table's index, the last position; with two tables already open it
            // returns 2.
            return holdemRoomList.Count - 1;
        }


        private void loginFail()
        {

            // Passes the last table's index, or -1 when no table exists; OnOutGame removes no
            // table.
            OnOutGame(holdemRoomList.Count - 1);

        }


        /// <summary>
        /// 방 나감 함수, 대회 관련ETC
        /// </summary>
        private void OnOutGame(int index)
        {
            // Leaving a game asks ConnectionManager to process an UpdateMoneyMessage and then
            // refreshes the aspect ratio.
            ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
            HoldemUtility.RefreshAspectRatio();
        }
        void CheckHoldemShopOpen()
        {
            // Exactly one event is sent: OnClickHoldemShop when any table is shown, otherwise
            // OnClickShop, including when the list is empty.
            bool active = true;
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop);
                    active = false;
                    break;
                }
            }

            if (active)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop);
            }
        }
        private void OnError()
        {
            OutAll();
            ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
            // The launched processes are shut down last, after the money update request.
            OnTerminateAllProcess();
        }
        private void OnAddRoom()
        {
            // Holdem_OutAll is dispatched first, and this class also handles that event with
            // OutAll. Each shown table is then hidden, and selectedRoomIndex ends at the last
            // shown one so OnJoinCancle can bring it back.
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutAll);

            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    selectedRoomIndex = i;
                    gameType = GameType.Holdem;
                    holdemRoomList[i].HideTable(false);
                }
            }
            OutAll();
        }
        private void OnJoinCancle()
        {
            // Shows again the table hidden by OnAddRoom. An index past the end, such as 3 with two
            // tables, falls back to 0, and an empty list does nothing.
            if (holdemRoomList.Count == 0)
            {
                return;
            }
            else if(holdemRoomList.Count < selectedRoomIndex+1)
            {
                selectedRoomIndex = 0;
            }
            holdemRoomList[selectedRoomIndex].ShowTable();
            updateTopUIData();
        }

        private void OnJoinRoomHoldem()
        {
            OnAddRoom();
        }
        private void OnMakeRoomSuccess()
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_TopUIUpdateT1, holdemRoomList);
        }

        /// <summary>
        /// 입장한 테이블의 카드를 변경합니다.
        /// </summary>
        private void ChangeShow(SlotInfo data, Card2[] ingameCards)
        {
            // Ignores slot indexes outside the list and requests for a table that is already
            // shown; otherwise the switch runs as a coroutine.
            if (data.Index < 0 || data.Index >= holdemRoomList.Count)
                return;
            if (holdemRoomList[data.Index].IsTableShown())
                return;
            StartCoroutine(ChangeShowT2(data));
        }
        IEnumerator ChangeShowT2(SlotInfo data)
        {
            // Only one switch runs at a time; a request made while isChangingTable is set is
            // dropped, not queued.
            if (isChangingTable)
                yield break;
            isChangingTable = true;
            {
                int offsetIndex = -1;
                for (int i = 0; i < holdemRoomList.Count; i++)
                {
                    if (holdemRoomList[i].IsTableShown())
                    {
                        offsetIndex = i;
                        break;
                    }
                }
                // With no table currently shown there is nothing to swap from, so the flag is
                // cleared and nothing changes.
                if (offsetIndex == -1)
                {
                    isChangingTable = false;
                    yield break;
                }
                // data.Enabled goes both to hiding the current table and to SetPanelsOffscreen on
                // the target before the target is shown.
                holdemRoomList[offsetIndex].HideTable(data.Enabled);
                holdemRoomList[data.Index].SetPanelsOffscreen(data.Enabled);
                holdemRoomList[data.Index].ShowTable();
                // The flag stays set through the 0.5 s wait, so switches requested during that
                // time are dropped.
                yield return waitForSeconds;
                isChangingTable = false;
            }
        }
        private void OnClickMenu()
        {
            // Menu clicks go only to the first shown table, and with none shown the event is
            // dropped; the four handlers below route their events the same way.
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    holdemRoomList[i].Events.Dispatch(eHoldemEventType.OnClickMenu);
                    return;
                }
            }
        }
        private void OnCurrentRoomExit()
        {
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    holdemRoomList[i].Events.Dispatch(eHoldemEventType.OnClickRoomOut);
                    return;
                }
            }
        }

        /// <summary>
        /// 홀덤 단위 변경
        /// </summary>
        private void OnUpdateMoneyUnitChange()
        {
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    holdemRoomList[i].Events.Dispatch(eHoldemEventType.OnUpdateMoneyUnitChange);
                    return;
                }
            }
        }
        /// <summary>
        /// 홀덤 슬라이더 수량 변경
        /// </summary>
        private void OnUpdateSliderSettingChange()
        {
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    holdemRoomList[i].Events.Dispatch(eHoldemEventType.OnUpdateSliderSettingChange);
                    return;
                }
            }
        }
        private void OnUpdateEmoticonList()
        {
            for (int i = 0; i < holdemRoomList.Count; i++)
            {
                if (holdemRoomList[i].IsTableShown())
                {
                    holdemRoomList[i].Events.Dispatch(eHoldemEventType.OnUpdateEmoticonList);
                    return;
                }
            }
        }
        private void CheckTourmentPlaying(string n)
        {
            // The join button is enabled only for a non-empty tournament name that no open table
            // uses as its TableRules.Name; the comparison is exact and case-sensitive.
            if (string.IsNullOrEmpty(n))
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentJoinBtnT1, false);
                return;
            }
            foreach (var item in holdemRoomList)
            {
                if (item.Data.TableRules.Name == n)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentJoinBtnT1, false);
                    return;
                }
            }
            GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentJoinBtnT1, true);
        }
        private void updateTopUIData()
        {
        }

        void OutAll()
        {
        }
    }
}
