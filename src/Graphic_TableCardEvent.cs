using UnityEngine;
using TALRAREL.Sound;
using TALRAREL.Holdem;

public class Graphic_TableCardEvent : MonoBehaviour
{
    [SerializeField]
    private Master_Holdem master;
    /// <summary>
    /// 사운드 이벤트 (커뮤니티 카드 열린 후)
    /// </summary>
    public void PlaySound() { master.LocalSound.PlaySound(LOBBY_Sound.CardOpen, false); }
}
