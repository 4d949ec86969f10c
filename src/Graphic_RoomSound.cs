/*
 * Gathers the audio sources of one room by channel: one ambient source and arrays for bgm, sfx,
 * hpe and voice. Each array has an index of the source in use. Data_SoundID pairs a sound id with
 * a BGM-fade flag and the coroutine handle for that fade.
 */
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using TALRAREL.Data;

public struct Data_SoundID
{
    public int id;
    public bool fadeBGM;
    public Coroutine fadeTimerRoutine;

    public Data_SoundID(int id, bool fadeBGM, Coroutine fadeTimerRoutine)
    {
        this.id = id;
        this.fadeBGM = fadeBGM;
        this.fadeTimerRoutine = fadeTimerRoutine;
    }
}

public class Graphic_RoomSound : MonoBehaviour
{
    [SerializeField] public AudioSource ambientPlayer;
    [SerializeField] public AudioSource[] bgmPlayer;
    [SerializeField] public AudioSource[] sfxPlayer;
    [SerializeField] public AudioSource[] hpePlayer;
    [SerializeField] public AudioSource[] voicePlayer;

    /// <summary>
    /// RoomIdx and the four current indices start at -1, which is outside any array index, until
    /// code assigns them.
    /// </summary>
    public int RoomIdx = -1;

    public int currentBgmPlayerIndex = -1;
    public int currentSfxPlayerIndex = -1;
    public int currentVoicePlayerIndex = -1;
    public int currentHpePlayerIndex = -1;
}
