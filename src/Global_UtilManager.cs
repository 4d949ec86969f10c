/*
 * Reacts to global events as a single hub. It tracks tournaments the user has joined that have not
 * yet started, runs one countdown coroutine per tournament, and joins or re-checks the room when
 * the countdown ends. Room info arrives through network callbacks and goes into tournamentList,
 * keyed by Idx. Each entry owns its timer coroutine, so that coroutine has to be stopped before
 * the entry is dropped. The same component shows one reusable web view behind a UI block, holds
 * back repeated relogin attempts per port, and offers countdown and repeat coroutines to other
 * code. Awake has to run before any of these events are dispatched, because it sets the singleton
 * and registers every listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TALRAREL.Network;
using TALRAREL.Data;
using Newtonsoft.Json.Linq;
using TALRAREL.Event;
using App.Resources;

//대기중 토너먼트 관리
//각 방별 시간 데이터 관리
//팝업
public class Global_UtilManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last instance to wake replaces any earlier one.
    /// </summary>
    private static Global_UtilManager instance;

    public static Global_UtilManager Instance
    {
        get
        {
            // Logs an error but still returns null before any instance has woken, so callers must
            // handle null.
            if(null == instance)
            {
                Debug.LogError(StringTable.GetString252());
            }
            return instance;
        }
    }
    /// <summary>
    /// Tournaments waiting to start, keyed by Idx. An entry is added only after its room info
    /// arrives, and each removal path stops its timerRoutine first or, on logout, stops all
    /// coroutines.
    /// </summary>
    private Dictionary<string, TournamentRoomInfo> tournamentList = new Dictionary<string, TournamentRoomInfo>();

    [SerializeField] private Transform uniWebview;
    [SerializeField] private Transform parent;

    private UniWebView webView;
    private Coroutine logoutRoutine;
    /// <summary>
    /// Ports whose relogin is in progress. Only the presence of a key is checked; the bool value is
    /// not read.
    /// </summary>
    private Dictionary<int, bool> reloginStatusList = new Dictionary<int, bool>();
    /// <summary>
    /// Set true when the view is shown and false when the page sends the matching message.
    /// IsWebViewOpen also requires the view to exist.
    /// </summary>
    public bool IsActiveWebView;
    /// <summary>
    /// Handlers get the remaining time by ref, so a handler can change the value the countdown
    /// continues from.
    /// </summary>
    public delegate void OnTimerEvent(ref TimeSpan time);
    /// <summary>
    /// Shared by every running timer. TimerCoroutine watches its whole-second part to shift those
    /// timers.
    /// </summary>
    private float timerAmount;

    void Awake()
    {
        instance = this;
        // Skips an Idx that is already tracked. OnTournamentRoomInfo checks again because two
        // fetches for the same Idx can be in flight at once.
        GlobalEventSystem.Instance.AddSecondaryListener2<TournamentRoomInfo>(eEventType.AddTournamentWaitList,(enMessage)=>
        {
            if(tournamentList.ContainsKey(enMessage.Idx)==false)
            {
                NetworkClient.Run(TextRequestRunner.FetchWithCallback(enMessage.Idx, enMessage.paid == 1 ? true : false, new OnResponseSuccess(OnTournamentRoomInfo), null));
            }
        });
        
        // Cancelling stops the countdown before the entry is dropped, so no timer keeps running
        // for a removed Idx.
        GlobalEventSystem.Instance.AddSecondaryListener3<string, int>(eEventType.TourCancleT2,(tournamentCode, buyin)=>
        {
            if(tournamentList.ContainsKey(tournamentCode))
            {
                if(null!=tournamentList[tournamentCode].timerRoutine)
                {
                    StopCoroutine(tournamentList[tournamentCode].timerRoutine);
                }
                tournamentList.Remove(tournamentCode);
            }
        });

        GlobalEventSystem.Instance.AddSecondaryListener2<string>(eEventType.ShowWebView, (url) =>
        {
            // The block goes up on every show. It comes down when the page sends the matching
            // message or when the view closes.
            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.MakeBlockT1, BlockEnum.WebView);

            // The view is created once and then reused, so the handlers below are attached only
            // once.
            if(webView == null)
            {
                webView = Instantiate(uniWebview, parent).GetComponent<UniWebView>();

                webView.OnMessageReceived += (view, message) =>
                {
                    // Only a message whose path equals this table string closes the web flow and
                    // resumes the lobby login routine.
                    if (message.Path.Equals(StringTable.GetString254()))
                    {
                        view.Hide();
                        IsActiveWebView = false;
                        GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.WebView);
                        NetworkClient.Run(NetworkRoutines.LobbyLoginSuccessRoutine());
                    }
                };

                webView.OnShouldClose += (view) =>
                {
                    GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.WebView);
                    // Returning true allows the view to close.
                    return true;
                };
            }
            webView.Load(url);
            webView.Show();
            IsActiveWebView = true;
        });

        GlobalEventSystem.Instance.AddSecondaryListener(eEventType.OnClickLogOut, OnClickLogOut);

        GlobalEventSystem.Instance.AddSecondaryListener2<RoomConfig>(eEventType.ReLoginTry, (enMessage) =>
        {
            // A port already retrying is ignored until ReLogin removes it.
            if (reloginStatusList.ContainsKey(enMessage.Port)) return;

            reloginStatusList.Add(enMessage.Port,true);
            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.MakeBlockT1, BlockEnum.TourRelogin);
            StartCoroutine(ReLogin(enMessage));
        });

        GlobalEventSystem.Instance.AddSecondaryListener(eEventType.UpdateTournamentList,
        () =>
        {
            // Requests both unopened-room lists, with arguments 0 and 1, and handles each reply in
            // NotifyTournamentSuccessResult.
            NetworkClient.Run(RequestFactory.Tournament_UnopenGameRoomList(0, new OnResponseSuccess(NotifyTournamentSuccessResult)));
            NetworkClient.Run(RequestFactory.Tournament_UnopenGameRoomList(1, new OnResponseSuccess(NotifyTournamentSuccessResult)));
        });
    }

    /// <summary>
    /// Registers a wait for each room where isjoin &gt; 0 and statusview is 0. An empty or
    /// unparseable reply does nothing, and RegisterTournamentWait skips rooms that are already
    /// tracked.
    /// </summary>
    private void NotifyTournamentSuccessResult(JToken token)
    {
        TourRoomListData[] RoomList = Global_Data.Function.ToObjectOrDefault<TourRoomListData[]>(token);
        if(RoomList == null || RoomList.Length==0)
        {
            return;
        }
        for (int i = 0; i<RoomList.Length; i++)
        {
            if(RoomList[i].isjoin>0&&RoomList[i].statusview ==0)
            {
                RegisterTournamentWait(RoomList[i].Idx,RoomList[i].paid == 1 ? true : false);
            }
        }
    }

    /// <summary>
    /// Returns false until the first ShowWebView has created the view, whatever IsActiveWebView
    /// holds.
    /// </summary>
    public bool IsWebViewOpen()
    {
        if(webView == null)
        {
            return false;
        }
        return IsActiveWebView;
    }

    /// <summary>
    /// Callable counterpart of the AddTournamentWaitList listener. It fetches only for an Idx not
    /// yet tracked, and the reply goes to OnTournamentRoomInfo.
    /// </summary>
    public void RegisterTournamentWait(string tournamentCode, bool _paid)
    {
        if(tournamentList.ContainsKey(tournamentCode)==false)
        {
            NetworkClient.Run(TextRequestRunner.FetchWithCallback(tournamentCode, _paid, new OnResponseSuccess(OnTournamentRoomInfo), null));
        }
    }

    /// <summary>
    /// Accepts only a reply holding exactly one room whose Idx is not yet tracked, then counts down
    /// from StartTime minus the current UTC time. For example, a start 90 s away gives a 90 s
    /// countdown: each second is checked for the under-a-minute alert, and at zero the room is
    /// fetched again for OnTournamentRegisterResult.
    /// </summary>
    private void OnTournamentRoomInfo(JToken JActionParam)
    {
        TournamentRoomInfo[] tournamentRoomData = Global_Data.Function.ToObjectOrDefault<TournamentRoomInfo[]>(JActionParam);
        if(tournamentRoomData == null) return;
        if(tournamentRoomData.Length != 1) return;
        if(tournamentList.ContainsKey(tournamentRoomData[0].Idx)) return;

        tournamentList.Add(tournamentRoomData[0].Idx, tournamentRoomData[0]);

        // The handle is stored before any callback can run, because TimerCoroutine yields a frame
        // first. This is what lets the callbacks stop the countdown through timerRoutine.
        tournamentRoomData[0].timerRoutine = StartTimerCoroutine(false, new TimeSpan(DateTime.Parse(tournamentRoomData[0].StartTime).Ticks - DateTime.UtcNow.Ticks),
        (ref TimeSpan time) =>
        {
            // On a successful join, the countdown is stopped, the entry is dropped, user info is
            // refreshed and the list is requested again.
            if(TryJoinTournament(time, tournamentRoomData[0]))
            {
                if(tournamentList.ContainsKey(tournamentRoomData[0].Idx))
                {
                    StopCoroutine(tournamentRoomData[0].timerRoutine);
                    tournamentList.Remove(tournamentRoomData[0].Idx);
                }
                NetworkClient.Run(RequestFactory.GetUserInfoData());
                GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
            }
        },
        (ref TimeSpan time) =>
        {
            // A tick for an Idx that is no longer tracked only logs a notice.
            if(tournamentList.ContainsKey(tournamentRoomData[0].Idx) == false)
            {
                HoldemUtility.LogTaggedNotice(StringTable.GetString242(), StringTable.GetString243());
                return;
            }

            // 60 * 10 * 100 * 100 * 100 = 600,000,000 ticks of 100 ns, which is 60 seconds before
            // StartTime.
            if(DateTime.Parse(tournamentRoomData[0].StartTime).Ticks - DateTime.UtcNow.Ticks < 60 * 10 * 100 * 100 * 100L)
            {
                //TournamentRegist 타이머가 1분 이하로 남았을 때 알림한다.
                if(tournamentList[tournamentRoomData[0].Idx].isAlert == false)
                {
                    // isAlert limits the popup to once per tracked entry.
                    tournamentList[tournamentRoomData[0].Idx].isAlert = true;
                    GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.NoButtonT1, new DialogOptions(PopupMessages.TournamentStartsSoon,null,null,null));
                }
            }
        },
        () =>
        {
            if(tournamentList.ContainsKey(tournamentRoomData[0].Idx) == false)
            {
                HoldemUtility.LogTaggedNotice(StringTable.GetString242(), StringTable.GetString243());
                return;
            }

            // When the countdown reaches zero, the room is fetched again, and
            // OnTournamentRegisterResult decides from that reply.
            NetworkClient.Run(TextRequestRunner.FetchWithCallback(tournamentRoomData[0].Idx, tournamentRoomData[0].paid == 1 ? true : false, new OnResponseSuccess(OnTournamentRegisterResult), null));
        }
        );
        // A null handle is only logged. The entry stays tracked with no countdown running.
        if(tournamentRoomData[0].timerRoutine ==null)
        {
            HoldemUtility.LogTaggedNotice(StringTable.GetString242(), StringTable.GetString253());
        }
    }

    /// <summary>
    /// Handles the refetch at countdown end. A null reply is ignored. A reply without exactly one
    /// room shows the not-started popup and requests the list again. Otherwise it tries to join
    /// using the refetched StartTime, then stops and drops the tracked entry whatever
    /// TryJoinTournament returned.
    /// </summary>
    private void OnTournamentRegisterResult(JToken result)
    {
        TournamentRoomInfo[] tournamentRoomData = Global_Data.Function.ToObjectOrDefault<TournamentRoomInfo[]>(result);
        if(tournamentRoomData == null) return;
        if(tournamentRoomData.Length != 1)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TournamentNotStarted, () => GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo), null, null));
            GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
            return;
        }

        TimeSpan time = new TimeSpan(DateTime.Parse(tournamentRoomData[0].StartTime).Ticks - DateTime.UtcNow.Ticks);
        TryJoinTournament(time, tournamentRoomData[0]);
        NetworkClient.Run(RequestFactory.GetUserInfoData());
        if(tournamentList.ContainsKey(tournamentRoomData[0].Idx))
        {
            TournamentRoomInfo roomInfo;
            if(tournamentList.TryGetValue(tournamentRoomData[0].Idx, out roomInfo))
            {
                StopCoroutine(roomInfo.timerRoutine);
                roomInfo.timerRoutine = null;
            }
            tournamentList.Remove(tournamentRoomData[0].Idx);
        }
        GlobalEventSystem.Instance.Dispatch(eEventType.UpdateTournamentList);
    }

    /// <summary>
    /// Acts only once StartTime has passed, meaning negative ticks. If usercount reaches minuser it
    /// returns true: it joins, or when Global_Data.rcd is 3 it only shows the blocked popup. Below
    /// the minimum it shows the not-started popup and returns false. Example: usercount 4 and
    /// minuser 6 gives the popup and false. Before the start it returns false with no popup.
    /// </summary>
    private bool TryJoinTournament(TimeSpan time, TournamentRoomInfo roomInfo)
    {
        bool isJoined = false;
        if(time.Ticks < 0L)
        {
            if(roomInfo.usercount >= roomInfo.minuser)
            {
                if(Global_Data.rcd == 3)
                {
                    GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TournamentJoinBlocked, null, null, null));
                }
                else
                {
                    GlobalEventSystem.Instance.Dispatch<string>(eEventType.UpdateTournamentSuccessFailT1, roomInfo.Idx);
                    // long.Parse throws when BuyIn is not a whole number, which happens before
                    // Holdem_JoinT1 is dispatched.
                    RoomConfig roomConfig = new RoomConfig() { Kind = GameType.Tornament, Name = roomInfo.Title, Port = roomInfo.Port, BuyIn = long.Parse(roomInfo.BuyIn) };
                    GlobalEventSystem.Instance.Dispatch<RoomConfig>(eEventType.Holdem_JoinT1, roomConfig);
                }
                isJoined = true;
            }
            else
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TournamentNotStarted, () => GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo), null, null));
                isJoined = false;
            }
        }
        return isJoined;
    }

    /// <summary>
    /// Returns the handle so the caller can stop this countdown alone instead of calling
    /// StopAllCoroutines.
    /// </summary>
    public Coroutine StartTimerCoroutine(bool countUp, TimeSpan time, OnTimerEvent OnTimerCountEvent, OnTimerEvent OnTimerDayEvent, UnityAction OnTimerEndEvent = null)
    {
        return StartCoroutine(TimerCoroutine(countUp, time, OnTimerCountEvent, OnTimerDayEvent, OnTimerEndEvent));
    }

    /// <summary>
    /// Calls OnUpdate at once and then about every interval seconds, until the returned coroutine
    /// is stopped.
    /// </summary>
    public Coroutine StartDelayCoroutine(int interval, UnityAction OnUpdate)
    {
        return StartCoroutine(UpdateCoroutine(interval, OnUpdate));
    }

    /// <summary>
    /// OnClickLogOut runs first. It stops every coroutine on this component, tournament countdowns
    /// included, and clears both lists before the logout timer starts again.
    /// </summary>
    public void RestartDelayCoroutine(int cancelLogoutTime, UnityAction OnLogOut)
    {
        OnClickLogOut();
        logoutRoutine = StartCoroutine(UpdateCoroutine(cancelLogoutTime, OnLogOut));
    }

    private void OnClickLogOut()
    {
        if (logoutRoutine != null)
        {
            StopCoroutine(logoutRoutine);
            logoutRoutine = null;
        }
        // This also ends tournament countdowns and pending ReLogin waits, so tournamentList and
        // reloginStatusList are cleared to let them be registered again.
        StopAllCoroutines();
        tournamentList.Clear();
        reloginStatusList.Clear();
    }

    /// <summary>
    /// Waits one second, lifts the relogin block and dispatches the join. The port then stays
    /// listed for ten more seconds, so further tries for that port in that window are dropped.
    /// </summary>
    private IEnumerator ReLogin(RoomConfig _value)
    {
        yield return new WaitForSeconds(1);
        GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.TourRelogin);

        GlobalEventSystem.Instance.Dispatch<RoomConfig>(eEventType.Holdem_JoinT1, _value);
        yield return new WaitForSeconds(10);
        if (reloginStatusList.ContainsKey(_value.Port))
        {
            reloginStatusList.Remove(_value.Port);
        }
    }

    /// <summary>
    /// Subtracts interval instead of resetting to zero, so any overshoot carries over. For example,
    /// with interval 5 and 5.02 s accumulated it fires and keeps 0.02 s. With interval 0 it fires
    /// on every frame in which time advanced.
    /// </summary>
    private IEnumerator UpdateCoroutine(int interval, UnityAction OnUpdate)
    {
        if(OnUpdate != null)
        {
            OnUpdate.Invoke();
        }
        float currentIntervalTime = 0;
        while(true)
        {
            currentIntervalTime += Time.deltaTime;
            if(currentIntervalTime > interval)
            {
                currentIntervalTime -= interval;
                if(OnUpdate != null)
                {
                    OnUpdate.Invoke();
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Yields one frame, then checks time. If time is zero or less it calls OnTimerEndEvent and
    /// stops; otherwise it calls OnTimerCountEvent once. After that, each elapsed second moves time
    /// by one, up or down, and calls OnTimerDayEvent. Reaching zero or below calls OnTimerEndEvent
    /// and ends the coroutine.
    /// </summary>
    private IEnumerator TimerCoroutine(bool countUp, TimeSpan time, OnTimerEvent OnTimerCountEvent, OnTimerEvent OnTimerDayEvent, UnityAction OnTimerEndEvent)
    {
        float beginAmount = timerAmount;
        bool isCountDirty = false;
        // This first yield lets StartCoroutine return the handle before any callback runs.
        yield return null;

        if(time.TotalSeconds <= 0)
        {
            if(OnTimerEndEvent != null)
            {
                OnTimerEndEvent.Invoke();
            }
            yield break; //코루틴 강제로 끝냄
        }
        else
        {
            if(OnTimerCountEvent != null)
            {
                OnTimerCountEvent(ref time);
            }
        }
            
        float currentTimeIntervalTime = 0;
        while(true)
        {
            // When the whole-second part of the shared timerAmount differs from the value this
            // timer last saw, time jumps by timerAmount seconds and the same day and end checks
            // run.
            if((int)timerAmount != (int)beginAmount && isCountDirty == false)
            {
                isCountDirty = true;
            }

            if(isCountDirty == true)
            {
                isCountDirty = false;
                beginAmount = timerAmount;
                time = time.Add(TimeSpan.FromSeconds(countUp ? timerAmount : -timerAmount));
                if(OnTimerDayEvent != null)
                {
                    OnTimerDayEvent(ref time);
                }

                if(time.TotalSeconds <= 0)
                {
                    if(OnTimerEndEvent != null)
                    {
                        OnTimerEndEvent.Invoke();
                    }
                    yield break; //코루틴 강제로 끝냄
                }
            }

            currentTimeIntervalTime += Time.deltaTime;
            if(currentTimeIntervalTime >= 1)
            {
                // The counter resets to zero, dropping any overshoot past one second, so at most
                // one step happens per frame.
                currentTimeIntervalTime = 0;
                time = time.Add(TimeSpan.FromSeconds(countUp ? 1 : -1));
                if(OnTimerDayEvent != null)
                {
                    OnTimerDayEvent(ref time);
                }

                if(time.TotalSeconds <= 0)
                {
                    if(OnTimerEndEvent != null)
                    {
                        OnTimerEndEvent.Invoke();
                    }
                    yield break; //코루틴 강제로 끝냄
                }

                if(countUp)
                {
                    // A count-up stops here at seven days without calling OnTimerEndEvent.
                    if(countUp && time.TotalDays >= 7)
                    {
                        yield break;
                    }
                }
            }

            yield return null;
        }
    }

    void OnApplicationPause(bool pause)
    {
    }
}
