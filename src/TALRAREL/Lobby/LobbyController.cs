/*
 * Runs the lobby screen and an avatar picker. LobbyController shows and hides the lobby by setting
 * its CanvasGroup alpha and GraphicRaycaster together, plays lobby music, dispatches pings, and
 * runs a delayed cancel button. On Start it spawns prefabs, registers event listeners, and
 * requests the connection list, unopened tournament rooms and a user token. Replies from the
 * connection list can rejoin tables one at a time or raise a multi-table recovery prompt.
 * Panel_AvatarEdit fills a grid from the children of its content, reveals owned premium avatars
 * from the emoticon box list, and sends the chosen index to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Network;
using TALRAREL.Sound;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Exposes itself through a static instance set in Awake, so the static helpers work only after
/// Awake has run.
/// </summary>
public class LobbyController : MonoBehaviour
{
    /// <summary>
    /// Its alpha is the visibility state that IsLobbyVisible and HasSentinelAlpha read, and its
    /// raycaster is switched with it so a hidden lobby takes no clicks.
    /// </summary>
    public CanvasGroup cg_lobby;
    /// <summary>
    /// The escape handler checks whether this object is active, so its visibility decides whether
    /// Escape cancels.
    /// </summary>
    public GameObject g_cancle;

    /// <summary>
    /// Holds the one running CancelDelay, so a later show or hide can stop a pending delayed show
    /// before starting its own.
    /// </summary>
    Coroutine cancelRoutine;

    static LobbyController instance;




    /// <summary>
    /// Five public methods set this object's active state in the same way.
    /// </summary>
    public GameObject gameSelectObject;

    [SerializeField] private GameObject[] lobbyPrefabs;
    [SerializeField] private Transform lobbyPrefabRoot;
    [SerializeField] private GameObject overlayObject;
    [SerializeField] private GameObject panelObjectA;
    [SerializeField] private GameObject panelObjectB;
    [SerializeField] private GameObject panelObjectC;
    [SerializeField] private GameObject panelObjectD;
    /// <summary>
    /// Compares the alpha with an exact float equality to 7634.
    /// </summary>
    public static bool HasSentinelAlpha()
    {
        return (instance.cg_lobby.alpha == 7634f);
    }
    public void RequestJoinGame(int gameId, int roomId, int seatId)
    {
        // OnJoinSuccess has an empty body, so nothing in this class reacts to the reply;
        // SendSeatRequest and SendSeatRequestAlt send the same request.
        NetworkClient.Run(RequestFactory.RequestSeat(gameId, roomId, seatId, new OnResponseSuccess(OnJoinSuccess)));
    }

    private void Awake()
    {
        instance = this;
    }

    public void SetOverlayActive(bool active)
    {
        overlayObject.SetActive(active);
    }
    public void SetGameSelectVisible(bool active)
    {
        gameSelectObject.gameObject.SetActive(active);
    }


    private void OnConnList(JToken args)
    {
        ConnListData[] connList = Global_Data.Function.ToObjectOrDefault<ConnListData[]>(args);

        if (connList == null) { return; }

        // The recovery here is not forced, so more than three live entries raise the multi-table
        // prompt instead of rejoining.
        StartCoroutine(RecoverConnList(connList));
    }
    /// <summary>
    /// Listens for Holdem_OnT1 and ignores the int payload.
    /// </summary>
    private void HideLobby(int value)
    {
        Global_Sound.instance.StopBgm();

        cg_lobby.alpha = 0;
        cg_lobby.GetComponent<GraphicRaycaster>().enabled = false;

        if (cancelRoutine != null)
        {
            StopCoroutine(cancelRoutine);
        }

        // Stopping the previous routine first keeps a pending 0.35 s show from bringing the cancel
        // button back after the lobby is hidden.
        cancelRoutine = StartCoroutine(CancelDelay(false));
    }
    /// <summary>
    /// A show waits 0.35 s before activating the cancel button. A hide deactivates it at once and
    /// then yields one frame.
    /// </summary>
    IEnumerator CancelDelay(bool show)
    {
        if (show)
        {
            yield return new WaitForSeconds(0.35f);
            g_cancle.SetActive(true);
        }
        else
        {
            g_cancle.SetActive(false);
            yield return null;
        }
    }
    private void OnReconnectSuccess()
    {
        // A reconnect triggers nothing while any hold'em room process is still running.
        if (Global_HoldemRoom.CountRunningProcesses() != 0) { return; }
        NetworkClient.Run(RequestFactory.ConnList(new OnResponseSuccess(OnReconnectConnList)));
    }

    public void SetOverlayShown(bool active)
    {
        overlayObject.SetActive(active);
    }
    private void OnTourRoomList(JToken args)
    {
        TourRoomListData[] rooms = Global_Data.Function.ToObjectOrDefault<TourRoomListData[]>(args);

        if (rooms == null || rooms.Length == 0) { return; }

        for (int i = 0; i < rooms.Length; i++)
        {
            // A room is registered only if it was joined and its statusview is 0. A paid value of
            // 1 maps to true and any other value to false, so {isjoin:1, statusview:0, paid:2} is
            // registered as unpaid.
            if (rooms[i].isjoin > 0 && rooms[i].statusview == 0)
            {
                Global_UtilManager.Instance.RegisterTournamentWait(rooms[i].Idx, rooms[i].paid == 1 ? true : false);
            }
        }
    }

    public void UserBlockCheck()
    {
        // The reply sets or clears Global_Data.rai in OnUserBlockSuccess; RunUserBlockCheck sends
        // the same request.
        NetworkClient.Run(NetworkRoutines.SendIdRoutine(Global_Data.ServerInfo.UserIdx,
            new OnResponseSuccess(OnUserBlockSuccess),
            new OnResponseError(OnUserBlockError)));
    }

    public static LobbyController GetInstance()
    {
        return instance;
    }


    public void OnClickCancle()
    {
        HideLobby(0);
        // The lobby is hidden before the cancel event goes out.
        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinCancle);
    }
    /// <summary>
    /// Handles ServerError and Holdem_OutAll. Unlike ShowLobbyWithCancel, it restarts music and
    /// pinging and does not stop cancelRoutine.
    /// </summary>
    private void ShowLobby()
    {
        UpdateUserMoney();
        cg_lobby.alpha = 1;
        cg_lobby.GetComponent<GraphicRaycaster>().enabled = true;

        // When rcd is not 0, the cancel button keeps whatever state it had.
        if (Global_Data.rcd == 0)
        {
            g_cancle.SetActive(false);
        }

        Global_Sound.instance.PlayBgm(LOBBY_Sound.BGM);
        // The first ping is dispatched immediately, then every 5 s. The method is found by its
        // string name, so renaming ReqLobbyPingCheck breaks this without a compile error.
        InvokeRepeating("ReqLobbyPingCheck", 0f, 5f);

        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
        GlobalEventSystem.Instance.Dispatch(eEventType.UpdateHoldemRoomList);
    }

    /// <summary>
    /// Repeated by ShowLobby every 5 s: asks the lobby connection to send its ping if one is due.
    /// </summary>
    private void ReqLobbyPingCheck()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.SendPing);
    }

    private void RequestAuthToken()
    {
        // A successful reply stores the token through OnAuthToken. Errors are logged and shown by
        // OnProfileError.
        NetworkClient.Run(RequestFactory.GetUserToken(new OnResponseSuccess(OnAuthToken),
                new OnResponseError(OnProfileError)));
    }

    private void RequestLobbyRefresh()
    {
        NetworkClient.Run(RequestFactory.LobbyRefresh());
    }
    /// <summary>
    /// Handles Holdem_Add. It shows the lobby and the cancel button appears only after
    /// CancelDelay's 0.35 s wait, with no music or ping started.
    /// </summary>
    private void ShowLobbyWithCancel()
    {
        UpdateUserMoney();
        cg_lobby.alpha = 1;
        cg_lobby.GetComponent<GraphicRaycaster>().enabled = true;


        if (cancelRoutine != null)
        {
            StopCoroutine(cancelRoutine);
        }

        cancelRoutine = StartCoroutine(CancelDelay(true));
    }

    public void SetGameSelectPanel(bool active)
    {

        gameSelectObject.gameObject.SetActive(active);
    }

    public void SendSeatRequest(int gameId, int roomId, int seatId)
    {
        NetworkClient.Run(RequestFactory.RequestSeat(gameId, roomId, seatId, new OnResponseSuccess(OnJoinSuccess)));
    }
    private void OnReconnectConnList(JToken args)
    {
        ConnListData[] connList = Global_Data.Function.ToObjectOrDefault<ConnListData[]>(args);

        if (connList == null) { return; }

        // Forced recovery rejoins every live entry one by one even when more than three exist.
        StartCoroutine(RecoverConnList(connList, true));
    }
    private void UpdateUserMoney()
    {
        NetworkClient.Run(RequestFactory.GetUserInfoData());
    }

    void OnInputEscape()
    {
        if (g_cancle.activeSelf)
        {
            OnClickCancle();
            // InputEscapeEnd is dispatched only when this handler has used the Escape press.
            GlobalEventSystem.Instance.Dispatch(eEventType.InputEscapeEnd);
        }
    }


    public void SetOverlayEnabled(bool active)
    {
        overlayObject.SetActive(active);
    }

    public void OnClickGameSelectActive(bool active)
    {
        gameSelectObject.gameObject.SetActive(active);
    }


    private void RequestConnectionState()
    {
        // Both requests are sent without waiting for each other, and each reply is handled on its
        // own.
        NetworkClient.Run(RequestFactory.ConnList(new OnResponseSuccess(OnConnList)));
        NetworkClient.Run(RequestFactory.Tournament_UnopenGameRoomList(0, new OnResponseSuccess(OnTourRoomList)));
    }

    void SpawnLobbyPrefabs()
    {
        int count = lobbyPrefabs.Length;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Prefabs are instantiated under lobbyPrefabRoot in array order, and an empty
                // array spawns nothing.
                Instantiate(lobbyPrefabs[i], lobbyPrefabRoot);
            }
        }
    }

    public void ShowGameSelect(bool active)
    {

        gameSelectObject.gameObject.SetActive(active);
    }

    void OnAuthToken(JToken args)
    {
        // The reply is parsed again as a JSON array and UTKN is read from its first element, so an
        // empty array or a missing key throws here.
        Global_Data.UserToken = JArray.Parse(args.ToString())[0]["UTKN"].ToString();
    }

    void Start()
    {
        SpawnLobbyPrefabs();
        // All listeners are registered before Holdem_OutAll is dispatched below, so this
        // controller's own ShowLobby is among that event's receivers.
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_Add, ShowLobbyWithCancel);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ServerError, ShowLobby);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_OutAll, ShowLobby);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.InputEscape, OnInputEscape);
        GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.Holdem_OnT1, HideLobby);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ShopRegisterSuccess, RequestLobbyRefresh);
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ReconnectSuccess, OnReconnectSuccess);

        Global_Sound.instance.PlayBgm(LOBBY_Sound.BGM);

        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutAll);
        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);

        RequestConnectionState();
        RequestAuthToken();
    }

    public void ToggleGameSelect(bool active)
    {

        gameSelectObject.gameObject.SetActive(active);
    }

    public static bool IsLobbyVisible()
    {
        // Exact equality means only the value 1 set by ShowLobby or ShowLobbyWithCancel counts as
        // visible.
        return (instance.cg_lobby.alpha == 1f);
    }

    IEnumerator RecoverConnList(ConnListData[] connList, bool forceRecover = false)
    {
        // An entry counts as live when isgame is nonzero or disconn is 1.
        int count = 0;
        for (int i = 0; i < connList.Length; ++i)
        {
            if (connList[i].isgame != 0 || connList[i].disconn == 1)
            {
                count = count + 1;
            }
        }

        // With 4 live entries and no force, the whole array goes to the recovery prompt and
        // nothing is rejoined here.
        if (count > 3 && !forceRecover)
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.ShowMultiTableRecoveryT1, connList);
        }
        else
        {

            bool check = false;
            for (int i = 0; i < connList.Length; ++i)
            {

                if (connList[i].isgame != 0 || connList[i].disconn == 1)
                {
                    check = true;

                    // With 2 live entries, each is dispatched with a 0.5 s wait after it,
                    // including the last, and the routine ends without a refresh.
                    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinForceT1, connList[i]);
                    yield return new WaitForSeconds(0.5f);
                }
            }

            if (check)
            {
                yield break;
            }

            // A lobby refresh is reached only when no entry is live.
            NetworkClient.Run(RequestFactory.LobbyRefresh());
        }
    }

    public void RunUserBlockCheck()
    {
        NetworkClient.Run(NetworkRoutines.SendIdRoutine(Global_Data.ServerInfo.UserIdx,
            new OnResponseSuccess(OnUserBlockSuccess),
            new OnResponseError(OnUserBlockError)));
    }

    public void SendSeatRequestAlt(int gameId, int roomId, int seatId)
    {
        NetworkClient.Run(RequestFactory.RequestSeat(gameId, roomId, seatId, new OnResponseSuccess(OnJoinSuccess)));
    }

    static void OnProfileError(eErrorSymbol error)
    {
        Debug.LogError(StringTable.mva());
        NetworkClient.ShowWebErrorMsg(error);
    }

    static void OnJoinSuccess(JToken args)
    {

    }

    static void OnUserBlockSuccess(JToken args)
    {
        if (args == null)
        {
            return;
        }

        // Reads the field named by the StringTable key as an integer, so a non-numeric value
        // throws. A value of 1 sets rai and refreshes the aspect ratio, and any other value clears
        // rai.
        if (int.Parse(JObject.Parse(args.ToString())[StringTable.mvb()].ToString()) == 1)
        {
            Global_Data.rai = true;
            Debug.LogError("유저 전체차단 걸림 ==>");
            HoldemUtility.RefreshAspectRatio();
            return;
        }

        Global_Data.rai = false;
    }

    static void OnUserBlockError(eErrorSymbol error)
    {
        Debug.LogError(StringTable.mvd() + error.ToString());
    }
}

namespace TALRAREL.Lobby
{
    /// <summary>
    /// Awake subscribes to the server close event, which hides the panel, and to OnClickAvatarEdit,
    /// which rebuilds the list.
    /// </summary>
    public class Panel_AvatarEdit : Panel_Animation
    {
        [SerializeField]
        private RectTransform content;
        /// <summary>
        /// The number of trailing AvatarType entries that stay hidden unless the emoticon box list
        /// reports them as owned.
        /// </summary>
        [SerializeField]
        private int PremiumAvatarCount = 8;


        /// <summary>
        /// 아바타 목록
        /// </summary>
        private List<AvatarItem> avatarItems = new List<AvatarItem>();


        /// <summary>
        /// An index into avatarItems, sent as is by OnClickOK.
        /// </summary>
        private int selectedAvatar;

        protected override void Awake()
        {
            base.Awake();

            NetworkClient.sa.HandleEvent(eTREvent.CloseAvatarEditPopup, OnCloseAvatarEditPopup);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickAvatarEdit, CallBackAvatarEditToggle);
        }

        protected virtual void OnCloseAvatarEditPopup(JToken args)
        {
            Hide();
        }

        //============================================================================================================
        //아바타

        private void CallBackAvatarEditToggle()
        {
            // The list is emptied so CallbackEmoticonBoxList can refill it from the content
            // children.
            avatarItems.Clear();
            NetworkClient.Run(RequestFactory.EmoticonBoxList(new OnResponseSuccess(CallbackEmoticonBoxList)));
        }

        public void SelectAvatar(int cur)
        {
            selectedAvatar = cur;

            foreach (AvatarItem item in avatarItems)
            {
                if (item.g_selectcheck.activeSelf)
                {
                    item.g_selectcheck.SetActive(false);
                }
            }

            // cur must be a valid index into avatarItems, otherwise this line throws.
            avatarItems[cur].g_selectcheck.SetActive(true);
        }

        public void OnClickOK()
        {
            NetworkClient.Run(RequestFactory.UpdateAvatar(selectedAvatar, new OnResponseSuccess(CallbackAvatarUpdate)));
        }

        void CallbackAvatarUpdate(JToken a)
        {
            AvataUpdateData[] avataUpdateData = Global_Data.Function.ToObjectOrDefault<AvataUpdateData[]>(a);

            if (avataUpdateData == null || avataUpdateData.Length == 0) { return; }

            // The server's returned value is stored and selected, so the UI follows the reply
            // rather than selectedAvatar.
            Global_Data.ServerInfo.Avatar = avataUpdateData[0].Avata;
            SelectAvatar(avataUpdateData[0].Avata);

            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
            GlobalEventSystem.Instance.Dispatch(eEventType.UPDATE_PROFILE_IMAGE);
        }

        void CallbackEmoticonBoxList(JToken args)
        {
            EmoticonBoxData emoticonBoxData = Global_Data.Function.ToObjectOrDefault<EmoticonBoxData>(args);

            // One avatar per AvatarType name, mapped in order onto the first children of content;
            // any children after that are left untouched.
            int avatarCount = Enum.GetNames(typeof(AvatarType)).Length;
            int index = 0;

            foreach (Transform item in content)
            {
                if (index == avatarCount)
                    break;

                // The index is copied so each click lambda captures its own value and not the
                // shared counter.
                int indexAvata = index;

                AvatarItem btn = item.GetComponent<AvatarItem>();
                btn.b_select.image.sprite = Global_Sprite.GetAvatarSprite((AvatarType)index);

                btn.b_select.onClick.AddListener(() => { SelectAvatar(indexAvata); });
                avatarItems.Add(btn);

                index = index + 1;

                // index - 1 is the child just handled. With 20 types and PremiumAvatarCount 8,
                // children 0 to 11 are shown and 12 to 19 are hidden.
                if (index - 1 < avatarCount - PremiumAvatarCount)
                    item.gameObject.SetActive(true);
                else
                    item.gameObject.SetActive(false);
            }

            for (int i = 0; i < emoticonBoxData.List.Length; i++)
            {
                // Box Idx 1001 maps to the first premium slot. With 20 types and 8 premium, Idx
                // 1003 maps to item 14.
                int indexAvata = avatarCount - PremiumAvatarCount + (emoticonBoxData.List[i].Idx - 1001);
                avatarItems[indexAvata].gameObject.SetActive(true);
                avatarItems[indexAvata].g_useDay.SetActive(true);
                int value;
                // A RemainTime that is a whole number such as "5" becomes "5 일". Otherwise the
                // part before ':' is used, so "13:20" becomes "13 시간".
                if (int.TryParse(emoticonBoxData.List[i].RemainTime, out value))
                    avatarItems[indexAvata].t_useDay.text = emoticonBoxData.List[i].RemainTime + " 일";
                else
                    avatarItems[indexAvata].t_useDay.text = int.Parse(emoticonBoxData.List[i].RemainTime.Split(':')[0]) + " 시간";
            }

            // The avatar stored in ServerInfo is selected only after the list is complete, then
            // the base Callback runs.
            SelectAvatar(Global_Data.ServerInfo.Avatar);
            Callback();
        }
    }
}
