/*
 * Gives other code a static Instance to pause and resume the background VideoPlayer.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{
    public static VideoController Instance;

    public VideoPlayer videoPlayer;

    private void Awake()
    {
        Instance = this;
    }

    public void PauseVideo()
    {
        videoPlayer.Pause();
    }

    public void PlayVideo()
    {
        videoPlayer.Play();
    }
}
