/*
 * Lets the local player look up another user by nickname and invite them to the current holdem
 * table. OnClickSearchTarget sends a lookup whose success or error callback fills the result text,
 * the online/offline markers and tmpFindUserIndex. OnClickInvite reads that state to decide
 * whether to build the invite. EmptyEditor clears all of it on open, on close and after every
 * invite attempt. SetHoldem must be called before an invite is sent, because the invite reads
 * table and seat data from master.
 */
using Newtonsoft.Json.Linq;
using App.Resources;
using TALRAREL.Network;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_FriendInvitePopup : Panel_Animation
{
    private Master_Holdem master;

    [SerializeField]
    private InputField if_targetNickname;
    [SerializeField]
    private Text t_resultTargerNickname;
    [SerializeField]
    private GameObject g_Online;
    [SerializeField]
    private GameObject g_Offline;

    /// <summary>
    /// Result of the last lookup: the found user's UserIdx, -1 when the user exists but is offline,
    /// and 0 after a reset or a nickname that was not found.
    /// </summary>
    private int tmpFindUserIndex = 0;

    public void SetHoldem(Master_Holdem _master)
    {
        master = _master;
    }

    void EmptyEditor()
    {
        if_targetNickname.text = StringTable.GetString127();
        t_resultTargerNickname.text = StringTable.GetString127();
        g_Online.SetActive(false);
        g_Offline.SetActive(false);

        tmpFindUserIndex = 0;
    }

    public void ShowPopup()
    {
        EmptyEditor();
        Show();
    }

    public void OnClickSearchTarget()
    {
        // A lookup of one's own nickname is refused here, before any request is sent.
        if (if_targetNickname.text == Global_Data.ServerInfo.Nick)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.UNABLE_REQUEST_MY_NICK, null, null, null));
            EmptyEditor();
            return;
        }
        NetworkClient.Send(HistoryRequests.Req_InviteFind(if_targetNickname.text, OnResponseApi_InviteFind, OnErrorApi_InviteFind));
    }

    public void OnClickInvite()
    {
        // Offline (-1) and self are rejected and close the popup. The unchecked case below keeps
        // the popup open so the user can search again.
        if (tmpFindUserIndex == -1)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.USER_OFFLINE, null, null, null));
            EmptyEditor();
            Hide(null);
            return;
        }

        if (tmpFindUserIndex == Global_Data.ServerInfo.UserIdx)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.UNABLE_REQUEST_MY_NICK, null, null, null));
            EmptyEditor();
            Hide(null);
            return;
        }

        // After a reset, tmpFindUserIndex is 0, which passes both checks above unless the own
        // UserIdx is 0. This text comparison is what stops an invite when no lookup has succeeded.
        if (t_resultTargerNickname.text == StringTable.GetString127())
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.UNABLE_REQUEST_UN_CHECK, null, null, null));
            EmptyEditor();
            return;
        }

        RoomResponse request = new RoomResponse();

        request.Room = master.Data.TableRules;
        request.Room.RoomNo = master.Data.MySeat.UserIdx;
        request.Room.Nick = master.Data.MySeat.GetNick();
        // Result carries the target's UserIdx from the lookup, while RoomNo and Nick carry the
        // inviting seat's data.
        request.Result = tmpFindUserIndex;

        ConnectionManager.HandleMessage(new ServerMessages.InviteFriendMessage(request));

        EmptyEditor();
        Hide(null);
    }

    public void OnClickClose()
    {
        EmptyEditor();
        Hide(null);
    }

    #region Search API
    private void OnResponseApi_InviteFind(JToken token)
    {
        InviteFindResult result = Global_Data.Function.ToObjectOrDefault<InviteFindResult>(token);

        t_resultTargerNickname.text = result.Nick;
        tmpFindUserIndex = result.UserIdx;

        g_Online.SetActive(true);
    }

    private void OnErrorApi_InviteFind(eErrorSymbol _error)
    {
        // Only NONICK and NOONLINE change the result state. Any other error leaves it as it was
        // and only clears the input below.
        switch (_error)
        {
            case eErrorSymbol.NONICK:
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOT_USER_NICK, null, null, null));
                t_resultTargerNickname.text = StringTable.GetString127();
                g_Offline.SetActive(false);
                g_Online.SetActive(false);
                tmpFindUserIndex = 0;

                break;
            case eErrorSymbol.NOONLINE:
                // An offline user keeps the typed nickname as the result and index -1, so a
                // following invite shows the offline dialog instead of the unchecked one.
                t_resultTargerNickname.text = if_targetNickname.text;
                g_Offline.SetActive(true);
                g_Online.SetActive(false);
                tmpFindUserIndex = -1;

                break;
        }
        if_targetNickname.text = StringTable.GetString127();
    }
    #endregion
}
