/*
 * Base for clip libraries that hand their clip arrays to Global_Sound when they wake.
 */
using UnityEngine;

public abstract class SoundLibraryBase : MonoBehaviour
{
    public abstract AudioClip[] GetClips();

    protected virtual void Awake()
    {
        TALRAREL.Sound.Global_Sound.LoadLibrary(this);
    }
}
