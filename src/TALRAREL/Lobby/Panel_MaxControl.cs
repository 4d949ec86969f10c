/*
 * Dialog for choosing an entry-cash limit from a row of toggles. OnClickMaxChangeT1 opens it with
 * the given toggle selected. OnClickChange turns the first selected toggle into a multiple of
 * limitUnit and sends it. On the reply it raises SettingUpdate and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;

using TALRAREL.Network;
using TALRAREL.Data;
using DG.Tweening;
using TALRAREL.Event;
using App.Resources;
namespace TALRAREL.Lobby
{
    public class Panel_MaxControl : Panel_Animation
    {
        [SerializeField] private Toggle[] toggles;

        public const long limitUnit = 1000000000;
        protected override void Awake()
        {
            base.Awake();
            GlobalEventSystem.Instance.AddPrimaryListener2<int>(eEventType.OnClickMaxChangeT1, OnClickMaxChange);
        }

        protected virtual void OnClickMaxChange(int limitIndex = 0 )
        {
            Open();
            toggles[limitIndex].isOn = true;
        }

        public void OnClickChange()
        {
            // If no toggle is on, StringTable.GetString127() is sent unchanged.
            var money = StringTable.GetString127();
            for (int i = 0; i < toggles.Length; i++)
            {
                if (toggles[i].isOn)
                {
                    // Toggle i maps to (i + 1) x limitUnit, so index 2 sends "3000000000". The
                    // long constant keeps this product from overflowing int.
                    money = ((i + 1) * limitUnit).ToString();
                    break;
                }
            }
            NetworkClient.Send(RequestFactory.cs_entercash_limit_change(money, OnResponse));

           
        }

        void OnResponse(JToken token)
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.SettingUpdate);
            Hide(null);
        }
    }
}
