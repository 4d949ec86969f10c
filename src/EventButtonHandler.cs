/*
 * Gives UI code entry points, taking no argument or one bool, that each forward a single
 * eEventType to GlobalEventSystem.Instance.Dispatch. The effect of a click therefore depends
 * entirely on whichever listeners handle that event, and the component keeps no state of its own.
 */
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

public class EventButtonHandler : MonoBehaviour
{

    public void OnClickAttendance()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickAttendance);
    }
    public void OnClickAvatarEdit()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickAvatarEdit);
    }
    /// <summary>
    /// Opens the lobby nickname editor; isFree shows its cancel button (a free change).
    /// </summary>
    public void OnClickNickEditT1(bool isFree)
    {
        // The flag travels as the dispatch payload alongside the event type.
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickNickEditT1, isFree);
    }
    public void OnSelectChannelT1()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_SelectChannelT1);
    }
    public void TriggerEventMinus9()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Game_Game_Select_Right_Bottom_Button_Disable_Off);
    }
    public void TriggerEventMinus46()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Game_Popup_Result_Zero_Card);
    }
}
