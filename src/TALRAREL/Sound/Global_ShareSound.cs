/*
 * Plays a shared UI sound effect on each pointer click on the attached object, with the serialized
 * button type choosing which sound.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TALRAREL.Sound
{
    /// <summary>
    /// 공용 소리입니다. UI버튼  사운드
    /// </summary>
    public class Global_ShareSound : MonoBehaviour, IPointerClickHandler
    {
        public enum BtnType
        {
            Click = 0,
            Tab = 1
        }
        [SerializeField]
        private BtnType type;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Click maps to UI_Sound.Click; Tab, or any other value, maps to UI_Sound.SelectTab.
            Global_Sound.instance.PlayUiSfx(type == BtnType.Click ? UI_Sound.Click : UI_Sound.SelectTab, false);
        }
    }
}
