/*
 * Lobby notice banners. A reply of NoticeData is filtered to entries with a nonzero Banner. Each
 * notice whose idx has not been kept before is recorded and pushed into an existing child of
 * parent. NoticeList lasts across replies, so a given idx is written to a child only the first
 * time it arrives.
 */
using TALRAREL.Data;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;
using TALRAREL.Event;
using DG.Tweening;
using System;
using Object = UnityEngine.Object;

namespace TALRAREL.Lobby
{
    public class Panel_LobbyNoticeBanner : MonoBehaviour
    {
        public GameObject prefab_notice;
        [SerializeField] private Transform parent;

        private List<NoticeData> NoticeList = new List<NoticeData>();

        void Awake()
        {
        }
        protected virtual void OnNoticesReceived(JToken token)
        {
            NoticeData[] noticeList = Global_Data.Function.ToObjectOrDefault<NoticeData[]>(token);
            if (noticeList == null)
            {
                return;
            }

            // Both a null and an empty reply leave the banners and NoticeList untouched.
            if (noticeList.Length == 0)
            {
                return;
            }
            for (int i = 0; i < noticeList.Length; i++)
            {
                if (noticeList[i].Banner != 0)
                {
                    bool isDuplicated = false;
                    // The duplicate check is a linear scan by idx over every notice kept so far.
                    foreach (var have in NoticeList)
                    {
                        if (have.idx == noticeList[i].idx)
                        {
                            isDuplicated = true;
                            break;
                        }
                    }
                    if (!isDuplicated)
                    {
                        NoticeList.Add(noticeList[i]);

                        // The child is chosen by the notice's position in this reply, so parent
                        // must already have a child at that index.
                        parent.GetChild(i).GetComponent<NoticeItem>().SetNoticeData(noticeList[i]);
                        continue;
                    }
                }
            }
        }
    }
}
