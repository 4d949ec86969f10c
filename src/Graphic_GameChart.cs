/*
 * Shows a player's hand statistics in one of three tabbed panels, one per game type. An
 * UpdateUserHUDData event stores the HUD index and opens the holdem tab. Each tab resets every
 * button and panel, marks its own button and records currentGameType. It then requests chart data
 * with game code 1, 2 or 3, the money flag autoIdx and the stored index. The response handler
 * fills the panel that matches currentGameType when the response arrives, builds two percentage
 * charts, and only then shows that panel and the popup. The money toggle changes autoIdx and
 * repeats the request for the current tab.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using TALRAREL.Holdem;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_GameChart : Panel_Animation
{
    public HandStatsPanel holdemContent;
    public HandStatsPanel tornamentContent;
    public HandStatsPanel sitandGoContent;
    public GameObject[] _paidCoinGame;
    public Button[] buttons;
    public Sprite[] onOff;

    /// <summary>
    /// Holds 1 or 0, set by the money toggle and sent with every chart request; starts at 1.
    /// </summary>
    private int autoIdx = 1;
    GameType currentGameType;
    private int _playerHudIndex;

    Master_Holdem master;

    public void Initialize(Master_Holdem _master)
    {
        master = _master;
        _master.Events.AddListener<int>(eHoldemEventType.UpdateUserHUDData, SetUserInfo);
    }

    void SetUserInfo(int hudIndex)
    {
        _playerHudIndex = hudIndex;
        // Every new HUD index opens the holdem tab, whichever tab was selected before.
        OnClickHoldemTab();
    }

    private void OnResponseApi_GameInfo(JToken token)
    {
        var result = Global_Data.Function.ToObjectOrDefault<ProfileData[]>(token);

        // A null or empty result leaves every panel hidden, as NoSelect left them, and Show is not
        // called.
        if (result == null)
            return;

        if (result.Length == 0)
            return;

        // holdemContent is the fallback for any game type other than the three checked below.
        HandStatsPanel content = holdemContent;
        if (currentGameType == GameType.Holdem)
            content = holdemContent;
        else if (currentGameType == GameType.SitAndGo)
            content = sitandGoContent;
        else if (currentGameType == GameType.Tornament)
            content = tornamentContent;

        // When GameHand is 0, these fields show the GetString268 text instead of numbers. The
        // best-hand field uses BestJokbo being -1 instead.
        content.t_hand.text = result[0].GameHand == 0 ? StringTable.GetString268() : HoldemUtility.FormatChipAmount(result[0].GameHand, false);
        content.t_maxPot.text = result[0].GameHand == 0 ? StringTable.GetString268() : HoldemUtility.FormatChipAmount(result[0].MaxWinMoney, false);
        // Win rate is wins over wins plus losses. For example, 3 wins and 1 loss give 3 / 4 * 100
        // = 75, formatted with GetString269 and followed by GetString270. No wins or losses gives
        // the GetString271 text.
        content.t_winRate.text = result[0].GameHand == 0 ? StringTable.GetString268() : result[0].WinGame + result[0].LoseGame != 0 ? ((float)result[0].WinGame / (float)(result[0].WinGame + result[0].LoseGame) * 100.0f).ToString(StringTable.GetString269()) + StringTable.GetString270() : StringTable.GetString271();
        content.t_bestHand.text = result[0].BestJokbo == -1 ? StringTable.GetString268() : HoldemUtility.GetBlindLevelLabel(result[0].BestJokbo);
        // VPIP is PreFlopBeting over PreFlopTotal; 6 of 20 gives 30. A total of 0 skips the
        // division and shows the GetString268 text, whatever GameHand is.
        content.t_vpip.text = result[0].PreFlopTotal != 0 ? ((float)result[0].PreFlopBeting / (float)result[0].PreFlopTotal * 100.0f).ToString(StringTable.GetString269()) + StringTable.GetString270() : StringTable.GetString268();

        // The order fold, check, raise, call maps by index onto the chart's graph entries. The
        // loops below run over the chart's entry count, so that count must not exceed four.
        int[] betData = new int[4]
        {
            result[0].FoldCnt,
            result[0].CheckCnt,
            result[0].RaiseCnt,
            result[0].CallCnt,
        };
        int total = 0;
        foreach (var item in betData)
            total += item;

        if (total == 0)
        {
            content.t_betRate.text = StringTable.GetString272();
            content.betChart.gameObject.SetActive(false);
            for (int i = 0; i < content.betChart.GetMeshGraphic().data.v_graphData.Count; i++)
                content.betChart.GetMeshGraphic().data.v_graphData[i].v_nowData = 0.0f;
        }
        else
        {
            content.t_betRate.text = StringTable.GetString273();
            content.betChart.gameObject.SetActive(true);
            // Each entry becomes a share of the total. Counts 2, 3, 1, 4 (total 10) give 20, 30,
            // 10 and 40.
            for (int i = 0; i < content.betChart.GetMeshGraphic().data.v_graphData.Count; i++)
                content.betChart.GetMeshGraphic().data.v_graphData[i].v_nowData = (float)betData[i] / (float)total * 100.0f;
        }
        // The toggle is assigned to itself after its data changes; any refresh from this line
        // comes from the toggle property's setter.
        content.betChart.toggle = content.betChart.toggle;

        // Fold counts per street, in the order pre-flop, flop, turn, river, are handled like the
        // bet chart. Counts 5, 3, 2, 0 give 50, 30, 20 and 0.
        int[] foldData = new int[4]
        {
            result[0].PreFlopFold,
            result[0].FlopFold,
            result[0].TurnFold,
            result[0].RiverFold,
        };
        total = 0;
        foreach (var item in foldData)
            total += item;

        if (total == 0)
        {
            content.t_foldRate.text = StringTable.GetString274();
            content.foldChart.gameObject.SetActive(false);
            for (int i = 0; i < content.foldChart.GetMeshGraphic().data.v_graphData.Count; i++)
                content.foldChart.GetMeshGraphic().data.v_graphData[i].v_nowData = 0.0f;
        }
        else
        {
            content.t_foldRate.text = StringTable.GetString275();
            content.foldChart.gameObject.SetActive(true);
            for (int i = 0; i < content.foldChart.GetMeshGraphic().data.v_graphData.Count; i++)
                content.foldChart.GetMeshGraphic().data.v_graphData[i].v_nowData = (float)foldData[i] / (float)total * 100.0f;
        }
        content.foldChart.toggle = content.foldChart.toggle;

        content.gameObject.SetActive(true);
        Show();
    }

    /// <summary>
    /// onOff[1] marks an unselected tab button; each tab handler then sets its own button to
    /// onOff[0].
    /// </summary>
    void NoSelect()
    {
        foreach (var item in buttons)
            item.image.sprite = onOff[1];
        holdemContent.gameObject.SetActive(false);
        tornamentContent.gameObject.SetActive(false);
        sitandGoContent.gameObject.SetActive(false);
    }

    public void OnClickHoldemTab()
    {
        NoSelect();
        currentGameType = GameType.Holdem;
        buttons[0].image.sprite = onOff[0];
        NetworkClient.Send(RequestFactory.Req_GetGameChart(1, autoIdx, _playerHudIndex, OnResponseApi_GameInfo));
    }

    public void OnClickTornamentTab()
    {
        NoSelect();
        currentGameType = GameType.Tornament;
        buttons[1].image.sprite = onOff[0];
        NetworkClient.Send(RequestFactory.Req_GetGameChart(2, autoIdx, _playerHudIndex, OnResponseApi_GameInfo));
    }

    public void OnClickSitAndGoTab()
    {
        NoSelect();
        currentGameType = GameType.SitAndGo;
        buttons[2].image.sprite = onOff[0];
        NetworkClient.Send(RequestFactory.Req_GetGameChart(3, autoIdx, _playerHudIndex, OnResponseApi_GameInfo));
    }

    public void OnClickMoneyToggle(bool b)
    {
        // b true sets autoIdx to 1 and shows every _paidCoinGame object; false sets it to 0 and
        // hides them.
        autoIdx = b ? 1 : 0;
        if (_paidCoinGame != null && _paidCoinGame.Length > 0)
        {
            foreach (var item in _paidCoinGame)
                item.SetActive(autoIdx == 1);
        }

        UpdateData();
    }

    private void UpdateData()
    {
        switch (currentGameType)
        {
            case GameType.Holdem: OnClickHoldemTab(); break;
            case GameType.Tornament: OnClickTornamentTab(); break;
            // With autoIdx 1, the sit-and-go tab is not requested. The holdem tab opens instead,
            // which also switches currentGameType to Holdem.
            case GameType.SitAndGo:
                if (autoIdx == 0)
                    OnClickSitAndGoTab();
                else
                    OnClickHoldemTab(); break;
        }
    }

}
