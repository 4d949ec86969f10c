using TALRAREL.Data;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Seat HUD popup: nick and money of the player at the chosen seat. Init must run before the
/// other calls.
/// </summary>
public class Graphic_UserHUDPopup : MonoBehaviour
{
    public RectTransform popupRect;
    [SerializeField] private Text t_nick;
    [SerializeField] private Text t_money;

    private Master_Holdem master;
    private int seatIndex = -1;

    public void Init(GameType _gameType, Master_Holdem _master)
    {
        master = _master;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the open popup from the current seat data.
    /// </summary>
    public void UpdateData()
    {
        if (!gameObject.activeSelf || seatIndex < 0)
        {
            return;
        }
        Fill();
    }

    /// <summary>
    /// Opens the popup for the seat at table position sideIndex.
    /// </summary>
    public void ShowPopup(int sideIndex)
    {
        seatIndex = sideIndex;
        Fill();
        gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        seatIndex = -1;
        gameObject.SetActive(false);
    }

    private void Fill()
    {
        foreach (PlayerSeat seat in master.Data.Seats)
        {
            if (seat.TablePosition == seatIndex)
            {
                t_nick.text = seat.GetDisplayName();
                t_money.text = HoldemUtility.FormatChipAmount(seat.TableMoney, false);
                return;
            }
        }
    }
}
