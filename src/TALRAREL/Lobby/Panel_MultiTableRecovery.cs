/*
 * Recovery dialog that lists the player's connections so up to three games can be rejoined.
 * ShowMultiTableRecoveryT1 rebuilds one toggle for each entry that is in a game or marked
 * disconnected. Each toggle's listener caps the selection at three and updates the counter text.
 * OK starts a coroutine that dispatches a forced Hold'em join for each selected entry, half a
 * second apart, and hides the dialog.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using App.Resources;

namespace TALRAREL.Lobby
{
    public class Panel_MultiTableRecovery : Panel_Animation
    {
        public ScrollRect rect;
        public Text t_selectGames;

        public Transform togglePrefab;
        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener2<ConnListData[]>(eEventType.ShowMultiTableRecoveryT1, ShowToggle);
        }

        private void ShowToggle(ConnListData[] data)
        {
            // Old toggles are cleared before rebuilding, so repeated events do not stack entries.
            foreach (Transform trans in rect.content)
                Destroy(trans.gameObject);

            for (int i = 0; i < data.Length; i++)
            {
                // 출력 조건
                if (data[i].isgame != 0 || data[i].disconn == 1)
                {
                    {
                        var toggle = Instantiate(togglePrefab, rect.content).GetComponent<GameInfoView>();
                        toggle.SetGameInfoAltThree(data[i]);

                        var t = toggle.GetComponent<Toggle>();
                        // The listener counts every toggle in the content, so the cap applies to
                        // the whole list, not just this toggle.
                        t.onValueChanged.AddListener(delegate (bool a)
                        {
                            var count = 0;
                            foreach (Transform trans in rect.content)
                            {
                                if (trans.GetComponent<Toggle>().isOn)
                                    count++;

                            }

                            // Turning on a fourth toggle switches it back off. That assignment
                            // re-enters this listener with a false value, which recounts and
                            // rewrites the counter.
                            if (a && count > 3)
                            {
                                t.isOn = false;
                                return;
                            }

                            t_selectGames.text = count.ToString() + StringTable.GetMultiTableCountText();
                        });
                    }
                }
            }
            // The counter is reset to 0 after the list is rebuilt.
            t_selectGames.text = 0.ToString() + StringTable.GetMultiTableCountText();
            Open();
        }

        /// <summary>
        /// Recounts the selections for the counter but does not enforce the three-game cap.
        /// </summary>
        public void OnClickToggle(bool b)
        {
            var select = 0;
            foreach (Transform trans in rect.content)
            {
                if (trans.GetComponent<Toggle>().isOn)
                {
                    select++;
                }
            }
            t_selectGames.text = select.ToString() + StringTable.GetMultiTableCountText();
        }
        public void OnClickOK()
        {
            StartCoroutine(ProgressGame());
            Hide(null);
        }
        IEnumerator ProgressGame()
        {
            foreach (Transform trans in rect.content)
            {
                if (trans.GetComponent<Toggle>().isOn)
                {
                    var connData = trans.GetComponent<GameInfoView>().GetConnListForView();

                    // A selected entry with isgame 0, listed only because it is disconnected, is
                    // skipped rather than joined.
                    if (connData.isgame == 0)
                        continue;

                    // Each join is followed by a 0.5 second wait before the next selected entry is
                    // handled.
                    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinForceT1, connData);

                    // 연결 확인, 보장X
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }
    }
}
