/*
 * Holds in-game and account data classes and two serializable UI helpers. PanelTab switches a
 * tab's look and content between active and inactive and shows an alarm badge with a count, and
 * OptionTab paints an on/off button pair with given sprites and label colors. The data classes
 * cover prizes, rebuy popups, nickname, adult check, maintenance, ping, emoticons, the safe, shop
 * points, hand history and free charge. The UnityEngine using lets Color32 resolve in OptionTab.
 */
using UnityEngine;
using System;

namespace TALRAREL.Data
{
    public class InGamePrizeData
    {
        public string Title;
        public long Prize;
        public int Rank;
        /// <summary>
        /// loseuser and tourloseuser are separate arrays of the same loseinfo type; LoseCnt is
        /// stored on its own and is not derived from either length.
        /// </summary>
        public ServerData2.loseinfo[] loseuser;
        public ServerData2.loseinfo[] tourloseuser;
        public int LoseCnt;
        public byte Finish;
        public int Ticket;
        public string TicketName;
    }
    public class RebuyPopupData
    {
        // 리바이 횟수
        public byte RebuyPop;
        //현재 유저가 필드에 나가있을 때 잔액
        public long n64UserMoney;
        //리바이 비용
        public long RebuyMoney;
        //리바이 단일 수수료
        public int Fee;

        //리바이로 득하는 칩
        public int RebuyChip;
        //리바이 남은 횟수
        public int RebuyRemainCnt;
        //리바이 총 횟수
        public int RebuyTotalCnt;
    }

    // 유저 정보 요청
    public class NickData
    {
        public string Nick;
        public int FreeCnt;
        public int GemPrice;
    }

    // 성인인증
    public class AdultData
    {
        public int Verification;
        public string token;
    }

    // 패치
    public class MaintenanceData
    {
        public string msg;
    }

    // 핑
    public class PingData
    {
        public string token;
    }

    #region 메인 미션 체크
    public class MissionAlarmData
    {
        public string title;
    }
    #endregion

    #region 이모티콘 및 사운드팩
    public class EmoticonDeckData
    {
        public int EmoticonIdx;
    }
    public class EmoticonData
    {
        // 전체 이모티콘 / 덱 사용 이모티콘
        public int EmoticonType;
        // 설정된 이모티콘
        public int EmoticonIndex;
        public int EmoticonTargetIndex;
    }
    #endregion

    #region 금고
    // 금고 보유, 유저 보유 결과 확인
    public class SafeData
    {
        public long Money;
        public long Gold;
        public long SafeMoney;
        public long SafeGold;
        public long UserMoney; // SafeResult
        public long UserGold; // SafeResult
    }
    public class SafeLogData
    {
        public long Money;
        public long Gold;
        public string RegDate;
    }
    #endregion

    #region 샵전용 유저 포인트
    public class MyPoint
    {
        // 보유 골드(샵 포인트)
        public long gold;
        // 보유 코인 캐시(현재 지갑)
        public long coin;
        // 전체 골드(샵 포인트)
        public long UserGold;
        // 전체 코인(현재 지갑)
        public long UserMoney;
    }
    public class MyShopPoint
    {
        public long gold_point;
    }
    #endregion

    #region 핸드 히스토리
    public class HandHistoryListData
    {
        public string Idx;
        public string HandCard;
        // 승리자
        public string winnick;
        // 배팅금액 확인
        public long Total;
    }
    #endregion

    // 카드 베팅 칩
    public class FreechargeData
    {
        // 카드 충전 보유량
        public int FreeCharge;
        public long Gold;           // 보너스칩(골드)
    }

    // Tab Controller
    [System.Serializable]
    public class PanelTab
    {
        /// <summary>
        /// Serializable on the class lets Unity fill these references from the inspector.
        /// </summary>
        public UnityEngine.UI.Text t_title;
        public UnityEngine.GameObject g_dot;
        public UnityEngine.GameObject g_alarm;
        public UnityEngine.UI.Text t_alaramCount;
        public UnityEngine.GameObject g_content;

        /// <summary>
        /// Activate and Deactivate mirror each other: a black title with dot and content shown, or
        /// a white title with both hidden. Each null reference is skipped, and g_alarm is left
        /// untouched.
        /// </summary>
        public void Activate()
        {
            if (t_title != null) { t_title.color = UnityEngine.Color.black; }
            if (g_dot != null) g_dot.SetActive(true);
            if (g_content != null) g_content.SetActive(true);
        }

        public void Deactivate()
        {
            if (t_title != null) { t_title.color = UnityEngine.Color.white; }
            if (g_dot != null) g_dot.SetActive(false);
            if (g_content != null) g_content.SetActive(false);
        }

        /// <summary>
        /// Does nothing unless both the badge and its text are set; a count of 0 or less hides the
        /// badge, while 3 shows it with the text "3".
        /// </summary>
        public void SetAlarmCount(int count)
        {
            if (g_alarm == null) return;
            if (t_alaramCount == null) return;
            if (count <= 0)
            {
                HideAlarm();
                return;
            }
            g_alarm.SetActive(true);
            t_alaramCount.text = count.ToString();
        }

        /// <summary>
        /// SetAlarmCount calls this only after checking g_alarm, so direct callers need g_alarm
        /// assigned.
        /// </summary>
        public void HideAlarm()
        {
            g_alarm.SetActive(false);
        }


    }

    [System.Serializable]
    public class OptionTab
    {
        public UnityEngine.UI.Button b_on;
        public UnityEngine.UI.Button b_off;

        /// <summary>
        /// The on button gets toOn and a white label, and the off button gets toOff and a grey
        /// label of 149,149,149. A label is the Text on the button's first child and is recolored
        /// only when a child exists.
        /// </summary>
        public void SetSelectedSprites(UnityEngine.Sprite toOn, UnityEngine.Sprite toOff)
        {
            b_on.image.sprite = toOn;
            b_off.image.sprite = toOff;
            if (b_on.gameObject.transform.childCount > 0)
                b_on.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color = UnityEngine.Color.white;
            if (b_off.gameObject.transform.childCount > 0)
                b_off.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color = new Color32(149, 149, 149, 255);
        }

        /// <summary>
        /// The parameters come in the order toOff, toOn, yet b_on still receives toOn; only the
        /// label colors swap, which leaves b_on grey and b_off white.
        /// </summary>
        public void SetSwappedSprites(UnityEngine.Sprite toOff, UnityEngine.Sprite toOn)
        {
            b_on.image.sprite = toOn;
            b_off.image.sprite = toOff;
            if (b_on.gameObject.transform.childCount > 0)
                b_on.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color = new Color32(149, 149, 149, 255);
            if (b_off.gameObject.transform.childCount > 0)
                b_off.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color = UnityEngine.Color.white;
        }
    }
}
