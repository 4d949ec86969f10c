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
    }

    private void BankBookEvent()
    {
        currentTab = 1;
    }
}
