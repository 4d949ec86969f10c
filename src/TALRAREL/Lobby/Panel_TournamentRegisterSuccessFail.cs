/*
 * Shows the result popup after a tournament registration or cancellation. TourRegisterSuccessT2
 * and TourCancleT2 events each send a request carrying the tournament idx and a success flag. The
 * response callback expects exactly one TournamentRoomInfo, fills in the texts, refreshes the
 * player's info and shows the popup. A registration also adds the room to the wait list and shows
 * the time left until the start. Closing, either by B_Ok or by an UpdateTournamentSuccessFailT1
 * event with a matching idx, dispatches the stored room as TourRoomInfoUpdateT1.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
        public class Panel_TournamentRegisterSuccessFail : Panel_Animation
        {
                /// <summary>
                /// Popup Content
                /// </summary>
                [SerializeField] private Text t_successOrFail;
                [SerializeField] private Text t_title;
                [SerializeField] private Text t_context;


                /// <summary>
                /// The room from the last valid response; it stays null until one arrives, which
                /// OnUpdateTournamentSuccessFailT1 checks for.
                /// </summary>
                private TournamentRoomInfo tourRoomInfo;

                protected override void Awake()
                {
                        base.Awake();
                        GlobalEventSystem.Instance.AddPrimaryListener3<string, int>(eEventType.TourCancleT2, OnTourCancleT2);
                        GlobalEventSystem.Instance.AddPrimaryListener3<string, int>(eEventType.TourRegisterSuccessT2, OnTourRegisterSuccessT2);
                        GlobalEventSystem.Instance.AddPrimaryListener2<string>(eEventType.UpdateTournamentSuccessFailT1, OnUpdateTournamentSuccessFailT1);
                }

                #region EventSystem
                private void OnTourCancleT2(string idx, int success)
                {
                        // An integer success of 1 becomes true and any other value false;
                        // OnResponseOK_TourCancle runs when the reply arrives, and no failure
                        // callback is given.
                        NetworkClient.Send(TextRequestRunner.FetchWithCallback(idx, success == 1 ? true : false, OnResponseOK_TourCancle, null));
                }
                private void OnTourRegisterSuccessT2(string idx, int success)
                {
                        NetworkClient.Send(TextRequestRunner.FetchWithCallback(idx, success == 1 ? true : false, OnResponseOK_TourRegister, null));
                }
                /// <summary>
                /// Returns without showing anything when the response can't be read as an array, or
                /// holds anything other than exactly one room.
                /// </summary>
                private void OnResponseOK_TourRegister(JToken jToken) //토너 결제 성공, 대기실 패킷 리턴
                {
                        TournamentRoomInfo[] res_tournaments = Global_Data.Function.ToObjectOrDefault<TournamentRoomInfo[]>(jToken);

                        if (res_tournaments == null) //결과 획인
                                return;
                        if (res_tournaments.Length != 1)
                                return;

                        tourRoomInfo = res_tournaments[0];

                        t_successOrFail.text = StringTable.GetString8698();
                        t_title.text = tourRoomInfo.Title;
                        // Time until the start: the parsed StartTime ticks minus the current UTC
                        // ticks. A negative value means the start has passed, so GetString8699 is
                        // shown instead of a countdown.
                        TimeSpan ts = new TimeSpan((DateTime.Parse(tourRoomInfo.StartTime).Ticks - DateTime.UtcNow.Ticks));
                        if (ts.Ticks < 0)
                        {
                                t_context.text = StringTable.GetString8699();
                        }
                        else
                        {
                                // Each part with a zero value is replaced by GetString127. Seconds
                                // appear only when the minute part is zero. For 1 day, 2 hours, 0
                                // minutes and 30 seconds, it shows days, hours and seconds. For 5
                                // minutes 10 seconds, it shows only the minutes.
                                t_context.text = (ts.Days > 0 ? ts.Days.ToString() + StringTable.GetString8487() : StringTable.GetString127()) +
                                                                        (ts.Hours > 0 ? ts.Hours.ToString() + StringTable.GetString8700() : StringTable.GetString127()) +
                                                                        (ts.Minutes > 0 ? ts.Minutes.ToString() + StringTable.GetString8701() : StringTable.GetString127()) +
                                                                        (ts.Minutes <= 0 ? ts.Seconds.ToString() + StringTable.GetString8702() : StringTable.GetString127()) + PopupMessages.NewLine;

                        }
                        // Balances changed after paying, so the player's info is requested again.
                        NetworkClient.Send(RequestFactory.GetMyInfo());
                        // Only a successful registration adds the room to the wait list; a
                        // cancellation does not.
                        GlobalEventSystem.Instance.Dispatch<TournamentRoomInfo>(eEventType.AddTournamentWaitList, tourRoomInfo);
                        Show();
                }
                private void OnResponseOK_TourCancle(JToken jToken)
                {
                        TournamentRoomInfo[] res_tournaments = Global_Data.Function.ToObjectOrDefault<TournamentRoomInfo[]>(jToken);

                        if (res_tournaments == null) //결과 획인
                                return;
                        if (res_tournaments.Length != 1)
                                return;

                        tourRoomInfo = res_tournaments[0];

                        t_successOrFail.text = StringTable.GetString8703();
                        t_title.text = tourRoomInfo.Title;
                        // Both result texts use the same GetString8703 string for a cancellation.
                        t_context.text = StringTable.GetString8703();


                        NetworkClient.Send(RequestFactory.GetMyInfo());
                        Show();
                }

                #endregion

                #region public
                /// <summary>
                /// Tells other listeners about the latest room state before hiding; tourRoomInfo
                /// may still be null if no valid response has arrived.
                /// </summary>
                public void B_Ok()
                {
                        GlobalEventSystem.Instance.Dispatch<TournamentRoomInfo>(eEventType.TourRoomInfoUpdateT1, tourRoomInfo);
                        Hide();
                }

                private void OnUpdateTournamentSuccessFailT1(string tour_idx)
                {
                        if (tourRoomInfo == null)
                                return;

                        // Closes the popup only for the tournament it is showing; other idx values
                        // are ignored.
                        if (tourRoomInfo.Idx == tour_idx)
                                B_Ok();
                }
                #endregion
        }
}
