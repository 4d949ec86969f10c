using System;
using TALRAREL.Sound;
using UnityEngine;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Sounds of one table. Effects and voices play on this table's own AudioSources, rotating
    /// through each pool as Global_Sound does; the three countdown sounds loop on their own
    /// sources and are only muted or unmuted. The clip list is indexed by LOBBY_Sound, so it must
    /// follow that enum's order.
    /// </summary>
    public class Local_Sound : MonoBehaviour
    {
        [SerializeField, EnumNamedArray(typeof(LOBBY_Sound))]
        private AudioClip[] clips;

        private int currSfxPlayerIdx = -1;
        [SerializeField] private AudioSource[] sfxPlayer;

        private int currVoicePlayerIdx = -1;
        [SerializeField] private AudioSource[] voicePlayer;

        [SerializeField] private AudioSource sirenCountDown;
        [SerializeField] private AudioSource siareCountDown;
        [SerializeField] private AudioSource sorryCountDown;

        /// <summary>
        /// Plays one effect on the next player in turn, cutting it off if it still sounds. willHold
        /// is taken for the callers' sake: a table has no music of its own to lower.
        /// </summary>
        public void PlaySound(LOBBY_Sound sound, bool willHold = false)
        {
            AudioClip clip = GetClip(sound);
            if (clip == null)
            {
                return;
            }
            currSfxPlayerIdx = (currSfxPlayerIdx + 1) % sfxPlayer.Length;
            PlayOn(sfxPlayer[currSfxPlayerIdx], clip);
        }

        public void PlayVoice(LOBBY_Sound sound, bool willHold = false)
        {
            AudioClip clip = GetClip(sound);
            if (clip == null)
            {
                return;
            }
            currVoicePlayerIdx = (currVoicePlayerIdx + 1) % voicePlayer.Length;
            PlayOn(voicePlayer[currVoicePlayerIdx], clip);
        }

        /// <summary>
        /// The action sound of a betting result, chosen by the action code as
        /// Global_Sound.PlayActionSound does: 4 all-in, 3 bet or raise (a raise when the seat's
        /// total is above what this action put in), 2 call, 1 check, 0 fold; other codes play
        /// only the chip sound.
        /// </summary>
        public void PlayBetSound(Packets.BettingResultResponse packet)
        {
            if (packet.Action == 4)
            {
                PlaySound(LOBBY_Sound.ChipRaise);
                PlaySound(LOBBY_Sound.Tension);
                PlayVoice(LOBBY_Sound.Allin);
            }
            else if (packet.Action == 3)
            {
                PlaySound(LOBBY_Sound.ChipRaise);
                if (packet.TotalBet > packet.ActionMoney)
                {
                    PlayVoice(LOBBY_Sound.Raise);
                }
                else
                {
                    PlayVoice(LOBBY_Sound.Bet);
                }
            }
            else if (packet.Action == 2 && packet.ActionMoney > 0)
            {
                PlaySound(LOBBY_Sound.ChipRaise);
                PlayVoice(LOBBY_Sound.Call);
            }
            else if (packet.Action == 1)
            {
                PlaySound(LOBBY_Sound.TableCheck);
                PlayVoice(LOBBY_Sound.Check);
            }
            else if (packet.Action == 0)
            {
                PlayVoice(LOBBY_Sound.Fold);
            }
            else
            {
                PlaySound(LOBBY_Sound.Chip);
            }
        }

        /// <summary>
        /// true unmutes. The siren follows the music setting.
        /// </summary>
        public void Siren_CountDownSoundControl(bool isUse)
        {
            sirenCountDown.mute = !isUse;
        }

        /// <summary>
        /// true unmutes. Follows the effects setting.
        /// </summary>
        public void SiareSound_CountDown(bool isUse)
        {
            siareCountDown.mute = !isUse;
        }

        /// <summary>
        /// true unmutes. Follows the voice setting.
        /// </summary>
        public void SorrySound_CountDown(bool isUse)
        {
            sorryCountDown.mute = !isUse;
        }

        /// <summary>
        /// A sound outside the loaded list plays nothing and is logged, as in Global_Sound.
        /// </summary>
        private AudioClip GetClip(LOBBY_Sound sound)
        {
            int index = Convert.ToInt32(sound);
            if (index >= clips.Length)
            {
                Debug.LogError(App.Resources.StringTable.GetString8186());
                return null;
            }
            return clips[index];
        }

        private void PlayOn(AudioSource player, AudioClip clip)
        {
            player.clip = clip;
            player.time = 0.0f;
            player.Play();
        }
    }
}
