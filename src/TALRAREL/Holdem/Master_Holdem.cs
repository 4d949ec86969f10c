/*
 * Drives one Hold'em table view. Initialize forwards global app events into the table's own
 * Events, hands this master to the network handler and three UI panels, and records the starting
 * anchored position of every panel child. UpdateLayers derives a layer name from the room number,
 * so each table's room, utilities and camera see only their own objects. ShowTable and HideTable
 * fade the CanvasGroup, slide the panel children in or out, switch the countdown sounds, and flip
 * isShowUI, which stops either slide from running twice in a row. Initialize must run before
 * ShowTable, because ShowTable looks up initialPositions by key.
 */
namespace TALRAREL.Holdem
{
    using App.Resources;
    using TALRAREL.Data;
    using TALRAREL.Event;
    using TALRAREL.Network;
    using TALRAREL.Tcp;
    using DG.Tweening;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class Master_Holdem : MonoBehaviour
    {
        [SerializeField]
        private Pool_Holdem pool;
        [SerializeField]
        private CanvasGroup cg;
        [SerializeField]
        private Camera mycamera;
        [SerializeField]
        private GameObject room;
        [SerializeField]
        private GameObject utils;
        [SerializeField]
        private Local_Sound local_Sound;
        [SerializeField]
        protected GameObject[] userChipPos;
        [SerializeField]
        protected GameObject[] userCardPos;
        [SerializeField]
        protected GameObject[] sideChipPos;
        [SerializeField]
        protected GameObject mainPotPos;
        [SerializeField]
        protected TCP_Holdem network;
        [SerializeField]
        protected Panel_HoldemBg panel_bg;
        [SerializeField]
        protected Panel_HoldemUp panel_up;
        [SerializeField]
        protected Panel_HoldemUser panel_user;
        public bool firstRoomIntoCheck = true;
        /// <summary>
        /// Holds the x/y each panel child had at Initialize, so ShowTable can slide it back to an
        /// absolute x after a relative slide-out. Keys are the children's RectTransforms.
        /// </summary>
        protected Dictionary<RectTransform, Vector2> initialPositions = new Dictionary<RectTransform, Vector2>();
        /// <summary>
        /// True while the table is shown. It guards the slide loops so a second Show or Hide does
        /// not shift panels again.
        /// </summary>
        private bool isShowUI;
        public Data_Holdem Data { get; } = new Data_Holdem();

        public EventSystem_Holdem Events { get; } = new EventSystem_Holdem();

        public Pool_Holdem Pool
        {
            get
            {
                return this.pool;
            }
            set
            {
                this.pool = value;
            }
        }

        public Local_Sound LocalSound
        {
            get
            {
                return this.local_Sound;
            }
        }

        public ChatManager chatManager;
        public GameObject newChatNotice;

        /// <summary>
        /// Call once per instance. A second call throws, because Dictionary.Add rejects
        /// RectTransform keys that initialPositions already holds.
        /// </summary>
        public virtual void Initialize()
        {
            // Global listeners registered here are removed in OnDestroy through
            // RemoveAllFor(this).
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_UpdateStatus, new EventSystem.EventFunc(this.onRecvStatus));
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateCardType, new EventSystem.EventFunc(this.OnUpdateCardType));
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateTableColor, new EventSystem.EventFunc(this.OnUpdateTableColor));
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnUpdateCardColor, new EventSystem.EventFunc(this.OnUpdateCardColor));
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.HoldemSettingUpdate, new EventSystem.EventFunc(this.UpdateSetting));
            this.Events.AddListener(eHoldemEventType.RecvRoomIntoRoomMake, new EventSystem.EventFunc(this.OnRoomInto));
            this.Events.AddListener(eHoldemEventType.RecvGameInit, new EventSystem.EventFunc(this.RecvGameInit));
            // Each collaborator gets its master before it registers handlers, so those handlers
            // can already reach Data and Events.
            this.network.SetMasterHoldem(this);
            this.panel_bg.SetMaster(this);
            this.panel_up.SetMaster(this);
            this.panel_user.SetMaster(this);
            this.network.RegisterEventHandlers();
            this.panel_bg.RegisterEvents();
            this.panel_up.RegisterEvents();
            this.panel_user.RegisterEvents();

            // Only direct children of each panel are recorded, matching the children that
            // ShowTable, HideTable and SetPanelsOffscreen move.
            foreach (Transform v in this.panel_bg.transform)
            {
                RectTransform rt = v.GetComponent<RectTransform>();
                this.initialPositions.Add(rt, rt.anchoredPosition);
            }

            foreach (Transform v in this.panel_user.transform)
            {
                RectTransform rt = v.GetComponent<RectTransform>();
                this.initialPositions.Add(rt, rt.anchoredPosition);
            }

            foreach (Transform v in this.panel_up.transform)
            {
                RectTransform rt = v.GetComponent<RectTransform>();
                this.initialPositions.Add(rt, rt.anchoredPosition);
            }

            // Data receives the scene arrays themselves (arrays are reference types), so it shares
            // them with this component rather than holding its own lists.
            this.Data.SeatObjects = this.userChipPos;
            this.Data.SeatRoots = this.userCardPos;
            this.Data.ChipObjects = this.sideChipPos;
            this.Data.PotObject = this.mainPotPos;

            // Runs last so the layers use whatever RoomNumber Data holds at this point.
            this.UpdateLayers();
        }

        private void OnDestroy()
        {
            GlobalEventSystem.Instance.RemoveAllFor(this);
        }

        private void OnUpdateCardType()
        {
            this.Events.Dispatch(eHoldemEventType.OnUpdateCardType);
        }

        private void OnUpdateTableColor()
        {
            this.Events.Dispatch(eHoldemEventType.OnUpdateTableColor);
        }

        private void OnUpdateCardColor()
        {
            this.Events.Dispatch(eHoldemEventType.OnUpdateCardBack);
        }

        /// <summary>
        /// Skips the update until a status has arrived. Otherwise it re-applies the stored status
        /// in Data, then broadcasts the same RoomState object globally.
        /// </summary>
        private void onRecvStatus()
        {
            if (this.Data.RoomStatus == null)
            {
                return;
            }

            this.Data.UpdateRoomStatus(this.Data.RoomStatus.Status);
            GlobalEventSystem.Instance.Dispatch<RoomState>(eEventType.Holdem_ForceUpdateStatusT1, this.Data.RoomStatus);
        }

        /// <summary>
        /// Puts this table in its own render layers: the room and the root use prefix+N, the
        /// utilities use prefix+N+suffix, and the camera culls only those two layers.
        /// </summary>
        public void UpdateLayers()
        {
            // An out-of-range room number is only logged. Execution continues with the modulo
            // below.
            if (this.Data.RoomNumber < 0 || this.Data.RoomNumber >= 4)
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetInvalidSeatErrorTag(), StringTable.GetInvalidSeatErrorMessage(), false);

                Debug.LogWarning(StringTable.GetInvalidSeatWarningPrefix() + this.Data.RoomNumber.ToString() + StringTable.GetInvalidSeatWarningSuffix());
            }
            // Gives a 1-based index. RoomNumber 2 gives 3, 5 gives 2 (5 % 4 = 1), and -1 gives 0,
            // because C# % keeps the sign of the dividend.
            var temp_userpos = (this.Data.RoomNumber % 4) + 1;

            gameObject.layer = LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + temp_userpos.ToString());
            HoldemUtility.SetLayerRecursively(this.room, LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + temp_userpos.ToString()));
            HoldemUtility.SetLayerRecursively(this.utils, LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + temp_userpos.ToString() + StringTable.GetUtilsLayerSuffix()));
            this.mycamera.cullingMask = 0;
            // Assignment, not OR, so the culling mask is rebuilt from only the table layer, and
            // the next line adds the utils layer.
            this.mycamera.cullingMask = 1 << LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + temp_userpos.ToString());
            this.mycamera.cullingMask |= 1 << LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + temp_userpos.ToString() + StringTable.GetUtilsLayerSuffix());
        }

        /// <summary>
        /// Room entry sequence: clear pooled cards and chips, activate the room and camera, show
        /// the table, request a game id, and drop the HoldemTCPLogin block. Success and
        /// SendRoomReady are dispatched last, once the view is ready.
        /// </summary>
        protected void OnRoomInto()
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RoomInto);
            this.Pool.ReturnCardAndChips();
            this.room.SetActive(true);
            this.mycamera.gameObject.SetActive(true);
            this.ShowTable();
            NetworkClient.HasReq(RequestFactory.GameId());
            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RoomMakeSuccess);
            this.Events.Dispatch(eHoldemEventType.SendRoomReady);
        }

        /// <summary>
        /// A new game starts from an empty table, so pooled cards and chips are returned.
        /// </summary>
        protected void RecvGameInit()
        {
            this.Pool.ReturnCardAndChips();
        }

        /// <summary>
        /// isLeft picks the slide direction: true moves the panels 2×Screen.width to the left,
        /// false moves them right.
        /// </summary>
        public void HideTable(bool isLeft)
        {
            // This uses RoomNumber+1 without the modulo that UpdateLayers applies, so the two give
            // the same layer name only for room numbers 0–3.
            this.mycamera.cullingMask &= ~(1 << LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + (this.Data.RoomNumber + 1).ToString() + StringTable.GetUtilsLayerSuffix()));
            // The camera is switched off only after the 0.2 s fade finishes, so the fade stays
            // visible.
            this.cg.DOFade(0f, 0.2f).OnComplete(() => {
                this.mycamera.gameObject.SetActive(false);
            });

            if (this.isShowUI)
            {
                foreach (Transform v in this.panel_bg.transform)
                {
                    // SetRelative makes the move an offset from the current x. ShowTable later
                    // restores the absolute x from initialPositions.
                    v.GetComponent<RectTransform>().DOAnchorPosX(!isLeft ? Screen.width * 2 : -Screen.width * 2, 0.2f).SetRelative();
                }

                foreach (Transform v in this.panel_user.transform)
                {
                    v.GetComponent<RectTransform>().DOAnchorPosX(!isLeft ? Screen.width * 2 : -Screen.width * 2, 0.2f).SetRelative();
                }

                foreach (Transform v in this.panel_up.transform)
                {
                    var panel = v.GetComponent<RectTransform>();
                    panel.DOAnchorPosX(!isLeft ? Screen.width * 2 : -Screen.width * 2, 0.2f).SetRelative();
                }
            }

            // The three countdown sounds are silenced whatever the user settings say. ShowTable
            // turns them on again from the global settings.
            this.local_Sound.Siren_CountDownSoundControl(false);

            this.local_Sound.SiareSound_CountDown(false);

            this.local_Sound.SorrySound_CountDown(false);

            // Input is blocked at once, not at the end of the fade.
            this.cg.blocksRaycasts = false;
            this.isShowUI = false;
        }

        public void ShowTable()
        {
            // Input, the camera and the utils layer return only after the fade to full opacity
            // completes.
            this.cg.DOFade(1f, 0.2f).OnComplete(() =>
            {
                this.cg.blocksRaycasts = true;
                this.mycamera.gameObject.SetActive(true);
                this.mycamera.cullingMask |= 1 << LayerMask.NameToLayer(StringTable.GetLayerNamePrefix() + (this.Data.RoomNumber + 1).ToString() + StringTable.GetUtilsLayerSuffix());
            });

            if (!this.isShowUI)
            {
                foreach (Transform v in this.panel_bg.transform)
                {
                    var panel = v.GetComponent<RectTransform>();
                    panel.DOAnchorPosX(this.initialPositions[panel].x, 0.2f);
                }

                foreach (Transform v in this.panel_user.transform)
                {
                    var panel = v.GetComponent<RectTransform>();
                    // The completion callback is attached per child, so RecvGameDealerT1(false) is
                    // dispatched once for every direct child of panel_user.
                    panel.DOAnchorPosX(this.initialPositions[panel].x, 0.2f)
                        .OnComplete(() => {
                            this.Events.Dispatch<bool>(eHoldemEventType.RecvGameDealerT1, false);
                        });
                }

                foreach (Transform v in this.panel_up.transform)
                {
                    var panel = v.GetComponent<RectTransform>();
                    panel.DOAnchorPosX(this.initialPositions[panel].x, 0.2f);
                }
            }

            // Each sound follows its own global setting: background music, sound effects and
            // voice.
            this.local_Sound.Siren_CountDownSoundControl(Global_Data.BackgroundMusicOn);
            this.local_Sound.SiareSound_CountDown(Global_Data.SoundEffectsOn);
            this.local_Sound.SorrySound_CountDown(Global_Data.VoiceOn);
            this.NotifyCameraChange();
            this.isShowUI = true;
        }

        /// <summary>
        /// CameraIndex carries the layer that UpdateLayers gave this GameObject, not RoomNumber.
        /// </summary>
        public void NotifyCameraChange()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OnT1, this.Data.RoomNumber);
            GlobalEventSystem.Instance.Dispatch<CameraHolder>(eEventType.Holdem_CameraChange, new CameraHolder
            {
                MainCamera = this.mycamera,
                CameraIndex = this.gameObject.layer
            });
        }

        /// <summary>
        /// A zero-duration tween places the children at an absolute x of ±2×Screen.width at once.
        /// isLeft true puts them on the right, and a later ShowTable slides them back. isShowUI is
        /// left unchanged.
        /// </summary>
        public void SetPanelsOffscreen(bool isLeft)
        {
            foreach (Transform v in this.panel_bg.transform)
            {
                v.GetComponent<RectTransform>().DOAnchorPosX(!isLeft ? -Screen.width * 2 : Screen.width * 2, 0f);
            }

            foreach (Transform v in this.panel_user.transform)
            {
                v.GetComponent<RectTransform>().DOAnchorPosX(!isLeft ? -Screen.width * 2 : Screen.width * 2, 0f);
            }

            foreach (Transform v in this.panel_up.transform)
            {
                var panel = v.GetComponent<RectTransform>();
                panel.DOAnchorPosX(!isLeft ? -Screen.width * 2 : Screen.width * 2, 0f);
            }
        }

        public bool IsTableShown()
        {
            return this.isShowUI;
        }

        private void UpdateSetting()
        {
            this.Events.Dispatch(eHoldemEventType.UpdateSetting);
        }

        public void SetChatNoticeActive(bool isActive)
        {
            this.newChatNotice.SetActive(isActive);
        }

        public Panel_HoldemUser GetUserPanel()
        {
            return this.panel_user;
        }

        /// <summary>
        /// Asks for barcode info for the current server bno and stores the result in
        /// Global_Data.HasBarcodeFlag. A null response leaves the flag as it was, and the error
        /// callback does nothing.
        /// </summary>
        public void SendRoomRequest()
        {
            NetworkClient.HasReq(HistoryRequests.AsyncBarcodeInfo(Global_Data.ServerInfo.bno, (response) => {
                if (response == null)
                {
                    return;
                }
                // Reads the flag field of the JSON response as an integer. Only 1 sets the flag;
                // any other number, such as 0 or 2, clears it.
                var store = int.Parse(JObject.Parse(response.ToString())[StringTable.GetResponseFlagKey()].ToString());
                if (store == 1)
                {
                    Global_Data.HasBarcodeFlag = true;
                }
                else
                {
                    Global_Data.HasBarcodeFlag = false;
                }
            }, (error) => { }));
        }
    }
}
