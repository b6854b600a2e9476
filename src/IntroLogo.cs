/*
 * Plays the video on this object and loads SceneName when it reaches its end.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


public class IntroLogo : MonoBehaviour
{
    public VideoPlayer logovid;
    public string SceneName;
    void Start()
    {
        logovid = GetComponent<VideoPlayer>();
        // loopPointReached fires when playback reaches the last frame.
        logovid.loopPointReached += EndVid;
    }

    void EndVid(VideoPlayer vp)
    {
        SceneManager.LoadScene(SceneName);
    }
}
