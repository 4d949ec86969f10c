/*
 * Plays scene background music, sound effects, hpe effects and voice lines through pools of
 * AudioSources, moving through each pool with a modulo index. Clip arrays arrive from
 * SoundLibraryBase components through LoadLibrary and LoadUiLibrary. The Play methods index them
 * by converting an enum value to an int. Background music can be ducked: duckCount counts active
 * ducks from timed clips and held looping effects. The first duck starts a coroutine that fades
 * the current music player to 0.2 and restores full volume once the count is back to zero. Awake
 * here must run before an ambient library's Awake, because LoadLibrary reads the static instance.
 */
using App.Resources;
using TALRAREL;
using TALRAREL.Event;
using gd;
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

namespace TALRAREL.Sound
{
    public class Global_Sound : MonoBehaviour
    {
        // Singleton
        public static Global_Sound instance;

        // 배경 음원 플레이어
        [SerializeField] protected AudioSource ambientPlayer;

        // 여러개 플레이어를 돌아가며 이용하기 위해 배열사용
        int currBgmPlayerIdx = -1;
        /// <summary>
        /// -1 means no music has started yet; the first play moves it to 0.
        /// </summary>
        [SerializeField] protected AudioSource[] bgmPlayer;

        int currSfxPlayerIdx = -1;
        [SerializeField] protected AudioSource[] sfxPlayer;

        int currHpePlayerIdx = -1;
        [SerializeField] protected AudioSource[] hpePlayer;

        int currVoicePlayerIdx = -1;
        [SerializeField] protected AudioSource[] voicePlayer;

        // 씬 에셋들
        protected static AudioClip[] EnumClips;  // 씬 음원 리스트
        static AudioClip[] uiSfxClips;          // UI 음원 리스트
        public static AudioClip[] globalBgClips_UI;        // UI 의 배경음 리스트

        Enum currBgmState;
        Enum currUiSfxState;

        const float fadeVolumeTarget = 1.0f;
        /// <summary>
        /// Volume the music fades to while any duck is active.
        /// </summary>
        const float duckVolume = 0.2f;
        /// <summary>
        /// Number of active ducks; the music comes back to full volume only when this drops to 0 or
        /// below.
        /// </summary>
        int duckCount = 0;

        /// <summary>
        /// true unmutes and false mutes, since mute is set to the inverse; the ambient player
        /// follows the music setting.
        /// </summary>
        public void SetBgmMuted(bool isUse)
        {
            foreach (AudioSource _player in bgmPlayer)
            {
                _player.mute = !isUse;
            }
            ambientPlayer.mute = !isUse;
        }

        /// <summary>
        /// UI sounds play through sfxPlayer, so they are muted by this as well.
        /// </summary>
        public void SetEffectsMuted(bool isUse)
        {
            // sfx
            foreach (AudioSource _player in sfxPlayer)
            {
                _player.mute = !isUse;
            }

            // hpe
            foreach (AudioSource _player in hpePlayer)
            {
                _player.mute = !isUse;
            }

            // voice
            foreach (AudioSource _player in voicePlayer)
            {
                _player.mute = !isUse;
            }
        }

        public void OnMuteChanged(bool isUse)
        {
        }

        /// <summary>
        /// 배경음 클립 리스트를 셋팅
        /// </summary>
        public static void LoadLibrary(SoundLibraryBase library)
        {
            // Replaces the scene clip list as a whole; only libraries deriving from
            // SoundLibraryWithAmbient also start the ambient player.
            EnumClips = library.GetClips();
            if (library is SoundLibraryWithAmbient)
            {
                instance.ambientPlayer.clip = (library as SoundLibraryWithAmbient).GetAmbientClip();
                instance.ambientPlayer.Play();
            }
        }

        /// <summary>
        /// UI 사운드 리스트를 셋팅
        /// </summary>
        public static void LoadUiLibrary(Global_SoundLibrary_UI lib)
        {
            uiSfxClips = lib.GetClips();
            globalBgClips_UI = lib.GetBgClips();
        }

        void Awake()
        {
            instance = this;
            // These checks only log; the play helpers take the index modulo the pool length, so
            // each pool needs at least one source.
            if (bgmPlayer.Length == 0)
            {
                Debug.LogError(StringTable.GetString288());
            }

            if (sfxPlayer.Length == 0)
            {
                Debug.LogError(StringTable.GetString289());
            }

            if (hpePlayer.Length == 0)
            {
                Debug.LogError(StringTable.GetString290());
            }
        }

        /// <summary>
        /// 현재 씬 배경음 enum 넘김
        /// </summary>
        public Enum GetCurrentBgm()
        {
            return currBgmState;
        }

        /// <summary>
        /// 현재 씬 UI 음원 enum 넘김
        /// </summary>
        public Enum GetCurrentUiSound()
        {
            return currUiSfxState;
        }

        /// <summary>
        /// 씬 배경 사운드를 플레이 한다
        /// </summary>
        /// <param name="sceneState"></param>
        public void PlayBgm(Enum sceneState)
        {
            currBgmState = sceneState;
            // The enum's integer value is the index into EnumClips, so a state with value 2 plays
            // EnumClips[2].
            bgmCoroutineStrart(EnumClips[Convert.ToInt32(sceneState)]);
        }
        /// <summary>
        /// UI 배경 사운드 리스트에서 1개의 사운드를 플레이 한다
        /// </summary>
        /// <param name="UiSfxState"></param>
        public void PlayUiSound(UI_Sound UiSfxState)
        {
            // Asking for the UI track already set is ignored so the music does not restart;
            // PlayBgm never clears currUiSfxState, so this skip holds until ResetUiSound.
            if ((currUiSfxState != null) && (currUiSfxState.Equals(UiSfxState)))
            { return; }

            currUiSfxState = UiSfxState;
            // UI tracks share the bgm player rotation with scene music, so this replaces whatever
            // background is playing.
            bgmCoroutineStrart(uiSfxClips[(int)UiSfxState]);
        }

        public void ResetUiSound()
        {
            currUiSfxState = null;
            // Restarts the scene's track from the beginning on the next bgm player.
            PlayBgm(currBgmState);
        }

        public void StopBgm()
        {
            int currPlayerIdx = currBgmPlayerIdx;
            // Stops the player started most recently and relies on some track having played, so
            // the index is not -1.
            bgmPlayer[currPlayerIdx].Stop();
        }

        public void PlaySfx(Enum sceneState, bool willHold = false)
        {
            int sceneStateEnum = Convert.ToInt32(sceneState);
            // Indexes past the end of EnumClips are logged instead of played.
            if (sceneStateEnum < EnumClips.Length)
            {
                sfxCoroutineStart(EnumClips[sceneStateEnum], willHold);
            }
            else
            {
                Debug.LogError(StringTable.GetString8186());
            }
        }

        public void PlayRandomSfx(Enum soundStartId, Enum soundEndId, bool willHold = false)
        {
            // Random.Range with int arguments leaves out the maximum, hence the +1: ids with
            // values 3 and 5 pick 3, 4 or 5.
            int soundId = UnityEngine.Random.Range(Convert.ToInt32(soundStartId), Convert.ToInt32(soundEndId) + 1);
            sfxCoroutineStart(EnumClips[soundId], willHold);
        }

        public Data_SoundID PlayEffect(Enum sceneState, bool willFade = false)
        {
            int sceneStateEnum = Convert.ToInt32(sceneState);
            if (sceneStateEnum < EnumClips.Length)
            {
                // StopEffect needs the returned Data_SoundID; an id of -1 marks a failed start.
                return hpeCoroutineStart(EnumClips[sceneStateEnum], false, willFade);
            }
            else
            {
                Debug.LogError(StringTable.GetString8186());
                return new Data_SoundID(-1, false, null);
            }
        }

        public Data_SoundID PlayLoopingEffect(Enum sceneState, bool willFade = false)
        {
            int sceneStateEnum = Convert.ToInt32(sceneState);
            if (sceneStateEnum < EnumClips.Length)
            {
                // Looping with willFade holds the duck until StopEffect is called with the
                // returned id.
                return hpeCoroutineStart(EnumClips[sceneStateEnum], true, willFade);
            }
            else
            {
                Debug.LogError(StringTable.GetString8186());
                return new Data_SoundID(-1, false, null);
            }
        }

        public void StopEffect(Data_SoundID _id)
        {
            if(_id.id == -1)    //소리 재생 실패
            {
                return;
            }

            // A one-shot that has finished playing returns here; its timed duck ends by itself
            // after clip.length seconds.
            if(!hpePlayer[_id.id].isPlaying)
            {
                return;
            }


            hpePlayer[_id.id].Stop();

            // For a one-shot, stopping the timer cancels its pending decrement, so duckOff takes
            // that count back instead; for a loop, duckOff undoes the duckOn from
            // hpeCoroutineStart.
            if(_id.fadeBGM)
            {
                if(_id.fadeTimerRoutine != null)
                {
                    StopCoroutine(_id.fadeTimerRoutine);
                }
                duckOff();
            }
        }

        public void PlayUiSfx(UI_Sound state, bool willHold = false)
        {
            // Calls are ignored without a word before a UI library has loaded.
            if (uiSfxClips == null) //UI 사운드 리스트 없음
            { return; }
            if (uiSfxClips.Length <= (int)state) //state가 ui 사운드 리스트 범위 밖임
            { return; }
            sfxCoroutineStart(uiSfxClips[(int)state], willHold);
        }

        public void PlayVoice(Enum sceneState, bool willHold = false)
        {

            int sceneStateEnum = Convert.ToInt32(sceneState);
            if(sceneStateEnum < EnumClips.Length)
            {
                voiceCoroutineStrart(EnumClips[sceneStateEnum], willHold);
            }
            else
            {
                Debug.LogError(StringTable.GetString8186());
            }
        }

    ////////////////////////////////////  인터 게임 BGM ////////////////////
        public void FadeOutBgm()
        {
            // There is nothing to fade before any music has started.
            if (currBgmPlayerIdx < 0 || bgmPlayer.Length <= currBgmPlayerIdx)
            {
                Debug.Log(StringTable.GetString8187() + currBgmPlayerIdx.ToString());
                return;
            }

            var id = currBgmPlayerIdx;

            // Killing running tweens first keeps a duck fade from fighting this 2-second fade to
            // silence. The player is stopped once the fade is complete.
            bgmPlayer[id].DOKill();
            bgmPlayer[id].DOFade(0.0f, 2.0f).OnComplete(
                () =>
                {
                    bgmPlayer[id].Stop();
                }
            );

            if (ambientPlayer.isPlaying)
            {
                ambientPlayer.DOFade(0.0f, 2.0f).OnComplete(
                    () =>
                    {
                        ambientPlayer.Stop();
                    }
                );
            }
        }

        ////////////////////////////////////// PRIVATE ///////////////////// 
        bool WaitUntilAdStart()
        {
            // True once no ducks remain; fadeTimer() polls this every frame through WaitUntil to
            // know when to restore the music.
            return duckCount <= 0;
        }

        /// <summary>
        /// 배경음 플레이어를 돌아가며 배경음 재생
        /// </summary>
        /// <param name="clip"></param>
        void bgmCoroutineStrart(AudioClip clip)
        {
            // Stopping the previous player first leaves only one music track playing; a switch is
            // a hard cut with no crossfade.
            if(currBgmPlayerIdx != -1)
            {
                bgmPlayer[currBgmPlayerIdx].Stop();
            }

            // With two players the index goes -1, 0, 1, 0 and so on.
            currBgmPlayerIdx = (currBgmPlayerIdx + 1) % bgmPlayer.Length;

            // A track started during a duck begins at the ducked volume. The fade coroutine later
            // restores whichever player is current when the ducks end.
            if (duckCount > 0)
            {
                bgmPlayer[currBgmPlayerIdx].volume = duckVolume;
            }
            else
            {
                bgmPlayer[currBgmPlayerIdx].volume = 1.0f;
            }

            bgmPlayer[currBgmPlayerIdx].clip = clip;
            bgmPlayer[currBgmPlayerIdx].time = 0.0f;
            bgmPlayer[currBgmPlayerIdx].Play();
        }

        /// <summary>
        /// sfx 플레이어를 돌아가며 재생
        /// </summary>
        /// <param name="clip"></param>
        void sfxCoroutineStart(AudioClip clip, bool willHold)
        {
            if (clip == null)
            {
                return;
            }

            // Ducks the music for the clip's length.
            if (willHold)
            {
                fadeTimer(clip.length);
            }

            // The rotation does not check isPlaying, so with N players the call after N cuts off
            // the oldest effect that may still be sounding.
            currSfxPlayerIdx = (currSfxPlayerIdx + 1) % sfxPlayer.Length;
            sfxPlayer[currSfxPlayerIdx].clip = clip;
            sfxPlayer[currSfxPlayerIdx].time = 0.0f;
            sfxPlayer[currSfxPlayerIdx].Play();
        }

        /// <summary>
        /// voice 플레이어를 돌아가며 재생
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="willHold">플레이 시 ducking 시킬지 여부를 입력</param>
        void voiceCoroutineStrart(AudioClip clip, bool willHold)
        {
            if (clip == null)
            {
                return;
            }

            if (willHold)   // true 일시 클립 길이만큼 ducking 시킨다
            {
                fadeTimer(clip.length);
            }

            // Like sfx, the next voice player is reused even if it is still playing.
            currVoicePlayerIdx = (currVoicePlayerIdx + 1) % voicePlayer.Length;
            voicePlayer[currVoicePlayerIdx].clip = clip;
            voicePlayer[currVoicePlayerIdx].time = 0.0f;
            voicePlayer[currVoicePlayerIdx].Play();
        }

        /// <summary>
        /// hpe 플레이어를 돌아가며 재생
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="willLoop"></param>
        /// <param name="willFade"></param>
        Data_SoundID hpeCoroutineStart(AudioClip clip, bool willLoop, bool willFade)
        {
            Coroutine fadeTimerRoutine = null;

            if (willFade)                   //효과음과 효과음 BGM을 같이 재생할 때 배경음을 자연스럽게 줄임
            {
                if (willLoop)              // 배경음 무한루프인 경우 배경음을 무한 유지시킨다.
                {
                    duckOn();
                }
                else                        // 일시적인 배경음 감소
                {
                    fadeTimerRoutine = fadeTimer(clip.length);
                }
            }

            // Walks at most one full lap looking for an idle player. With 3 players, index 0 and
            // players 1 and 2 busy, it tries 1, 2, then 0 at loopCnt 3 and uses 0. If all three
            // are busy, loopCnt reaches 4 and the call fails.
            int loopCnt = 0;

            do
            {
                currHpePlayerIdx = (currHpePlayerIdx + 1) % hpePlayer.Length;
                loopCnt++;

                if(loopCnt > hpePlayer.Length)  //재생하지 못하고 끝까지 간 경우 
                {
                    // A held duck from duckOn is released here, since no StopEffect will follow
                    // for a failed id.
                    if (willFade && willLoop)
                    {
                        duckOff();
                    }
                    return new Data_SoundID(-1, false, null);
                }
            }
            while (hpePlayer[currHpePlayerIdx].isPlaying);  //현재 차례의 플레이어가 사용중일 경우 다음플레이어로 넘어간다

            // loop is set on every call because the same players serve both one-shots and loops.
            hpePlayer[currHpePlayerIdx].loop = willLoop;

            hpePlayer[currHpePlayerIdx].clip = clip;
            hpePlayer[currHpePlayerIdx].time = 0;
            hpePlayer[currHpePlayerIdx].Play();

            return new Data_SoundID(currHpePlayerIdx, willFade, fadeTimerRoutine);
        }

        void duckOn()
        {
            // Only the step from 0 to 1 starts the fade coroutine, so one fade routine runs per
            // ducking period.
            duckCount += 1;

            if (duckCount == 1)
            {
                StartCoroutine(fadeTimer());
            }
        }

        void duckOff()
        {
            duckCount -= 1;

            // Clamped at zero so an extra release cannot leave later ducks starting from a
            // negative count; the log flags the unmatched call.
            if (duckCount < 0)
            {
                duckCount = 0;
                Debug.LogError(StringTable.GetString8188());
            }
        }

        Coroutine fadeTimer(float ftime)
        {

            // Unity runs a coroutine up to its first yield inside StartCoroutine, so _fadeTimer
            // has already raised duckCount here. A count of 1 therefore means this is the first
            // active duck.
            Coroutine co = StartCoroutine(_fadeTimer(ftime));

            // 배경음 감소 처리
            if (duckCount == 1)
            {
                StartCoroutine(fadeTimer());
            }

            // The handle lets StopEffect cancel the timer early.
            return co;
        }

        IEnumerator _fadeTimer(float time)
        {
            duckCount += 1;
            // The decrement comes after the wait, so if the coroutine is stopped first it never
            // runs.
            yield return new WaitForSeconds(time);
            duckCount -= 1;
        }

        IEnumerator fadeTimer()
        {

            // Each step uses whichever player is current, so if the music switched during the
            // duck, the restore goes to the new player.
            DOTween.Kill(bgmPlayer[currBgmPlayerIdx]);
            FadeVolume(bgmPlayer[currBgmPlayerIdx], duckVolume);

            yield return new WaitUntil(WaitUntilAdStart);

            DOTween.Kill(bgmPlayer[currBgmPlayerIdx]);
            FadeVolume(bgmPlayer[currBgmPlayerIdx], 1.0f);
        }

        void FadeVolume(AudioSource source, float targetVolume)
        {
            // Fade time is half a second per unit of volume change, so 1.0 to 0.2 takes 0.4 s;
            // equal volumes need no tween.
            float duration = Mathf.Abs(source.volume - targetVolume) * 0.5f;
            if (duration == 0f)
            {
                return;
            }

            source.DOFade(targetVolume, duration);
        }

        public void PlayActionSound(BetAction _data)
        {
            // betValue picks the sounds. 4 adds a tension effect to the raise chip, 3 picks the
            // Raise or Bet voice by mode, 2 plays Call only when callValue is positive, and 1 and
            // 0 play check and fold. Anything else, including 2 with callValue 0, plays just the
            // chip effect.
            if (_data.betValue == 4)
            {
                this.PlaySfx(LOBBY_Sound.ChipRaise);
                this.PlaySfx(LOBBY_Sound.Tension);
                this.PlayVoice(LOBBY_Sound.Allin);
            }
            else if (_data.betValue == 3)
            {
                this.PlaySfx(LOBBY_Sound.ChipRaise);
                if (_data.mode == 1)
                {
                    this.PlayVoice(LOBBY_Sound.Raise);
                }
                else
                {
                    this.PlayVoice(LOBBY_Sound.Bet);
                }
            }
            else if (_data.betValue == 2 && _data.callValue > 0)
            {
                this.PlaySfx(LOBBY_Sound.ChipRaise);
                this.PlayVoice(LOBBY_Sound.Call);
            }
            else if (_data.betValue == 1)
            {
                this.PlaySfx(LOBBY_Sound.TableCheck);
                this.PlayVoice(LOBBY_Sound.Check);
            }
            else if (_data.betValue == 0)
            {
                this.PlayVoice(LOBBY_Sound.Fold);
            }
            else
            {
                this.PlaySfx(LOBBY_Sound.Chip);
            }
        }
    }
}
