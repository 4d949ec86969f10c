/*
 * Drives the lobby's room lists. Global events pick a game type and channel, the panel sends the
 * matching HTTP request, and the response handlers fill the list for one integer slot. That slot
 * indexes the serialized roomInfo, parent and gameList arrays together. The graphics dictionary
 * keeps a pool of row items per slot, so rows are reused rather than recreated. Holdem and Sit and
 * Go responses take their slot from the data itself, while the two tournament handlers use fixed
 * slots 1 and 5. While enabled, a coroutine polls a Holdem list every ten seconds and refreshes
 * existing rows through ShowUserCount instead of BindRoom.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;

namespace TALRAREL.Lobby
{
    public class Panel_RoomList : MonoBehaviour
    {

        /// <summary>
        /// Hooks each handler onto the global event system when the component is created. The
        /// tournament register and cancel events both go to the same reload handler.
        /// </summary>
        private void Awake()
        {
            GlobalEventSystem.Instance.AddPrimaryListener3<GameType, int>(eEventType.Lobby_UpdateRoomInfoT2, new EventSystem.EventFunc<GameType, int>(this.Event_UpdateRoomInfo));
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.UpdateTournamentList, new EventSystem.EventFunc(this.Event_UpdateTournament));
            GlobalEventSystem.Instance.AddPrimaryListener3<string, int>(eEventType.TourRegisterSuccessT2, new EventSystem.EventFunc<string, int>(this.Event_FindRoomTournament));
            GlobalEventSystem.Instance.AddPrimaryListener3<string, int>(eEventType.TourCancleT2, new EventSystem.EventFunc<string, int>(this.Event_FindRoomTournament));
            GlobalEventSystem.Instance.AddPrimaryListener2<GameRoomListData>(eEventType.Lobby_SelectChannelT1, new EventSystem.EventFunc<GameRoomListData>(this.SelectChannel));
        }

        /// <summary>
        /// Adds each frame's delta time and fires a request every 10 seconds. Subtracting 10 rather
        /// than zeroing keeps the overshoot: a frame landing at 10.3 leaves 0.3 toward the next
        /// period, so the polling rate does not drift. The request asks for Holdem with argument 1,
        /// and the response goes to SBRecivePaidInfo.
        /// </summary>
        private IEnumerator RefreshRoomSB()
        {
            float refreshTime = 0f;
            for (; ; )
            {
                refreshTime += Time.deltaTime;
                if (refreshTime > 10f)
                {
                    refreshTime -= 10f;
                    if (base.gameObject.activeSelf)
                    {
                        NetworkClient.SendHttpT2(RequestFactory.Game_UnopenGameRoomList(GameType.Holdem, 1, new OnResponseSuccess(this.SBRecivePaidInfo)));
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// Unity stops a MonoBehaviour's coroutines when its GameObject is deactivated, so each
        /// enable starts a fresh polling loop with its timer back at zero.
        /// </summary>
        private void OnEnable()
        {
            base.StartCoroutine(this.RefreshRoomSB());
        }

        /// <summary>
        /// Picks which tournament list to reload from which panel is showing. When gameList[1] is
        /// active it reloads slot 1; otherwise it requests argument 0 and hands the result to the
        /// slot 5 handler.
        /// </summary>
        private void Event_FindRoomTournament(string param1, int param2)
        {
            if (this.gameList[1].gameObject.activeSelf)
            {
                NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(1, new OnResponseSuccess(this.TourReciveData)));
                return;
            }
            NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(0, new OnResponseSuccess(this.TourReciveDataJack)));
        }

        /// <summary>
        /// Clears the view before the new request goes out. Every list container and every game
        /// panel is hidden, and each scroll view jumps to the top (a vertical normalized position
        /// of 1 is the top in Unity).
        /// </summary>
        private void Event_UpdateRoomInfo(GameType param1, int param2)
        {
            foreach (Transform transform in this.parent)
            {
                transform.gameObject.SetActive(false);
            }
            foreach (GameObject gameObject in this.gameList)
            {
                gameObject.SetActive(false);
            }
            foreach (ScrollRect scrollRect in this.scrollRect)
            {
                scrollRect.verticalNormalizedPosition = 1f;
            }
            // Holdem and Sit and Go share one request. Only Holdem also reveals a scroll view
            // here: index 0 when the second argument is 1, index 4 for any other value.
            if (param1 == GameType.Holdem || param1 == GameType.SitAndGo)
            {
                NetworkClient.SendHttpT2(RequestFactory.Game_UnopenGameRoomList(param1, param2, new OnResponseSuccess(this.ReciveData)));
                if (param1 == GameType.Holdem)
                {
                    this.scrollRect[(param2 == 1) ? 0 : 4].gameObject.SetActive(true);
                    return;
                }
            }
            else
            {
                if (param1 == GameType.Baccarat)
                {
                    NetworkClient.SendHttpT2(RequestFactory.Baccarat_GetResultData(new OnResponseSuccess(this.baccaratReciveData)));
                    return;
                }
                // Tournament argument 0 goes to the slot 5 handler and any other value to the slot
                // 1 handler, the same split the two tournament event handlers use.
                if (param1 == GameType.Tornament)
                {
                    if (param2 == 0)
                    {
                        NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(param2, new OnResponseSuccess(this.TourReciveDataJack)));
                        return;
                    }
                    NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(param2, new OnResponseSuccess(this.TourReciveData)));
                }
            }
        }

        /// <summary>
        /// Binds a room list response to the slot of its first entry, so all entries are treated as
        /// sharing gamekind and Paid with array[0]. The slot is gamekind minus 1, moved to 4 for
        /// unpaid kind 1 and to 7 for unpaid kind 3. For example, gamekind 1 with Paid 1 goes to
        /// slot 0, and gamekind 3 with Paid 0 goes to slot 7. An empty array returns before
        /// anything is shown.
        /// </summary>
        private void ReciveData(JToken ojb)
        {
            GameRoomListData[] array = Global_Data.Function.ToObjectOrDefault<GameRoomListData[]>(ojb);
            if (array.Length == 0)
            {
                return;
            }
            int num = array[0].gamekind - 1;
            if (num == 0 && array[0].Paid == 0)
            {
                num = 4;
            }
            if (num == 2 && array[0].Paid == 0)
            {
                num = 7;
            }
            this.parent[num].gameObject.SetActive(true);
            this.gameList[num].gameObject.SetActive(true);
            List<GameRoomItem> list = new List<GameRoomItem>();
            // The first response for a slot registers an empty pool, which the loop below fills.
            if (this.graphics.ContainsKey(num))
            {
                list = this.graphics[num];
            }
            else
            {
                this.graphics.Add(num, list);
            }
            // Entries are pooled per slot in graphics and reused across responses. New ones are
            // only instantiated when the response holds more rooms than the pool. Surplus entries
            // from a longer earlier response are hidden here.
            for (int i = 0; i < array.Length; i++)
            {
                if (list.Count <= i)
                {
                    list.Add(Object.Instantiate<GameObject>(this.roomInfo[num], this.parent[num]).GetComponent<GameRoomItem>());
                    list[i].BindRoom(array[i]);
                }
                else
                {
                    list[i].gameObject.SetActive(true);
                    list[i].BindRoom(array[i]);
                }
            }
            for (int n = array.Length; n < list.Count; n++)
            {
                list[n].gameObject.SetActive(false);
            }
            // For slot 4, every bound row is first deactivated, then given the room number toggle
            // group, and only then reactivated, so each row becomes active again with the group
            // already attached.
            if (num == 4)
            {
                for (int j = 0; j < array.Length; j++)
                {
                    list[j].gameObject.SetActive(false);
                    list[j].SetToggleGroupAlt(this.roomNumToggleGroup);
                }
                for (int m = 0; m < array.Length; m++)
                {
                    list[m].gameObject.SetActive(true);
                }
            }
            // The threshold is the high jackpot figure for paid lists and the low one otherwise.
            // The loop resets the row just before the first room whose buy-in exceeds it, unless
            // that earlier row is a friend room; if no such row is found, it resets the last row.
            // Example with buy-ins 100, 500 and 2000 and a threshold of 1000: k = 2 trips the
            // check and row 1 is reset. With only 100 and 500, row 1 is reset as the last row.
            // Exactly one row is reset per non-empty response.
            long num2 = (array[0].Paid == 1) ? Global_Data.ServerInfo.JackpotHigh : Global_Data.ServerInfo.JackpotLow;
            for (int k = 0; k < array.Length; k++)
            {
                if (list[k].GetBuyIn() > num2 && k != 0 && !list[k - 1].IsFriendRoomAlt())
                {
                    list[k - 1].ResetRoom();
                    return;
                }
                if (k == array.Length - 1)
                {
                    list[k].ResetRoom();
                    return;
                }
            }
        }

        /// <summary>
        /// Handles the periodic poll with its own slot mapping, which, unlike ReciveData, also
        /// sends unpaid kind 2 to slot 5. For example, gamekind 2 with Paid 0 lands on slot 5 here.
        /// It neither activates the slot's containers nor hides surplus rows. It creates rows only
        /// when the pool is short and otherwise passes each room to ShowUserCount on the existing
        /// row.
        /// </summary>
        private void SBRecivePaidInfo(JToken ojb)
        {
            GameRoomListData[] array = Global_Data.Function.ToObjectOrDefault<GameRoomListData[]>(ojb);
            if (array.Length == 0)
            {
                return;
            }
            int num = array[0].gamekind - 1;
            if (num == 0)
            {
                if (array[0].Paid == 0)
                {
                    num = 4;
                }
            }
            else if (num == 1 && array[0].Paid == 0)
            {
                num = 5;
            }
            else if (num == 2 && array[0].Paid == 0)
            {
                num = 7;
            }
            List<GameRoomItem> list = new List<GameRoomItem>();
            if (this.graphics.ContainsKey(num))
            {
                list = this.graphics[num];
            }
            else
            {
                this.graphics.Add(num, list);
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (list.Count <= i)
                {
                    list.Add(Object.Instantiate<GameObject>(this.roomInfo[num], this.parent[num]).GetComponent<GameRoomItem>());
                    list[i].ShowUserCount(array[i]);
                }
                else
                {
                    list[i].ShowUserCount(array[i]);
                }
            }
        }

        /// <summary>
        /// Fills the tournament list in fixed slot 1. All pooled rows are hidden first, so a null
        /// or empty response leaves the slot shown but empty. Rows are reused by index and cast to
        /// Graphic_TourRoomList to take the tournament data, so the slot 1 prefab must carry that
        /// component.
        /// </summary>
        private void TourReciveData(JToken ojb)
        {
            TourRoomListData[] data = Global_Data.Function.ToObjectOrDefault<TourRoomListData[]>(ojb);
            int num = 1;
            this.parent[num].gameObject.SetActive(true);
            this.gameList[num].gameObject.SetActive(true);
            List<GameRoomItem> list = new List<GameRoomItem>();
            if (this.graphics.ContainsKey(num))
            {
                list = this.graphics[num];
            }
            else
            {
                this.graphics.Add(num, list);
            }
            foreach (GameRoomItem basicRoomInfo in list)
            {
                basicRoomInfo.gameObject.SetActive(false);
            }
            if (data == null)
            {
                return;
            }
            if (data.Length == 0)
            {
                return;
            }
            for (int i = 0; i < data.Length; i++)
            {
                if (list.Count <= i)
                {
                    GameRoomItem item = Object.Instantiate<GameObject>(this.roomInfo[num], this.parent[num]).GetComponent<GameRoomItem>();
                    (item as Graphic_TourRoomList).ApplyRoomData(data[i]);
                    list.Add(item);
                }
                else
                {
                    list[i].gameObject.SetActive(true);
                    (list[i] as Graphic_TourRoomList).ApplyRoomData(data[i]);
                }
            }
            if (data.Length < list.Count)
            {
                for (int j = data.Length; j < list.Count; j++)
                {
                    list[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same flow as TourReciveData, but for slot 5, which holds the list requested with
        /// tournament argument 0. Its prefab likewise needs a Graphic_TourRoomList component.
        /// </summary>
        private void TourReciveDataJack(JToken ojb)
        {
            TourRoomListData[] data = Global_Data.Function.ToObjectOrDefault<TourRoomListData[]>(ojb);
            int num = 5;
            this.parent[num].gameObject.SetActive(true);
            this.gameList[num].gameObject.SetActive(true);
            List<GameRoomItem> list = new List<GameRoomItem>();
            if (this.graphics.ContainsKey(num))
            {
                list = this.graphics[num];
            }
            else
            {
                this.graphics.Add(num, list);
            }
            foreach (GameRoomItem basicRoomInfo in list)
            {
                basicRoomInfo.gameObject.SetActive(false);
            }
            if (data == null)
            {
                return;
            }
            if (data.Length == 0)
            {
                return;
            }
            for (int i = 0; i < data.Length; i++)
            {
                if (list.Count <= i)
                {
                    GameRoomItem item = Object.Instantiate<GameObject>(this.roomInfo[num], this.parent[num]).GetComponent<GameRoomItem>();
                    (item as Graphic_TourRoomList).ApplyRoomData(data[i]);
                    list.Add(item);
                }
                else
                {
                    list[i].gameObject.SetActive(true);
                    (list[i] as Graphic_TourRoomList).ApplyRoomData(data[i]);
                }
            }
            if (data.Length < list.Count)
            {
                for (int j = data.Length; j < list.Count; j++)
                {
                    list[j].gameObject.SetActive(false);
                }
            }
        }

        private void baccaratReciveData(JToken ojb)
        {
        }

        private void baccaratReciveDataFirstTime(JToken ojb)
        {
            base.StartCoroutine(this.baccaratDelayTime(ojb));
        }

        private IEnumerator baccaratDelayTime(JToken ojb)
        {
            yield return null;
            yield break;
        }

        /// <summary>
        /// Sends the history request. When the group layer array is assigned, it also asks the
        /// layer at index 6 to refresh, so that array needs at least seven entries when set.
        /// </summary>
        public void OnClickRefreshBaccaratHistory()
        {
            NetworkClient.SendHttpT2(RequestFactory.Baccarat_GetResultData(new OnResponseSuccess(this.baccaratReciveData)));
            if (this.panel_RoomGroupLayer == null)
            {
                return;
            }
            this.panel_RoomGroupLayer[6].OnClickRefreshHistory();
        }

        /// <summary>
        /// Shows the bad beat jackpot for both currencies. Each base is the largest BaseJackpot
        /// among entries with the given Paid value, so JackpotList needs at least one entry of
        /// each, because Last throws on an empty sequence. When the reported amount exceeds the
        /// base it is shown alone; otherwise base plus amount is shown. With a base of 5000, coin
        /// 3000 shows 8000 and coin 6000 shows 6000. Text 0 uses the Paid 1 base with coin, text 1
        /// the Paid 0 base with gold.
        /// </summary>
        private void badbeatReciveData(JToken ojb)
        {
            BadBeatJackpot badBeatJackpot = Global_Data.Function.ToObjectOrDefault<BadBeatJackpot>(ojb);
            long baseJackpot = Global_Data.JackpotList.FindAll((BaseJackpotData x) => x.Paid == 1).OrderBy((BaseJackpotData x) => x.BaseJackpot).Last<BaseJackpotData>().BaseJackpot;
            long baseJackpot2 = Global_Data.JackpotList.FindAll((BaseJackpotData x) => x.Paid == 0).OrderBy((BaseJackpotData x) => x.BaseJackpot).Last<BaseJackpotData>().BaseJackpot;
            if (baseJackpot < badBeatJackpot.coin)
            {
                this.t_BadBeatJackpot[0].text = HoldemUtility.FormatChipAmount(badBeatJackpot.coin, false);
            }
            else
            {
                this.t_BadBeatJackpot[0].text = HoldemUtility.FormatChipAmount(baseJackpot + badBeatJackpot.coin, false);
            }
            if (baseJackpot2 < badBeatJackpot.gold)
            {
                this.t_BadBeatJackpot[1].text = HoldemUtility.FormatChipAmount(badBeatJackpot.gold, false);
                return;
            }
            this.t_BadBeatJackpot[1].text = HoldemUtility.FormatChipAmount(baseJackpot2 + badBeatJackpot.gold, false);
        }

        /// <summary>
        /// Routes a channel pick to the Holdem room list panel: roomList[0] for paid channels and
        /// roomList[4] otherwise. Title is copied into ChannelString before the data is passed on.
        /// </summary>
        private void SelectChannel(GameRoomListData param1)
        {
            int num = (param1.Paid == 1) ? 0 : 4;
            param1.ChannelString = param1.Title;
            this.roomList[num].GetComponent<Panel_HoldemRoomList>().FindChannelSelect(param1);
        }

        /// <summary>
        /// Reloads only the tournament list that is on screen, with slot 1 taking precedence. If
        /// neither slot 1 nor slot 5 is showing, no request is sent.
        /// </summary>
        private void Event_UpdateTournament()
        {
            if (this.gameList[1].gameObject.activeSelf)
            {
                NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(1, new OnResponseSuccess(this.TourReciveData)));
                return;
            }
            if (this.gameList[5].gameObject.activeSelf)
            {
                NetworkClient.SendHttpT2(RequestFactory.Tournament_UnopenGameRoomList(0, new OnResponseSuccess(this.TourReciveDataJack)));
            }
        }

        /// <summary>
        /// Row prefab per slot. It is instantiated under the same slot's parent whenever that
        /// slot's pool has fewer rows than the response.
        /// </summary>
        [SerializeField]
        private GameObject[] roomInfo;

        /// <summary>
        /// List container per slot. Rows are created as its children, and every container is hidden
        /// on each room info update.
        /// </summary>
        [SerializeField]
        private Transform[] parent;

        /// <summary>
        /// Per-slot panel, shown together with its container. The tournament handlers read its
        /// active state to decide which list to reload.
        /// </summary>
        [SerializeField]
        private GameObject[] gameList;

        /// <summary>
        /// Scroll views, all reset to the top on each room info update. Holdem reveals index 0 or
        /// 4.
        /// </summary>
        [SerializeField]
        private ScrollRect[] scrollRect;

        /// <summary>
        /// Holdem room list panels: index 0 takes paid channel picks and index 4 unpaid ones.
        /// </summary>
        [SerializeField]
        private GameObject[] roomList;

        [SerializeField]
        private Panel_RoomGroupLayer[] panel_RoomGroupLayer;

        [SerializeField]
        private Text[] t_BadBeatJackpot;

        /// <summary>
        /// Row pools keyed by slot. Rows are never destroyed, so a pool grows to the longest
        /// response seen for that slot, and shorter responses hide the tail.
        /// </summary>
        private Dictionary<int, List<GameRoomItem>> graphics = new Dictionary<int, List<GameRoomItem>>();

        [SerializeField]
        private ToggleGroup roomNumToggleGroup;
    }
}
