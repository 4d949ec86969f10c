using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Intro
{
    /// <summary>
    /// 약관동의 패널 한정입니다.
    /// </summary>
    public class Panel_Atterm : Panel_Animation
    {
        [SerializeField] private Graphic_AttermContent attermContent;

        protected override void Awake()
        {
            base.Awake();
            // The event flag chooses between sign-up and consent-only mode before the panel shows.
            GlobalEventSystem.Instance.AddPrimaryListener2<bool>(eEventType.ShowAttermPanelT1, a => { attermContent.SetSignUpMode(a); Show_Execute(); });
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.HideAttermPanel, OnEventHide);
        }

        private void OnEventHide() { Hide(null); }

        /// <summary>
        /// The close-confirm dialog appears only when the panel is open and topmost among its
        /// siblings.
        /// </summary>
        protected override void Hide_Execute()
        {
            if (isOpen && transform.GetSiblingIndex() == transform.parent.childCount - 1)
                GlobalEventSystem.Instance.Dispatch(eEventType.TwoButtonT1, new DialogOptions(PopupMessages.CloseTermsConfirm, delegate { HoldemUtility.RefreshAspectRatio(); }, null, null));
        }
    }
}
