/*
 * Counts down from the video's length in seconds and, once it reaches zero, loads sceneToLoad
 * through SceneManagement.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class PlayVideoAndThenScene : MonoBehaviour
{
    private SceneManagement sceneManagement;
    public VideoPlayer video;
    public string sceneToLoad;
    float chrono;

    private void Awake()
    {
        sceneManagement = FindObjectOfType<SceneManagement>();
    }

    void Start()
    {
        // VideoPlayer.length is a double, cast to float for the countdown.
        chrono = (float)video.length;
    }

    private void Update()
    {
        chrono -= Time.deltaTime;
        if (chrono <= 0) sceneManagement.Load(sceneToLoad);
    }
}
