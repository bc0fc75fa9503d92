/*
 * Plays the VideoPlayer's clip once on start, then loads OtherScene or hides the video when
 * playback stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement; //FOR LOAD SCENE



public class StreamVideo : MonoBehaviour
{

    public bool hideOnEnd = true;
    public bool HideOnClick = true;
    public bool LoadOtherSceneOnEnd = true;

    public string OtherScene = "Main";



    public RawImage Video_Port;
    public VideoPlayer Video_Player;
    public AudioSource Audio_Source;
    private bool videoIsStarted;



    void Start()
    {
        videoIsStarted = false;
        StartCoroutine(PlayVideo());
    }

    IEnumerator PlayVideo()
    {
        Video_Player.Prepare();
        WaitForSeconds _waiter = new WaitForSeconds(1);
        // The loop yields once and then breaks, so playback starts after at most one second
        // whether or not preparation has finished.
        while (!Video_Player.isPrepared)
        {

            yield return _waiter;

            break;

        }
        //=========
        Video_Player.Play();
        Audio_Source.Play();
        videoIsStarted = true;
        // A clip still preparing after the wait has no texture until it is ready.
        while (!Video_Player.isPrepared) yield return null;
        Video_Port.texture = Video_Player.texture;
    }

    void Update()
    {

        // Once the video has started, any frame where the player is not playing counts as the end,
        // a pause included, and runs the same path as a click.
        if (ISEndVedio())
        {
            ClickOnVideo();
        }
    }


    void loadOterScene()
    {
        UnityEngine.Debug.Log("GoTo to main.............");
        SceneManager.LoadScene(OtherScene); //================
    }

    bool ISEndVedio()
    {
        return ((Video_Player.isPlaying == false) && (videoIsStarted == true));
    }

    public void ClickOnVideo()
    {
        UnityEngine.Debug.Log("You Click On ClickOnVideo .............");
        // With LoadOtherSceneOnEnd set, the scene is replaced; otherwise video and audio stop and
        // the RawImage is deactivated.
        if (LoadOtherSceneOnEnd == true)
        {
            loadOterScene();
        }
        else
        {
            Hide_Vdio();
        }
    }


    public void Hide_Vdio()
    {
        Video_Player.Stop();
        Audio_Source.Stop();
        Video_Port.gameObject.SetActive(false);
    }



}
