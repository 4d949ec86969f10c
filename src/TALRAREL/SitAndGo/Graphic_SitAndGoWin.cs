/*
 * Popup for a tournament prize result. Win fills the title, prize, rank and a list of eliminated
 * players from one InGamePrizeData, stops the room's resume coroutine and shows the popup. A game
 * close event or a finished result hides the cancel object. Of the two buttons, one only hides the
 * popup and the other asks to leave the room.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using TALRAREL.Network;
using App.Resources;
using DG.Tweening;

namespace TALRAREL.SitAndGo
{
    public class Graphic_SitAndGoWin : Graphic_PopUp
    {
        protected Master_Holdem holdem;

        public Text t_title;
        public Text t_prize;

        public Text t_rank;

        public Text t_myFailuser;


        public Image i_icon;

        public GameObject g_cancle;

        public ScrollRect UserScrollRect;
        public GameObject winUserPrefab;


        public virtual void RegisterEvents(Master_Holdem m)
        {
            holdem = m;
            holdem.Events.AddListener<InGamePrizeData>(eHoldemEventType.RecvPrize, Win);
            holdem.Events.AddListener(eHoldemEventType.RecvGameClose, RecvGameClose);
        }
        void Win(InGamePrizeData data)
        {
            t_title.text = data.Title;
            t_prize.text = HoldemUtility.FormatChipAmount(data.Prize, false);
            i_icon.sprite = holdem.Data.RoomSettings.IsPaid ? Global_Sprite.GetIconSprite(IconType.money) : Global_Sprite.GetIconSprite(IconType.gold);
            
            // A ticket prize replaces both the amount text and the icon set just above.
            if (data.Ticket == 1)
            {
                t_prize.text = data.TicketName;
                i_icon.sprite = Global_Sprite.GetIconSprite(IconType.ticket);
            }

            t_rank.text = data.Rank.ToString() + StringTable.GetString7810();

            // A Finish value of 1 hides g_cancle; any other value shows it.
            if (data.Finish == 1)
            {
                g_cancle.SetActive(false);
            }
            else
            {
                g_cancle.SetActive(true);
            }

            // Old entries are removed first so that repeated results do not stack up in the list.
            foreach (Transform t in UserScrollRect.content)
            {
                Destroy(t.gameObject);
            }

            // When the tournament list is present, the count label uses the server's LoseCnt;
            // otherwise it counts the entries of loseuser that are shown.
            if (data.tourloseuser != null)
            {
                for (int i = 0; i < data.tourloseuser.Length; i++)
                {
                    // Entries with an empty nick are skipped and get no row.
                    if (!string.IsNullOrEmpty(data.tourloseuser[i].Nick))
                    {
                        // The prefab's root Image takes the avatar, and the Text on its first
                        // child takes the nick.
                        GameObject failuser = Instantiate(winUserPrefab, UserScrollRect.content);
                        failuser.GetComponent<Image>().sprite = Global_Sprite.GetAvatarSprite((AvatarType)data.tourloseuser[i].Avata);
                        failuser.transform.GetChild(0).GetComponent<Text>().text = data.tourloseuser[i].Nick;
                    }
                }
                t_myFailuser.text = StringTable.GetString7811() + data.LoseCnt .ToString()+ StringTable.GetString7812();
            }
            else
            {
                int failuserCount = 0;
                // This path reads loseuser directly, so it expects that array whenever
                // tourloseuser is null.
                for (int i = 0; i < data.loseuser.Length; i++)
                {
                    if (!string.IsNullOrEmpty(data.loseuser[i].Nick))
                    {
                        failuserCount += 1;
                        GameObject failuser = Instantiate(winUserPrefab, UserScrollRect.content);
                        failuser.GetComponent<Image>().sprite = Global_Sprite.GetAvatarSprite((AvatarType)data.loseuser[i].Avata);
                        failuser.transform.GetChild(0).GetComponent<Text>().text = data.loseuser[i].Nick;
                    }
                }
                t_myFailuser.text = StringTable.GetString7811() + failuserCount.ToString() + StringTable.GetString7812();
            }

            // The room's resume coroutine, looked up by the current room UID, is stopped before
            // the popup shows.
            NetworkClient.StopResumeCoroutine(RequestFactory.GetRoomUID());

            OnAfterShow();
        }

        void RecvGameClose ()
        {
            g_cancle.SetActive(false);
        }

        public void OnClickObserve()
        {
            Hide();
        }

        public void OnClickOk()
        {
            holdem.Events.Dispatch(eHoldemEventType.SendRoomOut);
        }
    }
}
