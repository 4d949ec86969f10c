/*
 * Lobby attendance panel driven by global events: an attendance click shows it, a successful
 * reward receipt hides it, and the close button deactivates it directly.
 */
using TALRAREL.Event;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
    public class Panel_Attendance : Panel_Animation
    {
        #region Variables

        [SerializeField] private GameObject back;

        /// <summary>
        /// Serializable so the Inspector can fill each day slot with its animator, image, price
        /// text and check mark.
        /// </summary>
        [System.Serializable]
        public struct Attendance
        {
            public Animator animator;
            public Image i_image;
            public Text t_price;
            public GameObject g_check;
        }

        public Attendance[] days;
        /// <summary>
        /// Sprites assigned in the Inspector for reward images.
        /// </summary>
        [SerializeField] private Sprite[] i_rewardSprites;

        #endregion Variables

        #region Unity

        protected override void Awake()
        {
            base.Awake();
            // Listeners are registered in Awake, so the panel reacts to these events only after it
            // has awoken.
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickAttendance, OnClickAttendance);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateAttendance, OnUpdatePanel);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ShowRecvSuccess, OnSuccessRecvReward);
        }

        #endregion Unity

        private void OnClickAttendance()
        {
            Show();
        }

        private void OnUpdatePanel()
        {
        }

        private void OnAttendanceSuccess(JToken a_body)
        {
        }

        private void FailCallbackAttendance(JToken a_body)
        {
        }

        public void OnClickClose()
        {
            // Deactivates the GameObject directly rather than going through Hide.
            gameObject.SetActive(false);
        }

        public void OnClickUpdateAttendance()
        {
        }

        private void OnSuccessRecvReward()
        {
            Hide();
        }
    }
}
