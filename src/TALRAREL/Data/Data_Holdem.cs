/*
 * Keeps the client's model of one hold'em table and fills it from server data. Data_Holdem owns
 * the room rules, the Seats array of PlayerSeat objects, the board, the pots and the current turn
 * prompt. Its setters either take arrays indexed like Seats or look a seat up by user index.
 * SetPlayers, SetPlayer and RemovePlayer rebuild seats and then re-rotate every TablePosition, so
 * the local user's seat becomes view position 0. Per-hand setters then change seats in place,
 * PrepareFinish and ComputeWinners group the results by hand rank, and ResetTable or ResetAll
 * clear the state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TALRAREL.Holdem;

namespace TALRAREL.Data
{
    /// <summary>
    /// Seats may hold null slots when they are filled one at a time by SetPlayer, so the user-keyed
    /// setters skip nulls. The array-indexed setters that have no null check need every slot up to
    /// the array length to hold a seat.
    /// </summary>
    public class Data_Holdem
    {
        public bool IsActive;
        public int RoundIndex;
        /// <summary>
        /// Sum of Pots, written by SetPots; the long sum is cast to this int.
        /// </summary>
        public int TotalPot;
        /// <summary>
        /// Set by SetReadyStatusPosition when the local user's slot index changes, including the
        /// first time the user sits down. Cleared on each recompute and by ResetAll.
        /// </summary>
        public bool DealerChanged;
        /// <summary>
        /// ComputeWinners sets MinRound and MaxRound to the smallest and largest hand-rank key and
        /// starts CurrentRound at the smallest; ResetTable puts both bounds at -1.
        /// </summary>
        public int CurrentRound;
        public int MinRound;
        public int MaxRound;
        /// <summary>
        /// Set by PrepareFinish before a finish is applied and cleared by ResetTable.
        /// </summary>
        public bool IsBettingClosed;
        public int LastSeat;
        public int ButtonSeat;
        /// <summary>
        /// Scene objects addressed by the n_pos that GetSeatPosition and GetSeatChild receive.
        /// </summary>
        public GameObject[] SeatObjects;
        public GameObject[] SeatRoots;
        public GameObject[] ChipObjects;
        public GameObject PotObject;
        public string WinnerText;
        public string ActionText;
        public long LastTick;
        public int TickCount;
        public long StartTick;
        public int EndCount;
        public int RoomNumber { get; set; }
        public int ActionCount { get; set; }
        public bool IsGameRunning { get; set; }
        public long PotAmount { get; set; }
        public long CurrentBet { get; set; }
        /// <summary>
        /// The raw per-seat pot totals from the last CalcSidePot call, kept as the same array.
        /// </summary>
        public long[] PotShares { get; set; }
        /// <summary>
        /// Round code read by progressGame; 0 after ResetTable, which reads as the preflop.
        /// </summary>
        public int ShowdownCount { get; set; }
        public gd.struct_oddspart[] OddsParts { get; set; }
        public int SmallBlindSeat { get; set; }
        public int BigBlindSeat { get; set; }
        public byte BetMode { get; set; }
        public int ShowCount { get; set; }
        /// <summary>
        /// Raw round code behind Street; ResetTable sets it to -1.
        /// </summary>
        private int _street;
        public int Street
        {
            // Folds the raw code into a zero-based index: codes 1 to 5 become 0 to 4, 6 and 7 also
            // become 4, 8 to 11 become 5 to 8, 12 becomes 8, 13 becomes 9, and 0 becomes 0. An
            // unlisted code such as -1 after ResetTable gives -2, which falls outside 0 to 9 and
            // names the default entry in GetStreetName.
            get
            {
                int num = _street;
                if (num == 6 || num == 7)
                {
                    num = 5;
                }
                else if (num == 8)
                {
                    num = 6;
                }
                else if (num == 9)
                {
                    num = 7;
                }
                else if (num == 10)
                {
                    num = 8;
                }
                else if (num == 11)
                {
                    num = 9;
                }
                else if (num == 12)
                {
                    num = 9;
                }
                else if (num == 13)
                {
                    num = 10;
                }
                else if (num == 0)
                {
                    num = 1;
                }
                return num - 1;
            }
            set => _street = value;
        }
        /// <summary>
        /// Applies the same folding as Street to any code. For example 13 gives 9, 12 and 11 both
        /// give 8, and 7 gives 4. checkHand switches on this result.
        /// </summary>
        public int ConvertStreetIndex(int n)
        {
            if (n == 6 || n == 7)
            {
                n = 5;
            }
            else if (n == 8)
            {
                n = 6;
            }
            else if (n == 9)
            {
                n = 7;
            }
            else if (n == 10)
            {
                n = 8;
            }
            else if (n == 11)
            {
                n = 9;
            }
            else if (n == 12)
            {
                n = 9;
            }
            else if (n == 13)
            {
                n = 10;
            }
            else if (n == 0)
            {
                n = 1;
            }

            return n - 1;
        }
        /// <summary>
        /// Each Street index from 0 to 9 has its own string-table entry. Any other index gets the
        /// entry that PlayerProfile also uses as its default greeting.
        /// </summary>
        public string GetStreetName()
        {
            switch (Street)
            {
                case 0:
                    return App.Resources.StringTable.GetString161();

                case 1:
                    return App.Resources.StringTable.GetString162();

                case 2:
                    return App.Resources.StringTable.GetString163();

                case 3:
                    return App.Resources.StringTable.GetString164();

                case 4:
                    return App.Resources.StringTable.GetString165();

                case 5:
                    return App.Resources.StringTable.GetString166();

                case 6:
                    return App.Resources.StringTable.GetString167();

                case 7:
                    return App.Resources.StringTable.GetString168();

                case 8:
                    return App.Resources.StringTable.GetString169();

                case 9:
                    return App.Resources.StringTable.GetString170();

                default:
                    return App.Resources.StringTable.GetString127();
            }
        }

        /// <summary>
        /// Folds n the way ConvertStreetIndex does and then names it like GetStreetName, without
        /// touching _street. For example n 8 becomes index 5 and returns GetString166().
        /// </summary>
        public string GetStreetNameFor(int n) {
            if (n == 6 || n == 7) {
                n = 5;
            } else if (n == 8) {
                n = 6;
            } else if (n == 9) {
                n = 7;
            } else if (n == 10) {
                n = 8;
            } else if (n == 11) {
                n = 9;
            } else if (n == 12) {
                n = 9;
            } else if (n == 13) {
                n = 10;
            } else if (n == 0) {
                n = 1;
            }
            n--;
            switch (n) {
                case 0:
                    return App.Resources.StringTable.GetString161();

                case 1:
                    return App.Resources.StringTable.GetString162();

                case 2:
                    return App.Resources.StringTable.GetString163();

                case 3:
                    return App.Resources.StringTable.GetString164();

                case 4:
                    return App.Resources.StringTable.GetString165();

                case 5:
                    return App.Resources.StringTable.GetString166();

                case 6:
                    return App.Resources.StringTable.GetString167();

                case 7:
                    return App.Resources.StringTable.GetString168();

                case 8:
                    return App.Resources.StringTable.GetString169();

                case 9:
                    return App.Resources.StringTable.GetString170();

                default:
                    return App.Resources.StringTable.GetString127();
            }
        }

        public int[] SharedCards { get; set; }
        public int[] CommunityCards { get; set; }
        private int activeSeatIndex;
        /// <summary>
        /// The setter stores an index into Seats, and the getter turns it into that seat's view
        /// position. After ResetTable stores -1 it reads 0, and any other stored value must be a
        /// valid index into Seats.
        /// </summary>
        public int ActiveSeatPos
        {
            get
            {
                if (activeSeatIndex == -1)
                {
                    return 0;
                }
                else
                {
                    return Seats[activeSeatIndex].TablePosition;
                }
            }
            set => activeSeatIndex = value;
        }
        /// <summary>
        /// The comparison is by object reference, so it holds only while ActingSeat and MySeat come
        /// from the same Seats array. After SetPlayers replaces the seats, SelectActingSeat has to
        /// run again before this can be true.
        /// </summary>
        public bool IsMyTurn
        {
            get
            {
                if (MySeat == null)
                {
                    return false;
                }
                else
                {
                    if (MySeat == ActingSeat)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// User index, not slot, of the last actor, from SetAction or SetLastAction; -1 after
        /// ResetTable.
        /// </summary>
        public int LastActionSeat { get; set; }
        /// <summary>
        /// Set by SelectActingSeat; IsMyTurn compares it with MySeat.
        /// </summary>
        public PlayerSeat ActingSeat { get; set; }
        public PlayerSeat[] Seats { get; set; }
        public int PlayerCount { get; set; }
        /// <summary>
        /// Returns the first seat with that user index, reading every entry, so Seats must exist
        /// with no null slot. A miss returns null and is logged unless isSilent is set.
        /// </summary>
        public PlayerSeat FindSeat(int userIdx, bool isSilent = false)
        {
            foreach (var ply in Seats)
            {
                if (ply.UserIdx == userIdx)
                {
                    return ply;
                }
            }
            if (isSilent == false)
            {
                HoldemUtility.NoOpTaggedLogD(App.Resources.StringTable.GetText8889(), App.Resources.StringTable.GetText8890() + userIdx.ToString(), true);
            }
            return null;
        }
        /// <summary>
        /// Scans the first TableRules.GetWaitCode() slots; a user who is not found gives 0.
        /// </summary>
        public int IndexOfUser(int myIdx)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i].UserIdx == myIdx)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Counts slots whose UserIdx is not 0, the mark of an empty seat, up to
        /// TableRules.GetWaitCode(). No seat array at all gives 0.
        /// </summary>
        public int CountSeated()
        {
            if (Seats == null)
            {
                return 0;
            }

            int _curCount = 0;
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i].UserIdx != 0)
                {
                    _curCount += 1;
                }
            }
            return _curCount;
        }
        /// <summary>
        /// The seat of the logged-in user, matched by Global_Data.ServerInfo.UserIdx; null while
        /// that user isn't seated.
        /// </summary>
        public PlayerSeat MySeat { get; set; }
        /// <summary>
        /// Built by ComputeWinners: hand rank to the seats holding that rank. RankLevels lists the
        /// same ranks once each, ascending.
        /// </summary>
        public Dictionary<int, List<PlayerSeat>> PlayersByRank { get; set; }
        public List<int> RankLevels { get; set; }
        public List<PlayerSeat> Winners { get; set; }
        /// <summary>
        /// One object reused across turns by SetTurnRequest and SetTurnRequestFlag; it becomes null
        /// only through ResetTable.
        /// </summary>
        public TurnRequest CurrentTurn { get; set; }
        public int BetLevel { get; set; }
        public TurnInfo TurnDetail { get; set; }
        public int SeatLimit { get; set; }
        /// <summary>
        /// Created with the instance. ResetTable and ResetAll leave it in place, so room rules
        /// survive a reset.
        /// </summary>
        private RoomConfig roomConfig = new RoomConfig();
        public bool IsSoundOn { get; set; } = true;
        public bool IsAutoStart { get; set; } = true;
        /// <summary>
        /// Absolute slot of the local user, remembered even after MySeat is cleared, so the view
        /// keeps its rotation when the user stands up. Only ResetAll sets it back to -1.
        /// </summary>
        private int mySeatIndex = -1;
        public Vector3 DealerOffset = Vector3.zero;
        public RoomConfig TableRules
        {
            get
            {
                return roomConfig;
            }
            set
            {
                roomConfig = value;
            }
        }
        private RoomOptions roomOptions;
        /// <summary>
        /// Created on first read, so ResetAll's null gives a fresh RoomOptions on the next access
        /// rather than a null.
        /// </summary>
        public RoomOptions RoomSettings
        {
            get
            {
                if (roomOptions == null)
                {
                    roomOptions = new RoomOptions();
                }
                return roomOptions;
            }
            set => roomOptions = value;
        }
        public string LastMessage { get; set; }
        public bool IsTableFull { get; set; }
        public bool IsSpectating
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public bool IsPaused { get; set; }
        public RoomState RoomStatus
        {
            get
            {
                return roomStatus;
            }
        }

        /// <summary>
        /// Builds a new RoomState snapshot on each call. The snapshot's Seats receives MySeat.Cards
        /// as the same array, so a later SetCards, which replaces Cards, does not reach it. Preflop
        /// and MyTurn read MySeat without a null check, so both need the local seat.
        /// </summary>
        public void UpdateRoomStatus(RoomStatusType roomStatusType)
        {
            if (roomStatusType == RoomStatusType.Preflop)
            {
                roomStatus = new RoomState()
                {
                    Status = roomStatusType,
                    RoomId = RoomNumber,
                    Seats = MySeat.Cards,
                    IsReady = MySeat.HasActed,
                };
                return;
            }
            else if (roomStatusType == RoomStatusType.MyTurn)
            {
                // MyTurn also reads TurnDetail, so SetCurrentTurn must have run. Its ToCall and
                // MinRaise go into PlayerCount and MaxPlayers.
                roomStatus = new RoomState()
                {
                    Status = roomStatusType,
                    RoomId = RoomNumber,
                    Seats = MySeat.Cards,
                    PlayerCount = TurnDetail.ToCall,
                    MaxPlayers = TurnDetail.MinRaise,
                    IsReady = MySeat.HasActed,
                };
                return;
            }
            else if (roomStatusType == RoomStatusType.Finish)
            {
                roomStatus = new RoomState()
                {
                    Status = roomStatusType,
                    RoomId = RoomNumber,
                };
                return;
            }

            // The constructor fills Cards with -1, so a first card of -1 or 0 means no hand has
            // been dealt and the snapshot carries no cards.
            if (MySeat == null || MySeat.Cards[0] == 0 || MySeat.Cards[0] == -1)
            {
                roomStatus = new RoomState()
                {
                    Status = roomStatusType,
                    RoomId = RoomNumber,
                };
            }
            else
            {
                roomStatus = new RoomState()
                {
                    Status = roomStatusType,
                    RoomId = RoomNumber,
                    Seats = MySeat.Cards,
                    IsReady = MySeat.HasActed,
                };
            }
        }
        private RoomState roomStatus;

        /// <summary>
        /// -1 means no seat and gives the origin; any other value indexes SeatObjects directly.
        /// </summary>
        public Vector3 GetSeatPosition(int n_pos)
        {
            if (n_pos == -1)
            {
                return Vector3.zero;
            }
            return SeatObjects[n_pos].transform.position;
        }

        /// <summary>
        /// -1 gives null; otherwise this returns the index-th child of SeatRoots[n_pos].
        /// </summary>
        public Transform GetSeatChild(int n_pos, int index)
        {
            if (n_pos == -1)
            {
                return null;
            }
            return SeatRoots[n_pos].transform.GetChild(index);
        }

        /// <summary>
        /// A non-zero MinMoney in the room rules wins. Otherwise the minimum is the ante times 25
        /// in a public room or times 20 in a private one, so ante 100 gives 2500 or 2000.
        /// </summary>
        public long GetMinBet()
        {
            if (TableRules.MinMoney != 0) {
                return TableRules.MinMoney;
            }
            if (RoomSettings.IsPrivate == false)
            {
                return RoomSettings.Ante * 25L;
            }
            return RoomSettings.Ante * 20L;
        }

        /// <summary>
        /// Friend rooms get a fixed ceiling before anything else is checked. Then a non-zero
        /// MaxMoney applies. Otherwise the maximum is the ante times 300 in a public room or times
        /// 150 in a private one, so ante 100 gives 30000 or 15000.
        /// </summary>
        public long GetMaxBet()
        {
            if (roomConfig.IsFriend)
            {
                return 1000000000000;
            }
            if (TableRules.MaxMoney != 0)
            {
                return TableRules.MaxMoney;
            }
            if (RoomSettings.IsPrivate == false)
            {
                return RoomSettings.Ante * 300L;
            }

            return RoomSettings.Ante * 150L;
        }
        /// <summary>
        /// Clears the hand and the seats but keeps the room rules, RoomSettings, mySeatIndex,
        /// DealerChanged and the sound and auto-start options. Seats becomes null, so SetPlayers or
        /// SetPlayer must run before the array-indexed setters are used again. -1 marks each seat
        /// index and round bound as none.
        /// </summary>
        public void ResetTable()
        {
            IsGameRunning = false;
            PotAmount = 0;
            CurrentBet = 0;
            PotShares = null;
            ShowdownCount = 0;
            OddsParts = null;
            SmallBlindSeat = -1;
            BigBlindSeat = -1;
            _street = -1;
            SharedCards = null;
            CommunityCards = null;
            activeSeatIndex = -1;
            LastActionSeat = -1;
            ActingSeat = null;
            Seats = null;
            MySeat = null;
            PlayersByRank = null;
            RankLevels = null;
            Winners = null;
            CurrentTurn = null;
            BetLevel = 0;
            TurnDetail = null;
            IsBettingClosed = false;
            ActionCount = 0;
            MinRound = -1;
            MaxRound = -1;
            DealerOffset = Vector3.zero;
            ButtonSeat = -1;
            PlayerCount = 0;
            TotalPot = 0;
        }

        /// <summary>
        /// Forgetting mySeatIndex makes the next SetReadyStatusPosition use plain slot indices
        /// until the local user sits down again.
        /// </summary>
        public void ResetAll()
        {
            ResetTable();
            mySeatIndex = -1;
            RoomSettings = null;
            DealerChanged = false;
        }

        /// <summary>
        /// Replaces the whole seat array with one seat per packet entry, so the table size follows
        /// the packet. MySeat is cleared first, set to the entry of the logged-in user, and then
        /// positions are re-rotated.
        /// </summary>
        public void SetPlayers(gd.game_playerinfo[] n_playerinfo)
        {
            Seats = new PlayerSeat[n_playerinfo.Length];
            MySeat = null;
            for (int i = 0; i < n_playerinfo.Length; i++)
            {
                Seats[i] = new PlayerSeat(n_playerinfo[i]);
                if (Seats[i].UserIdx == Global_Data.ServerInfo.UserIdx)
                {
                    MySeat = Seats[i];
                }
            }
            SetReadyStatusPosition();
        }

        /// <summary>
        /// Fills one slot. A missing array is created with 6 slots when TableRules.IsClosed is set
        /// and 9 otherwise, and its other slots stay null until filled. MySeat is only set here,
        /// never cleared.
        /// </summary>
        public void SetPlayer(int n, gd.game_playerinfo playerInfo)
        {
            if (Seats == null)
            {
                Seats = new PlayerSeat[TableRules.IsClosed ? 6 : 9];
            }
            Seats[n] = new PlayerSeat(playerInfo);
            if (Seats[n].UserIdx == Global_Data.ServerInfo.UserIdx)
            {
                MySeat = Seats[n];
            }
            SetReadyStatusPosition();
        }

        /// <summary>
        /// The slot gets an empty seat object rather than null, so later loops still find an entry
        /// with NoPlayer status. MySeat is cleared only when it belongs to the leaving user, and
        /// mySeatIndex stays, so the view keeps its rotation.
        /// </summary>
        public void RemovePlayer(int n, int userIdx)
        {
            if (Seats == null)
            {
                Seats = new PlayerSeat[TableRules.IsClosed ? 6 : 9];
            }
            Seats[n] = new PlayerSeat(default(gd.game_playerinfo));
            if (MySeat != null && MySeat.UserIdx == userIdx)
            {
                MySeat = null;
            }
            SetReadyStatusPosition();
        }

        /// <summary>
        /// Gives each seat a view position counted from a reference slot and wrapped by the table
        /// size: 6 when IsClosed is set, else 9. With no local seat ever known, positions equal
        /// slot indices. With only the remembered mySeatIndex, they rotate from that slot. With
        /// MySeat set, the logged-in user's slot is the reference.
        /// </summary>
        private void SetReadyStatusPosition()
        {
            if (Seats == null)
            {
                return;
            }
            DealerChanged = false;
            for (int n_pos = 0; n_pos < TableRules.GetWaitCode(); n_pos++)
            {
                if (Seats[n_pos] != null)
                {
                    Seats[n_pos].TablePosition = -1;
                }
            }
            if (mySeatIndex == -1 && MySeat == null)
            {
                for (int n_pos = 0; n_pos < TableRules.GetWaitCode(); n_pos++)
                {
                    if (Seats[n_pos] != null)
                    {
                        Seats[n_pos].TablePosition = n_pos;
                    }
                }
            }
            else if (MySeat == null)
            {
                for (int n_pos = 0; n_pos < TableRules.GetWaitCode(); n_pos++)
                {
                    if (Seats[n_pos] != null)
                    {
                        // On a 9-seat table with reference slot 3, slot 5 gets 2, slot 3 gets 0
                        // and slot 1 gets -2 + 9 = 7.
                        int n = n_pos - mySeatIndex;
                        if (n < 0)
                        {
                            n = (TableRules.IsClosed ? 6 : 9) + n;
                        }
                        Seats[n_pos].TablePosition = n;
                    }
                }
            }
            else
            {
                int youAbsPos = 0;
                for (int n_pos = 0; n_pos < TableRules.GetWaitCode(); n_pos++)
                {
                    if (Seats[n_pos] != null && Seats[n_pos].UserIdx == Global_Data.ServerInfo.UserIdx)
                    {
                        youAbsPos = n_pos;
                        // A remembered -1 also counts as a change, so the first time the user sits
                        // DealerChanged becomes true.
                        if (mySeatIndex != n_pos)
                        {
                            DealerChanged = true;
                        }
                        mySeatIndex = n_pos;
                    }
                }
                for (int n_pos = 0; n_pos < TableRules.GetWaitCode(); n_pos++)
                {
                    if (Seats[n_pos] != null)
                    {
                        // On a closed 6-seat table with the user in slot 4, slot 0 gets -4 + 6 = 2
                        // and slot 5 gets 1.
                        int n = n_pos - youAbsPos;
                        if (n < 0)
                        {
                            n = (TableRules.IsClosed ? 6 : 9) + n;
                        }
                        Seats[n_pos].TablePosition = n;
                    }
                }
            }
        }

        /// <summary>
        /// True for two or more seats whose status is not NoPlayer; every slot is read, so none may
        /// be null.
        /// </summary>
        public bool HasEnoughPlayers()
        {
            int i = 0;
            foreach (var ply in Seats)
            {
                if (ply.Status != PlayerStatus.NoPlayer)
                {
                    i++;
                }
            }
            return i >= 2;
        }

        /// <summary>
        /// Entries map to seats by index: -1 means no player, and any other value is cast to
        /// PlayerStatus.
        /// </summary>
        public void SetPlayerStatuses(int[] n_playerstatus)
        {
            for (int i = 0; i < n_playerstatus.Length; i++)
            {
                if (Seats[i] != null)
                {
                    if(n_playerstatus[i] == -1) {
                        Seats[i].Status = PlayerStatus.NoPlayer;
                    } else {
                        Seats[i].Status = (PlayerStatus)n_playerstatus[i];
                    }
                    // A fold resets the action code to 0, the same code SetActionByUser stores for
                    // a fold.
                    if (Seats[i].Status == PlayerStatus.Fold)
                    {
                        Seats[i].ActionCode = 0;
                    }
                    // The raw code 8 also marks the seat as having acted; nothing in this method
                    // sets the flag back to false.
                    if (n_playerstatus[i] == 8)
                    {
                        Seats[i].HasActed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first seat holding that user index.
        /// </summary>
        public void SetStatusByUser(int userIdx, PlayerStatus value)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].Status = value;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The array setters that follow map entry i to Seats[i], so the packet array must not be
        /// longer than Seats.
        /// </summary>
        public void SetSeatScores(int[] n_bettingData)
        {
            for (int i = 0; i < n_bettingData.Length; i++)
            {
                if (Seats[i] != null)
                {
                    Seats[i].Score = n_bettingData[i];
                }
            }
        }

        /// <summary>
        /// Any non-zero byte marks the seat as having acted and 0 clears the mark;
        /// SetSeatFlagsFromInts does the same with ints.
        /// </summary>
        public void SetSeatFlags(byte[] n_bettingData)
        {
            for (int i = 0; i < n_bettingData.Length; i++)
            {
                if (Seats[i] != null)
                {
                    Seats[i].HasActed = n_bettingData[i] == 0 ? false : true;
                }
            }
        }

        public void SetSeatFlagsFromInts(int[] n_bettingData)
        {
            for (int i = 0; i < n_bettingData.Length; i++)
            {
                if (Seats[i] != null)
                {
                    Seats[i].HasActed = n_bettingData[i] == 0 ? false : true;
                }
            }
        }

        /// <summary>
        /// Entry i's ArrayCard becomes the Cards of Seats[i], copied into ints; null slots are
        /// skipped.
        /// </summary>
        public void SetSeatCards(gd.struct_card[] n_playerCards)
        {
            for (int i = 0; i < n_playerCards.Length; i++)
            {
                if (Seats[i] != null)
                {
                    Seats[i].SetHandCards(n_playerCards[i].ArrayCard);
                }
            }
        }

        /// <summary>
        /// There is no null check here, so every slot up to the array length must hold a seat.
        /// </summary>
        public void SetSeatChips(long[] n_MoneyData)
        {
            for (int i = 0; i < n_MoneyData.Length; i++)
            {
                Seats[i].Money = n_MoneyData[i];
            }
        }

        /// <summary>
        /// Unlike SetStatusByUser, this doesn't stop at the first match, so every seat holding that
        /// user index is updated.
        /// </summary>
        public void SetChipsByUser(int userIdx, long n_Money)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].Money = n_Money;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites table money by index without a null check; AddSeatMoney is the variant that
        /// adds.
        /// </summary>
        public void SetSeatTableMoney(long[] n_MoneyData)
        {
            for (int i = 0; i < n_MoneyData.Length; i++)
            {
                Seats[i].TableMoney = n_MoneyData[i];
            }
        }

        /// <summary>
        /// TableMoney becomes the base value plus the addition, and a positive addition also marks
        /// the seat Playing. Base 1000 and addition 500 give 1500 and Playing, while an addition of
        /// 0 keeps the status. Both arrays must be at least as long as target.
        /// </summary>
        public void AddSeatMoney(long[] target, long[] n_MoneyData)
        {
            for (int i = 0; i < target.Length; i++)
            {
                Seats[i].TableMoney = target[i] + n_MoneyData[i];
                if (n_MoneyData[i] > 0)
                {
                    Seats[i].Status = PlayerStatus.Playing;
                }
            }
        }

        public void SetTableMoneyByUser(int userIdx, long n_Money)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].TableMoney = n_Money;
                    }
                }
            }
        }

        /// <summary>
        /// PanWager holds the amount of the seat's last action, as SetAction passes it.
        /// </summary>
        public void SetPanMoneyByUser(int userIdx, long n_Money)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].PanWager = n_Money;
                    }
                }
            }
        }

        /// <summary>
        /// n_Pos is compared with UserIdx, so it is a user index. Side 3 with result type 0 stores
        /// code 9. Otherwise the side itself is stored, and side 0 also marks the seat folded,
        /// which keeps that seat's chips out of the pot levels in CalcSidePot.
        /// </summary>
        public void SetActionByUser(int n_Pos, int n_Side, byte resultType)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == n_Pos)
                    {
                        if (n_Side == 3 && resultType == 0)
                        {
                            Seats[i].ActionCode = 9;
                        }
                        else
                        {
                            Seats[i].ActionCode = n_Side;
                            if (n_Side == 0)
                            {
                                Seats[i].Status = PlayerStatus.Fold;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A positive entry sets IsDealer and anything else clears it; every slot must hold a seat.
        /// </summary>
        public void SetSeatDealerFlags(int[] n_PlayerBounsList)
        {
            for (int i = 0; i < n_PlayerBounsList.Length; i++)
            {
                if (n_PlayerBounsList[i] > 0)
                {
                    Seats[i].IsDealer = true;
                }
                else
                {
                    Seats[i].IsDealer = false;
                }
            }
        }

        /// <summary>
        /// Only the seats holding userIdx keep the button flag; every other non-null seat loses it.
        /// </summary>
        public void SetButtonByUser(int userIdx, long n_JackPotMoney)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].IsDealerButton = true;
                    }
                    else
                    {
                        Seats[i].IsDealerButton = false;
                    }
                }
            }
        }

        /// <summary>
        /// The big blind flag works like the button flag: it is set on the user's seats and cleared
        /// on all others.
        /// </summary>
        public void SetBigBlindByUser(int userIdx, long n_JackPotMoney)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].IsBigBlind = true;
                    }
                    else
                    {
                        Seats[i].IsBigBlind = false;
                    }
                }
            }
        }

        /// <summary>
        /// Bet and cap get the same value for each seat.
        /// </summary>
        public void SetSeatBets(long[] n_SideBetData)
        {
            for (int i = 0; i < n_SideBetData.Length; i++)
            {
                Seats[i].BetAmount = n_SideBetData[i];
                Seats[i].BetCap = n_SideBetData[i];
            }
        }

        /// <summary>
        /// Bets are per seat, but one cap is shared by every seat in the array.
        /// </summary>
        public void SetSeatBetsWithValue(long[] n_SideBankData, long n_sideWinAmount)
        {
            for (int i = 0; i < n_SideBankData.Length; i++)
            {
                Seats[i].BetAmount = n_SideBankData[i];
                Seats[i].BetCap = n_sideWinAmount;
            }
        }

        /// <summary>
        /// The cap array must be at least as long as the bet array.
        /// </summary>
        public void SetSeatBetPairs(long[] n_BetData, long[] n_CapData)
        {
            for (int i = 0; i < n_BetData.Length; i++)
            {
                Seats[i].BetAmount = n_BetData[i];
                Seats[i].BetCap = n_CapData[i];
            }
        }

        /// <summary>
        /// Every seat holding that user index gets both values.
        /// </summary>
        public void SetBetByUser(int userIdx, long n_Bet, long n_Cap)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].BetAmount = n_Bet;
                        Seats[i].BetCap = n_Cap;
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes the per-hand stakes that CollectBets adds to. It scans GetWaitCode() slots
        /// without a null check.
        /// </summary>
        public void ClearSeatStakes()
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                Seats[i].StakeAmount = 0;
            }
        }

        /// <summary>
        /// Overwrites stakes rather than adding to them; a positive stake marks the seat Playing.
        /// </summary>
        public void SetSeatStakes(long[] n_ParityData)
        {
            for (int i = 0; i < n_ParityData.Length; i++)
            {
                Seats[i].StakeAmount = n_ParityData[i];
                if (n_ParityData[i] > 0)
                {
                    Seats[i].Status = PlayerStatus.Playing;
                }
            }
        }

        /// <summary>
        /// Sums the TableMoney of every other seat whose Status equals the enum's default value;
        /// each scanned slot must hold a seat.
        /// </summary>
        public long SumOpponentsMoney(int userIdx)
        {
            long sum = 0;
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i].UserIdx != userIdx && Seats[i].Status == default(PlayerStatus))
                {
                    sum += Seats[i].TableMoney;
                }
            }
            return sum;
        }

        /// <summary>
        /// -1 is the no-action code, the same value the PlayerSeat constructor sets.
        /// </summary>
        public void ClearSeatActions()
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    Seats[i].ActionCode = -1;
                }
            }
        }

        /// <summary>
        /// Starts from five empty slots on each call, so earlier cards are dropped; more than five
        /// bytes do not fit the board.
        /// </summary>
        public void SetCommunityCardsFromBytes(byte[] n_CommunityData)
        {
            CommunityCards = new int[] { -1, -1, -1, -1, -1 };
            for (int i = 0; i < n_CommunityData.Length; i++)
            {
                CommunityCards[i] = n_CommunityData[i];
            }
        }

        public void MergeCommunityCards(int[] n_CommunityData)
        {
            // Only empty (-1 or 0) slots take the incoming card, so cards known from before the
            // call are kept.
            if (CommunityCards == null)
                CommunityCards = new int[] { -1, -1, -1, -1, -1 };
            for (int i = 0; i < n_CommunityData.Length; i++)
            {
                if (CommunityCards[i] == -1 || CommunityCards[i] == 0)
                    CommunityCards[i] = n_CommunityData[i];
            }
        }

        /// <summary>
        /// Puts the card into the first empty slot, -1 or 0, and drops it when all five slots are
        /// full. For example [12, 30, -1, -1, -1] plus 7 becomes [12, 30, 7, -1, -1].
        /// </summary>
        public void AddCommunityCard(int n_CommunityData)
        {
            if(CommunityCards == null)
                CommunityCards = new int[] { -1, -1, -1, -1, -1 };
            for (int i = 0; i < CommunityCards.Length; i++)
            {
                if (CommunityCards[i] == -1 || CommunityCards[i] == 0)
                {
                    CommunityCards[i] = n_CommunityData;
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the bytes into a new int array of the same length.
        /// </summary>
        public void SetSharedCards(byte[] n_MyCardData)
        {
            SharedCards = new int[n_MyCardData.Length];
            for (int i = 0; i < n_MyCardData.Length; i++)
            {
                SharedCards[i] = n_MyCardData[i];
            }
        }

        /// <summary>
        /// -1 leaves the current acting seat as it is. Otherwise the acting seat is cleared and the
        /// last matching seat wins. No match leaves it null and logs the user index.
        /// </summary>
        public void SelectActingSeat(int n_userIdx) {
            if (n_userIdx == -1) {
                return;
            }
            ActingSeat = null;
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == n_userIdx)
                    {
                        ActingSeat = Seats[i];
                    }
                }
            }
            if (ActingSeat == null) {
                HoldemUtility.NoOpTaggedLogD(App.Resources.StringTable.GetText8891(), App.Resources.StringTable.GetText8892() + n_userIdx.ToString(), true);
            }
        }

        /// <summary>
        /// TurnDetail takes the two values in order as ToCall and MinRaise; UpdateRoomStatus reads
        /// them for MyTurn.
        /// </summary>
        public void SetCurrentTurn(int smallBlind, int currentBettingIdx) {
            TurnDetail = new TurnInfo(smallBlind, currentBettingIdx);
        }

        public void SetEmoticonByUser(int userIdx, EmoticonData n_EmoticonData)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].Emoticon = n_EmoticonData;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each seat's result from five arrays indexed like Seats, so every array must be at
        /// least as long as Seats and no slot may be null. Then it groups the seats by HandRank.
        /// </summary>
        public void ComputeWinners(long[] nWinAmount, long[] nRake, struct_finish_result[] nArrayCard, int[] nJokbo, int[] nWinLose) {
            PlayersByRank = new Dictionary<int, List<PlayerSeat>>();
            Winners = new List<PlayerSeat>();
            RankLevels = new List<int>();
            int cnt = 0;
            foreach (PlayerSeat ply in Seats) {
                ply.HandCards = nArrayCard[cnt].ArrayCard;
                ply.HandRank = nJokbo[cnt];
                ply.WinAmount = nWinAmount[cnt];
                ply.PotContribution = nRake[cnt];
                ply.CardRank = nWinLose[cnt];
                cnt++;
            }
            foreach (PlayerSeat ply in Seats) {
                // A seat is grouped when it has a positive PotContribution, or when it has
                // HandRank 1 and won nothing.
                if (ply.PotContribution > 0 || (ply.HandRank == 1 && ply.WinAmount == 0)) {
                    if (PlayersByRank.ContainsKey(ply.HandRank) == false) {
                        PlayersByRank.Add(ply.HandRank, new List<PlayerSeat>());
                        PlayersByRank[ply.HandRank].Add(ply);

                        // Only the first seat of each rank adds that rank, so RankLevels holds
                        // each rank once.
                        RankLevels.Add(ply.HandRank);
                    } else {
                        PlayersByRank[ply.HandRank].Add(ply);
                    }
                }
            }
            RankLevels.Sort();

            // 1000 is the starting minimum, so with no grouped seat MinRound and CurrentRound stay
            // 1000. MaxRound starts from its current value, which PrepareFinish and ResetTable set
            // to -1. Ranks 3, 1, 3 give RankLevels [1, 3], MinRound 1 and MaxRound 3.
            MinRound = 1000;
            foreach (int key in PlayersByRank.Keys) {
                if (MinRound > key) {
                    MinRound = key;
                }
                if (MaxRound < key) {
                    MaxRound = key;
                }
            }
            CurrentRound = MinRound;
        }

        /// <summary>
        /// Reuses one TurnRequest. ReplaceRequest leaves CanAct alone, so it is set true here to
        /// match the constructor. HeroFlag is 1 only when the prompt is for the local seat, and 0
        /// otherwise or when MySeat is null.
        /// </summary>
        public void SetTurnRequest(int userIdx, int[] actions, long[] amounts, long timeLimit) {
            if (CurrentTurn == null) {
                CurrentTurn = new TurnRequest(userIdx, actions, amounts, timeLimit);
            } else {
                CurrentTurn.ReplaceRequest(userIdx, actions, amounts, timeLimit);
                CurrentTurn.CanAct = true;
            }
            CurrentTurn.HeroFlag = 0;
            if (MySeat == null) {
                return;
            }
            if (MySeat.UserIdx == userIdx) {
                CurrentTurn.HeroFlag = 1;
            }
        }

        /// <summary>
        /// On reuse only the user and CanAct change, so the allowed actions and amounts of the
        /// previous prompt stay. HeroFlag follows the same rule as in SetTurnRequest.
        /// </summary>
        public void SetTurnRequestFlag(int userIdx, bool isVisible) {
            if (CurrentTurn == null) {
                CurrentTurn = new TurnRequest(userIdx, isVisible);
            } else {
                CurrentTurn.RenewRequest(userIdx, isVisible);
            }
            CurrentTurn.HeroFlag = 0;
            if (MySeat == null) {
                return;
            }
            if (MySeat.UserIdx == userIdx) {
                CurrentTurn.HeroFlag = 1;
            }
        }

        public bool IsRoomMoving; // 방 이동 중
        public bool IsInGame;
        public bool IsBeforeStart; // 게임 시작 전 (앉으면 Waiting)
        public bool BigBlindStandBy;
        public int ReservedSeat;
        public int RoomOption;
        public int ReturnedUserIdx;
        public int GameNo;
        public int HandNo;
        public int FinishInfo;
        public int ResultData;
        public int[] ShowdownWinners;
        public long[] ShowdownResults;
        public long[] Pots;
        public long n64GetMoneyInfo;
        public long n64AddOnMoney;
        public long[] addOnInfo;
        public bool bGameInitReceived;
        public long Is_RunningHand;
        public long RoundMaxBettingMoney;
        public long AddOnCommunityBet;
        public bool IsRoundActive;
        public long WinLoseMoney;
        public long tournamentMoney;
        public long tournamentMinBuyChip;
        public long n64PlayTime;

        /// <summary>
        /// The dealer is the seat index stored through ActiveSeatPos; -1 (after ResetTable) means
        /// there is none.
        /// </summary>
        public bool HasDealer()
        {
            return activeSeatIndex != -1;
        }

        /// <summary>
        /// Keeps the pot list and puts its sum into TotalPot, which the raise presets read.
        /// </summary>
        public void SetPots(long[] n_PotData)
        {
            // Pots keeps the same array, and a null list gives TotalPot 0. Pots of 300 and 400
            // give 700.
            Pots = n_PotData;
            long sum = 0;
            if (n_PotData != null)
            {
                for (int i = 0; i < n_PotData.Length; i++)
                {
                    sum += n_PotData[i];
                }
            }
            TotalPot = (int)sum;
        }

        /// <summary>
        /// Adds each seat's collected bet to its stake for the hand, then takes the new pot list.
        /// </summary>
        public void CollectBets(long[] n_CollectData, long[] n_PotData)
        {
            // Stops at the shorter of the collect array and Seats and skips null slots. A stake of
            // 100 plus 50 collected gives 150.
            if (n_CollectData != null)
            {
                for (int i = 0; i < n_CollectData.Length && i < Seats.Length; i++)
                {
                    if (Seats[i] != null)
                    {
                        Seats[i].StakeAmount += n_CollectData[i];
                    }
                }
            }
            SetPots(n_PotData);
        }

        /// <summary>
        /// Run before a finish is applied: betting is over and the last pot id is cleared, as
        /// ComputeWinners expects.
        /// </summary>
        public void PrepareFinish()
        {
            IsBettingClosed = true;
            MaxRound = -1;
        }

        /// <summary>
        /// Add-on money of each seat, indexed like Seats. Kept here rather than on the seats,
        /// because the tournament sends it at game init, before any seat is rebuilt.
        /// </summary>
        public long[] AddOnMoneys;

        /// <summary>
        /// Takes a tournament blind level: [0] small blind, [1] big blind, [2] ante.
        /// </summary>
        public void UpdateBlind(long[] n_BlindData)
        {
            // Needs at least three entries. RoomSettings is created on first read, so this also
            // works right after ResetAll. The new ante moves GetMinBet and GetMaxBet whenever the
            // room rules give no fixed limits.
            RoomSettings.SmallBlind = n_BlindData[0];
            RoomSettings.BigBlind = n_BlindData[1];
            RoomSettings.Ante = n_BlindData[2];
        }

        public void SetAddOnMoney(long[] n_AddOnData)
        {
            // Keeps the packet array itself, which IncreaseAddOnMoney then changes in place.
            AddOnMoneys = n_AddOnData;
        }

        /// <summary>
        /// Adds an add-on (or rebuy, re-entry) amount to the add-on money of the seat holding
        /// userIdx. A user without a seat changes nothing.
        /// </summary>
        public void IncreaseAddOnMoney(int userIdx, long n_Money)
        {
            // Without an add-on array, one sized to Seats is created. Only the first matching seat
            // is changed.
            if (Seats == null)
            {
                return;
            }
            if (AddOnMoneys == null)
            {
                AddOnMoneys = new long[Seats.Length];
            }
            for (int i = 0; i < Seats.Length && i < AddOnMoneys.Length; i++)
            {
                if (Seats[i] != null && Seats[i].UserIdx == userIdx)
                {
                    AddOnMoneys[i] += n_Money;
                    return;
                }
            }
        }

        /// <summary>
        /// Per-seat game state of a tournament table, as PlayerStatus codes (-1 = empty seat, as in
        /// SetPlayerStatuses). Before any seat exists there is nothing to apply it to.
        /// </summary>
        public void TournamentGameInfo(int[] n_GameInfo)
        {
            if (Seats == null)
            {
                return;
            }
            SetPlayerStatuses(n_GameInfo);
        }

        /// <summary>
        /// Takes each seat's total chips in the pot (indexed like Seats) and splits them into the
        /// main pot and side pots. Every distinct amount of a seat still in the hand closes one
        /// pot; a pot holds, from every seat, the part of its chips between the previous level and
        /// this one. Chips of folded seats above the highest level go to the last pot. For
        /// example 100, 300, 300 gives the pots 300 and 400.
        /// </summary>
        public void CalcSidePot(long[] n_SidePotData)
        {
            // With a fold: 100 folded against 200 and 500 gives levels 200 and 500 and pots 500
            // and 300. With 400 folded against 200 and 200, the only level is 200, the pot is 600,
            // and the 200 above it joins that pot for 800. If no seat still in the hand has chips,
            // all chips form one pot; all zeros give no pot.
            PotShares = n_SidePotData;
            List<long> levels = new List<long>();
            for (int i = 0; i < n_SidePotData.Length; i++)
            {
                if (n_SidePotData[i] <= 0)
                {
                    continue;
                }
                if (Seats != null && i < Seats.Length && Seats[i] != null && Seats[i].Status == PlayerStatus.Fold)
                {
                    continue;
                }
                // Equal amounts give a single level, so those seats close the same pot.
                if (levels.Contains(n_SidePotData[i]) == false)
                {
                    levels.Add(n_SidePotData[i]);
                }
            }
            levels.Sort();

            List<long> pots = new List<long>();
            long prevLevel = 0;
            foreach (long level in levels)
            {
                long pot = 0;
                for (int i = 0; i < n_SidePotData.Length; i++)
                {
                    if (n_SidePotData[i] > prevLevel)
                    {
                        pot += Math.Min(n_SidePotData[i], level) - prevLevel;
                    }
                }
                pots.Add(pot);
                prevLevel = level;
            }
            long rest = 0;
            for (int i = 0; i < n_SidePotData.Length; i++)
            {
                if (n_SidePotData[i] > prevLevel)
                {
                    rest += n_SidePotData[i] - prevLevel;
                }
            }
            if (rest > 0)
            {
                if (pots.Count > 0)
                {
                    pots[pots.Count - 1] += rest;
                }
                else
                {
                    pots.Add(rest);
                }
            }
            SetPots(pots.ToArray());
        }

        /// <summary>
        /// Board cards of a running hand from a card list: the first count entries are read, and
        /// each real card (above 0) fills the next empty board slot.
        /// </summary>
        public void SetCardList(byte[] n_CardData, int count)
        {
            // The board is rebuilt from scratch, and count is capped by the array length. Entries
            // of 0 are skipped rather than placed, so they leave no gaps.
            CommunityCards = new int[] { -1, -1, -1, -1, -1 };
            for (int i = 0; i < count && i < n_CardData.Length; i++)
            {
                if (n_CardData[i] > 0)
                {
                    AddCommunityCard(n_CardData[i]);
                }
            }
        }

        /// <summary>
        /// Current bets of a running hand as two parallel lists: the user index of each bettor
        /// (0 = unused entry, as an empty seat's UserIdx) and that user's bet this round.
        /// </summary>
        public void SetPlayerBetMoney(int[] n_UserList, long[] n_BetData)
        {
            // Each bet is written as both the bet and the cap. Pairs past the shorter list are
            // ignored, and with no seat array nothing changes.
            if (Seats == null)
            {
                return;
            }
            for (int i = 0; i < n_UserList.Length && i < n_BetData.Length; i++)
            {
                if (n_UserList[i] != 0)
                {
                    SetBetByUser(n_UserList[i], n_BetData[i], n_BetData[i]);
                }
            }
        }

        /// <summary>
        /// Seats waiting to leave the table (a positive count of hands) are shown as away.
        /// </summary>
        public void SetExitWaitingHands(int[] n_ExitData)
        {
            if (Seats == null)
            {
                return;
            }
            for (int i = 0; i < n_ExitData.Length && i < Seats.Length; i++)
            {
                if (Seats[i] != null)
                {
                    // A value of 0 or less clears the away flag, so each call restates the flag
                    // for every listed seat.
                    Seats[i].IsSitOut = n_ExitData[i] > 0;
                }
            }
        }

        /// <summary>
        /// Every seat holding that user index gets the count.
        /// </summary>
        public void SetAddOnCount(int userIdx, int n_Count)
        {
            for (int i = 0; i < TableRules.GetWaitCode(); i++)
            {
                if (Seats[i] != null)
                {
                    if (Seats[i].UserIdx == userIdx)
                    {
                        Seats[i].AddOnCount = n_Count;
                    }
                }
            }
        }

        /// <summary>
        /// The packet carries no result type, so the raise-as-bet code (9) of SetActionByUser is
        /// never chosen here.
        /// </summary>
        public void SetLastAction(int userIdx, int n_Action)
        {
            // -1 changes nothing, not even LastActionSeat. Unlike SetAction, this neither counts
            // the action nor sets PanWager.
            if (userIdx == -1)
            {
                return;
            }
            LastActionSeat = userIdx;
            SetActionByUser(userIdx, n_Action, 1);
        }

        /// <summary>
        /// Records one betting action: the action code on the seat and the amount of this action.
        /// </summary>
        public void SetAction(int userIdx, int n_Action, long n_ActionMoney)
        {
            // ActionCount grows by one per call, and only ResetTable sets it back to 0.
            LastActionSeat = userIdx;
            ActionCount++;
            SetActionByUser(userIdx, n_Action, 1);
            SetPanMoneyByUser(userIdx, n_ActionMoney);
        }

        /// <summary>
        /// Builds the turn prompt from the betting packet. AllowedActions are fold, check, call
        /// and raise (1 = raise, 2 = all-in only); AllowedAmounts [2] is the call and [3] the
        /// raise ceiling; the last value is the total the seat has to match.
        /// </summary>
        public void SetBettingInfo(int userIdx, long n_CallAmount, long n_MinRaise, long n_MaxRaise)
        {
            // Call 0 with minimum 200 and maximum 1000 gives actions [1, 1, 0, 1]. Call 300 with
            // minimum and maximum both 500 gives [1, 0, 1, 2], all-in only. A maximum of 0 leaves
            // raise at 0.
            SelectActingSeat(userIdx);
            int[] actions = new int[4];
            long[] amounts = new long[4];
            actions[0] = 1;
            actions[1] = n_CallAmount == 0 ? 1 : 0;
            actions[2] = n_CallAmount > 0 ? 1 : 0;
            if (n_MaxRaise > 0)
            {
                actions[3] = n_MaxRaise > n_MinRaise ? 1 : 2;
            }
            // amounts[0] stays 0, since fold needs no amount.
            amounts[1] = n_MinRaise;
            amounts[2] = n_CallAmount;
            amounts[3] = n_MaxRaise;
            // 200 already in the seat's BetCap and 300 to call give 500. When no acting seat is
            // found, the value is the call alone.
            long myBet = ActingSeat == null ? 0 : ActingSeat.BetCap;
            SetTurnRequest(userIdx, actions, amounts, myBet + n_CallAmount);
        }

        /// <summary>
        /// Stage of the hand from the round code (2 is the preflop, as RecvGamePreFlop sets it).
        /// </summary>
        public eProgressGame progressGame
        {
            // 3 is the flop and 4 the turn. 2 or lower, including 0 after ResetTable, is the
            // preflop, and 5 or more is the river.
            get
            {
                switch (ShowdownCount)
                {
                    case 3:
                        return eProgressGame.Flop;
                    case 4:
                        return eProgressGame.Turn;
                    default:
                        if (ShowdownCount <= 2)
                        {
                            return eProgressGame.Preflop;
                        }
                        return eProgressGame.River;
                }
            }
        }

        /// <summary>
        /// Number of server requests a rebuy choice sends: the rebuy itself, plus the choice
        /// request when the local seat has no table money left.
        /// </summary>
        public int GetRequestSettingCount()
        {
            // With no local seat the count is 1.
            if (MySeat != null && MySeat.TableMoney == 0)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Hand level of a rank code, by the same index GetStreetNameFor names (0 high card to 9
        /// royal straight flush).
        /// </summary>
        public eHandLV checkHand(int n)
        {
            // 13 converts to 9, the royal straight flush. 12 and 11 convert to 8, the straight
            // flush. 6 and 7 convert to 4, the straight. Codes that convert to 0 or to anything
            // outside 1 to 9, such as -1, give high card.
            switch (ConvertStreetIndex(n))
            {
                case 1:
                    return eHandLV.OnePair;
                case 2:
                    return eHandLV.TwoPair;
                case 3:
                    return eHandLV.Trip;
                case 4:
                    return eHandLV.Straight;
                case 5:
                    return eHandLV.Flush;
                case 6:
                    return eHandLV.FullHouse;
                case 7:
                    return eHandLV.Quad;
                case 8:
                    return eHandLV.StraightFlush;
                case 9:
                    return eHandLV.RoyalStraightFlush;
                default:
                    return eHandLV.HighCard;
            }
        }

    }
}
/// <summary>
/// One seat's state. A seat with UserIdx 0 is empty. The constructor copies the server's player
/// info, and Data_Holdem's setters change the per-hand fields in place.
/// </summary>
public class PlayerSeat
{
    /// <summary>
    /// View position counted from the reference seat by Data_Holdem; -1 only during a recompute.
    /// </summary>
    public int TablePosition;
    public int SeatSlot;
    public int WinCount; // 이긴 판수
    public int LoseCount; // 진 판수
    public long TableMoney; // 테이블 금액
    /// <summary>
    /// Amount of the seat's last action, from SetAction.
    /// </summary>
    public long PanWager;
    public long PanMoney = 0; // 팬데이터 머니
    /// <summary>
    /// BetAmount and BetCap are set together by Data_Holdem's bet setters; BetCap plus the call is
    /// the total a prompt asks the seat to match.
    /// </summary>
    public long BetAmount;
    public long BetCap;
    /// <summary>
    /// Chips this seat put in during the hand: CollectBets adds to it, SetSeatStakes overwrites it
    /// and ClearSeatStakes zeroes it.
    /// </summary>
    public long StakeAmount = 0;
    public int RoomNumber; // 입장 룸번호
    public int UserIdx; // 유저 인덱스
    public string Title;
    private string nick; // 닉네임
    private int nickColor; // 닉네임 color
    public int HandRank; // 족보
    public int DisplayPos;
    public TALRAREL.Data.AvatarType Avatar; // 아바타 (캐릭터)
    public int Level;
    public long Money; // 유저 소유금액
    public bool HasActed = false;
    public bool IsDisconnected;
    public int Score;
    public bool IsDealer;
    public bool IsDealerButton;
    public bool IsBigBlind;
    public bool IsSitOut;
    /// <summary>
    /// WinAmount and PotContribution come from ComputeWinners, where a positive PotContribution
    /// puts the seat into PlayersByRank.
    /// </summary>
    public long WinAmount;
    public long PotContribution;
    /// <summary>
    /// -1 means no action and 0 a fold; 9 comes from side 3 with result type 0, and other values
    /// are the side codes as received.
    /// </summary>
    public int ActionCode;
    public TALRAREL.Data.EmoticonData Emoticon; // 이모티콘 데이터
    /// <summary>
    /// Result cards written by ComputeWinners, kept apart from Cards.
    /// </summary>
    public byte[] HandCards = null;
    public int CardRank;
    public int AddOnCount;
    public bool m_bHaveData;
    public string GetNick() {
        return nick;
    }

    private gd.game_playerinfo sourceInfo;
    private gd.game_playerinfo emptyInfo;
    public TALRAREL.Data.PlayerStatus Status = TALRAREL.Data.PlayerStatus.NoPlayer; // 플레이상태
    public int[] Cards = new int[] { -1, -1 }; // 개인카드
    /// <summary>
    /// Replaces Cards with a new int array copied from the bytes, so a RoomState snapshot holding
    /// the old array keeps the old cards.
    /// </summary>
    public void SetCards(byte[] n_userCardData)
    {
        Cards = new int[n_userCardData.Length];
        for (int i = 0; i < n_userCardData.Length; i++)
        {
            Cards[i] = n_userCardData[i];
        }
    }

    /// <summary>
    /// Same copy as SetCards; SetSeatCards calls this one.
    /// </summary>
    public void SetHandCards(byte[] n_userCardData)
    {
        Cards = new int[n_userCardData.Length];
        for (int i = 0; i < n_userCardData.Length; i++)
        {
            Cards[i] = n_userCardData[i];
        }
    }
    public PlayerSeat()
    {
    }

    public void ApplyCards(byte[] n_userCardData)
    {
        Cards = new int[n_userCardData.Length];
        for (int i = 0; i < n_userCardData.Length; i++)
        {
            Cards[i] = n_userCardData[i];
        }
    }
    public void LoadCards(byte[] n_userCardData)
    {
        Cards = new int[n_userCardData.Length];
        for (int i = 0; i < n_userCardData.Length; i++)
        {
            Cards[i] = n_userCardData[i];
        }
    }
    public void StoreCards(byte[] n_userCardData)
    {
        Cards = new int[n_userCardData.Length];
        for (int i = 0; i < n_userCardData.Length; i++)
        {
            Cards[i] = n_userCardData[i];
        }
    }
    /// <summary>
    /// Wraps the nick between two string-table pieces and adds a piece chosen by nickColor 0 to 3;
    /// other values add none. A nick longer than 10 characters keeps only its first 9, so an
    /// 11-character nick shows 9.
    /// </summary>
    public string GetDisplayName()
    {
        string str = App.Resources.StringTable.GetText8870();
        string str2 = App.Resources.StringTable.GetString124();
        if (nickColor == 0)
        {
            str = str + App.Resources.StringTable.GetText8871();
        }
        else if (nickColor == 1)
        {
            str = str + App.Resources.StringTable.GetText8872();
        }
        else if (nickColor == 2)
        {
            str = str + App.Resources.StringTable.GetText8873();
        }
        else if (nickColor == 3)
        {
            str = str + App.Resources.StringTable.GetText8874();
        }
        if (nick.Length > 10)
        {
            return str + nick.Substring(0, 9) + str2;
        }
        return str + nick + str2;
    }
    /// <summary>
    /// Same layout with other pieces; a nick longer than 82 characters keeps its first 73.
    /// </summary>
    public string GetLongDisplayName()
    {
        string str = App.Resources.StringTable.GetText8893();
        string str2 = App.Resources.StringTable.GetText8894();
        if (nickColor == 0)
        {
            str = str + App.Resources.StringTable.GetText8895();
        }
        else if (nickColor == 1)
        {
            str = str + App.Resources.StringTable.GetText8896();
        }
        else if (nickColor == 2)
        {
            str = str + App.Resources.StringTable.GetText8897();
        }
        else if (nickColor == 3)
        {
            str = str + App.Resources.StringTable.GetText8898();
        }
        if (nick.Length > 82)
        {
            return str + nick.Substring(0, 73) + str2;
        }
        return str + nick + str2;
    }

    /// <summary>
    /// Rebuilds the seat from the stored player info, so fields changed since construction come
    /// back from that info. It then copies the view position, status, bet and cap. Cards is the
    /// same array object, not a copy, and a stored UserIdx of 0 makes it build from emptyInfo
    /// instead.
    /// </summary>
    public PlayerSeat CloneForSeat() {
        PlayerSeat ply = null;
        if (sourceInfo.UserIdx != 0) {
            ply = new PlayerSeat(sourceInfo) {
                TablePosition = TablePosition,
                Status = Status,
                BetAmount = BetAmount,
                BetCap = BetCap,
                Cards = Cards,
            };
        } else {
            ply = new PlayerSeat(emptyInfo) {
                TablePosition = TablePosition,
                Status = Status,
                BetAmount = BetAmount,
                BetCap = BetCap,
                Cards = Cards,
            };
        }
        return ply;
    }

    /// <summary>
    /// Every seat starts as NoPlayer, with no action and two -1 cards, whatever the info holds;
    /// status arrives later through SetPlayerStatuses, AddSeatMoney or SetSeatStakes. The info is
    /// kept for CloneForSeat and DuplicateSeat.
    /// </summary>
    public PlayerSeat(gd.game_playerinfo _playerinfo)
    {
        WinCount = _playerinfo.Win;
        LoseCount = _playerinfo.Lose;
        PanMoney = _playerinfo.PanMoney;
        TableMoney = _playerinfo.TableMoney;
        PanMoney = _playerinfo.PanMoney;
        RoomNumber = _playerinfo.RoomNo;
        UserIdx = _playerinfo.UserIdx;
        nick = _playerinfo.Nick;
        nickColor = _playerinfo.NickColor;
        Avatar = (TALRAREL.Data.AvatarType)_playerinfo.Avata;
        Money = _playerinfo.Money;
        Status = TALRAREL.Data.PlayerStatus.NoPlayer;
        ActionCode = -1;
        Cards = new int[] { -1, -1 };
        if (_playerinfo.UserIdx == 0)
        {
            Status = TALRAREL.Data.PlayerStatus.NoPlayer;
        }
        sourceInfo = _playerinfo;
    }

    /// <summary>
    /// Builds the same copy as CloneForSeat.
    /// </summary>
    public PlayerSeat DuplicateSeat() {
        PlayerSeat ply = null;
        if (sourceInfo.UserIdx != 0) {
            ply = new PlayerSeat(sourceInfo) {
                TablePosition = TablePosition,
                Status = Status,
                BetAmount = BetAmount,
                BetCap = BetCap,
                Cards = Cards,
            };
        } else {
            ply = new PlayerSeat(emptyInfo) {
                TablePosition = TablePosition,
                Status = Status,
                BetAmount = BetAmount,
                BetCap = BetCap,
                Cards = Cards,
            };
        }
        return ply;
    }
}
/// <summary>
/// The prompt for one seat. SetBettingInfo fills AllowedActions and AllowedAmounts in the order
/// fold, check, call, raise, and TimeLimit receives the total to match.
/// </summary>
public class TurnRequest
{
    public int UserIdx;
    public int HeroFlag; // 0:상대방, 1:나
    public int[] AllowedActions;
    public long[] AllowedAmounts;
    public bool CanAct;
    public long TimeLimit;
    public bool IsPassive;
    /// <summary>
    /// Of the constructors, only this one and the user-and-flag one set CanAct.
    /// </summary>
    public TurnRequest(int _Pos, int[] CardIdx, long[] _Money, long _MoneyPre)
    {
        UserIdx = _Pos;
        AllowedActions = CardIdx;
        AllowedAmounts = _Money;
        TimeLimit = _MoneyPre;
        CanAct = true;
    }
    public void UpdateRequest(int _Pos, bool _isVisible)
    {
        UserIdx = _Pos;
        CanAct = _isVisible;
    }
    public void UpdateRequestDetails(int _Pos, int[] CardIdx, long[] _Money, long _MoneyPre)
    {
        UserIdx = _Pos;
        AllowedActions = CardIdx;
        AllowedAmounts = _Money;
        TimeLimit = _MoneyPre;
    }
    /// <summary>
    /// Changes everything except CanAct and HeroFlag, which SetTurnRequest sets afterwards.
    /// </summary>
    public void ReplaceRequest(int _Pos, int[] CardIdx, long[] _Money, long _MoneyPre)
    {
        UserIdx = _Pos;
        AllowedActions = CardIdx;
        AllowedAmounts = _Money;
        TimeLimit = _MoneyPre;
    }
    public void RefreshRequest(int _Pos, bool _isVisible)
    {
        UserIdx = _Pos;
        CanAct = _isVisible;
    }
    /// <summary>
    /// Leaves AllowedActions, AllowedAmounts and TimeLimit as they were; SetTurnRequestFlag calls
    /// it on reuse.
    /// </summary>
    public void RenewRequest(int _Pos, bool _isVisible)
    {
        UserIdx = _Pos;
        CanAct = _isVisible;
    }
    public void ApplyRequest(int _Pos, int[] CardIdx, long[] _Money, long _MoneyPre)
    {
        UserIdx = _Pos;
        AllowedActions = CardIdx;
        AllowedAmounts = _Money;
        TimeLimit = _MoneyPre;
    }
    public void AssignRequest(int _Pos, bool _isVisible) {
        UserIdx = _Pos;
        CanAct = _isVisible;
    }
    /// <summary>
    /// Sets only IsPassive; UserIdx stays 0 and CanAct stays false.
    /// </summary>
    public TurnRequest(bool _isVisible)
    {
        IsPassive = _isVisible;
    }
    public void SetRequestFlag(int _Pos, bool _isVisible)
    {
        UserIdx = _Pos;
        CanAct = _isVisible;
    }
    /// <summary>
    /// Used by SetTurnRequestFlag for a first prompt, which leaves the action and amount arrays
    /// null.
    /// </summary>
    public TurnRequest(int _userIdx, bool _isVisible) {
        UserIdx = _userIdx;
        CanAct = _isVisible;
    }
}
/// <summary>
/// Filled by SetCurrentTurn; UpdateRoomStatus copies both values into the MyTurn snapshot.
/// </summary>
public class TurnInfo
{
    public int ToCall;
    public int MinRaise;
    public TurnInfo(int _smallBlind, int _currentBettingIdx) {
        ToCall = _smallBlind;
        MinRaise = _currentBettingIdx;
    }
}
public class BetRecord
{
    public int PlayerIdx;
    public int SeatNo;
    public long Amount;
    public byte Kind;
    public int Count;
    /// <summary>
    /// The constructor takes the values in the order of the fields.
    /// </summary>
    public BetRecord(int _idx, int _Pos, long _Money, byte _Kind, int _Idx)
    {
        PlayerIdx = _idx;
        SeatNo = _Pos;
        Amount = _Money;
        Kind = _Kind;
        Count = _Idx;
    }
}
public class StatusCode
{
    public byte Code;
    public int Value;
    public StatusCode(byte _type, int _Idx)
    {
        Code = _type;
        Value = _Idx;
    }
}

public class Tally
{
    public int Count;
    public long Total;
    public Tally()
    {
    }
}
/// <summary>
/// The constructor's second and third callbacks go to OnConfirm and OnSecondary and the fourth to
/// OnClose, so parameter order differs from field order. Any of them may stay null.
/// </summary>
public class DialogOptions
{
    public string Label;
    public UnityAction OnConfirm;
    public UnityAction OnClose;
    public UnityAction OnSecondary;
    public DialogOptions(string Msg, UnityAction Sucess = null, UnityAction Cancel = null, UnityAction Close = null)
    {
        Label = Msg;
        OnConfirm = Sucess;
        OnSecondary = Cancel;
        OnClose = Close;
    }
}
