/*
 * Keeps the lobby's game-list buttons in step with the TCP connection status. Each status event
 * from the lobby first checks for a disconnect: if any tournament list is active, it dispatches
 * the back-to-game-list event and re-activates this panel. It then sets the button at index 1 of
 * both the coin and gold lists to be interactable only while connected. The tournament, sit-and-go
 * and cash hold'em handlers each dispatch a room-info update with their own game type.
 */
using System.Linq;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using UnityEngine;
using UnityEngine.UI;

public class Panel_GameList : MonoBehaviour
{
    //Lobby,Coin,Gold,Tournamnet
    [SerializeField] private Button[] b_CoinList;
    [SerializeField] private Button[] b_GoldList;

    [SerializeField] private GameObject[] g_tournamentGameList;

    private void Start()
    {
        // Every status change comes through this single listener, so the disconnect check and the
        // button refresh always run together.
        GlobalEventSystem.Instance.AddPrimaryListener2<bool>(eEventType.Lobby_Update_TCP_Status, UpdateGameUIEvent);
    }

    private void Update()
    {

    }

    private void ShopOpenCHeck_Gold()
    {
        // The null check covers an empty slot, but b_GoldList must still hold at least seven
        // entries or this indexing throws.
        if (b_GoldList[6] != null)
        {
            // Index 6 of the gold list is disabled while a gold operation is pending or any
            // hold'em room process is running.
            if (Global_Data.gold_OperationType > 0 || Global_HoldemRoom.CountRunningProcesses() > 0)
            {
                b_GoldList[6].interactable = false;
            }
            else
            {
                b_GoldList[6].interactable = true;
            }
        }
    }


    private void UpdateGameUIEvent(bool isConnect)
    {

        if (!isConnect)
        {
            // On disconnect, if any tournament list is showing, the lobby goes back and this panel
            // is re-shown.
            if (g_tournamentGameList.ToList().FindAll(obj => obj.gameObject.activeSelf).Count > 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OnClickBackGameList);
                gameObject.SetActive(true);
            }
        }
        CheckButtonStatus(isConnect);
    }

    /// <summary>
    /// Both lists need at least two entries, since index 1 is read without a length check.
    /// </summary>
    private void CheckButtonStatus(bool isConnect)
    {
        //토너먼트 이상현상으로 인한 버튼 막기
        if (b_CoinList[1] != null)
        {
            if (isConnect)
            {
                b_CoinList[1].interactable = true;
            }
            else
            {
                b_CoinList[1].interactable = false;
            }
        }
        if (b_GoldList[1] != null)
        {
            if (isConnect)
            {
                b_GoldList[1].interactable = true;
            }
            else
            {
                b_GoldList[1].interactable = false;
            }
        }

    }

    public void OnClickBack()
    {
        gameObject.SetActive(false);
    }

    public void OnClickHoldemTour()
    {
        // The trailing 1 is the same in every room-info dispatch here; only the GameType differs.
        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateRoomInfoT2, GameType.Tornament, 1);
    }

    public void OnClickOmahaTour()
    {
    }

    public void OnClickCashHoldem()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateRoomInfoT2, GameType.Holdem, 1);
    }

    public void OnClickSitAndGo()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateRoomInfoT2, GameType.SitAndGo, 1);
    }

    public void OnClickCashOmaha()
    {
    }
}
