using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;

public class Panel_UserHUD : MonoBehaviour
{
    public GameType currentGameType;
    protected Master_Holdem holdemMaster;

    [SerializeField]
    protected Graphic_UserHUDPopup _graphic_UserHUD;
    [SerializeField]
    protected RectTransform[] _pos;

    public void BindHoldem(Master_Holdem _master)
    {
        // When the HUD option is off, a no-op listener is still registered for UpdateUserHUDData
        // (the seat's table position, as the chart takes it), and holdemMaster and the popup stay unset.
        if (!Global_Data.ClientSetting._userHUD)
        {
            _master.Events.AddListener<int>(eHoldemEventType.UpdateUserHUDData, UpdateDataEmpty);
            return;
        }

        holdemMaster = _master;

        holdemMaster.Events.AddListener<int>(eHoldemEventType.UpdateUserHUDData, MovePopupToSeat);
        holdemMaster.Events.AddListener(eHoldemEventType.CloseHUDPopup, HandleCloseHUDPopup);

        _graphic_UserHUD?.Init(currentGameType, _master);
    }

    void UpdateData()
    {
        _graphic_UserHUD?.UpdateData();
    }

    /// <summary>
    /// sideIndex must be a valid index into _pos; the popup is placed at that anchor before it is
    /// shown.
    /// </summary>
    public virtual void MovePopupToSeat(int sideIndex)
    {
        _graphic_UserHUD.popupRect.position = _pos[sideIndex].position;
        _graphic_UserHUD.ShowPopup(sideIndex);
    }

    public virtual void HandleCloseHUDPopup()
    {
        _graphic_UserHUD.ClosePopup();
    }

    void UpdateDataEmpty(int sideIndex)
    {
        return;
    }
}
