/*
 * Lobby scene library that falls back to the UI background clips when its own array is empty or
 * null.
 */
using UnityEngine;

namespace TALRAREL.Sound
{
    public class SoundLibrary_Lobby : SoundLibraryBase
    {
        [SerializeField, EnumNamedArray(typeof(LOBBY_Sound))]
        AudioClip[] clips;

        public override AudioClip[] GetClips()
        {
            // The fallback needs the UI library's Awake to have run already, or globalBgClips_UI
            // is still null. Writing it into clips makes the fallback stick.
            if (clips == null || clips.Length < 1)
            {
                clips = Global_Sound.globalBgClips_UI;
            }

            return clips;
        }
    }
}
