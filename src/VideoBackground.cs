using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Video;

/// <summary>
/// Prepares the video on Awake and shows it on the RawImage once it is ready.
/// </summary>
public class VideoBackground : MonoBehaviour
{
    // Raw Image to Show Video Images [Assign from the Editor]
    public RawImage mScreen;

    public VideoPlayer mVideoPlayer;

    void Awake()
    {
        // Does nothing unless both references are assigned in the editor.
        if (mScreen != null && mVideoPlayer != null)
        {
            StartCoroutine(PrepareVideo());
        }
    }

    /// <summary>
    /// Both playing and stopping are ignored until preparation has finished.
    /// </summary>
    public void ShowAndPlay()
    {
        if (mVideoPlayer != null && mVideoPlayer.isPrepared)
        {
            mScreen.gameObject.SetActive(true);
            mVideoPlayer.Play();
        }
    }

    public void StopVideo()
    {
        if (mVideoPlayer != null && mVideoPlayer.isPrepared)
        {
            mVideoPlayer.Stop();
        }
    }

    public void StopPlayback()
    {
        if (mVideoPlayer != null && mVideoPlayer.isPrepared)
        {
            mVideoPlayer.Stop();
        }
    }

    public void EndVideo()
    {
        if (mVideoPlayer != null && mVideoPlayer.isPrepared)
        {
            mVideoPlayer.Stop();
        }
    }

    /// <summary>
    /// Checks the prepared flag once a frame; the texture exists only after preparation.
    /// </summary>
    protected IEnumerator PrepareVideo()
    {
        mVideoPlayer.Prepare();

        //Wait until video is prepared
        while (!mVideoPlayer.isPrepared)
        {
            yield return new WaitForEndOfFrame();
        }

        //Assign the Texture from Video to RawImage to be displayed
        mScreen.texture = mVideoPlayer.texture;

        //Start Playing the Video
        ShowAndPlay();
    }
}
