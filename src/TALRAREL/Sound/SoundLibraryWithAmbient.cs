/*
 * Adds one ambient clip to a library; LoadLibrary checks for this type and starts the ambient
 * player with it.
 */
using UnityEngine;

namespace TALRAREL.Sound
{
    public abstract class SoundLibraryWithAmbient : SoundLibraryBase
    {
        [SerializeField]
        private AudioClip ambientClip;

        public AudioClip GetAmbientClip()
        {
            return ambientClip;
        }
    }
}
