/*
 * Scene library whose clips array, laid out by INTRO_Sound, is handed to Global_Sound on wake.
 */
using UnityEngine;

namespace TALRAREL.Sound
{
    public class SoundLibrary_Intro : SoundLibraryBase
    {
        [SerializeField, EnumNamedArray(typeof(INTRO_Sound))]
        AudioClip[] clips;

        public override AudioClip[] GetClips()
        {
            return clips;
        }
    }
}
