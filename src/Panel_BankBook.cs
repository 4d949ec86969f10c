using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Sound;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Panel_BankBook : Panel_KeyPadPopup
{
    protected override void Awake()
    {
        base.Awake();
        // Opening the bank book always switches to tab 1.
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickBankBook, BankBookEvent);
        GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.OnClickSafeT1, isPaid => BankBookEvent());
    }

    /// <summary>
    /// Opens on the coin tab once the safe's balances (a move of nothing) have arrived.
    /// </summary>
    private void BankBookEvent()
    {
        currentTab = 1;
        TALRAREL.Network.NetworkClient.SendRequest(RequestFactory.UpdateSafeMoney(token => { UpdateData(token); Show(); }, null, 0, 0, App.Resources.StringTable.GetString321()));
    }
}
