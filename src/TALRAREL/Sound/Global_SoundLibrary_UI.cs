/*
 * Supplies the UI sound and UI background clip arrays. Its Awake replaces the base one, so it
 * registers through LoadUiLibrary and leaves the scene clip list untouched.
 */
using UnityEngine;

namespace TALRAREL.Sound
{
    public class Global_SoundLibrary_UI : SoundLibraryBase
    {
        [SerializeField, EnumNamedArray(typeof(UI_Sound))]
        AudioClip[] clips;


        [SerializeField]
        AudioClip[] bgClips;

        protected override void Awake()
        {
            Global_Sound.LoadUiLibrary(this);
        }

        public override AudioClip[] GetClips()
        {
            return clips;
        }

        public AudioClip[] GetBgClips()
        {
            return bgClips;
        }
    }
}
