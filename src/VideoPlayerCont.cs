/*
 * Plays a list of video clips loaded from Resources by path, with previous and next buttons and a
 * seek slider. FillPlayList replaces the list and starts its first clip through ChangeVideoClip.
 * ChangeVideoClip stops and releases the current clip, loads the one at CurrentVedioID, starts the
 * PerPare_Video coroutine and enables the buttons that have a clip to move to. PerPare_Video sends
 * the clip's audio to Audio_Source, applies the loop setting and calls play. While a clip plays,
 * Update moves the slider with the frame position, and releasing the slider seeks to the matching
 * frame.
 */
using UnityEngine;
using UnityEngine.Video;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VideoPlayerCont : MonoBehaviour
{

    // PUBLIC VARS :
    public bool hideOnEnd = false;
    public bool HideOnClick = false;
    public bool IsLoop = false;
    public RawImage Video_Port;
    public VideoPlayer Video_Player;
    public VideoClip Video_Clip;

    public AudioSource Audio_Source;




    // PRIVATE VARS :
    private int CurrentVedioID;
    /// <summary>
    /// Null until FillPlayList first runs; ChangeVideoClip, NextVideoClip and PreVideoClip read it.
    /// </summary>
    private List<string> Video_Paths;


    //PRIVATE VARS 2
    private bool videoIsStarted;
    private bool videoIsPlaying;

    //-------------
    public Button nextBoutn;
    public Button prevBoutn;

    public Slider Vid_Slider;
    public float Vid_position;

    private bool SlidrIsDraging;




    //----------------------------------Start Update
    void Start()
    {

        videoIsStarted = false; videoIsPlaying = false;
        CurrentVedioID = 0;

        Vid_Slider.value = 0;
        Vid_Slider.interactable = false;

        Vid_position = 0;

        SlidrIsDraging = false;

    }


    public void Just_Test()
    {
        List<string> _list;

        _list = new List<string>();

        _list.Add("videos/01");

        FillPlayList(_list);

        play();
    }

    //------------------------------------
    public void FillPlayList(List<string> Pathes_List)
    {
        stop();

        //clean the Video List
        try
        {
            // On the first call the list is still null, so Clear throws. The empty catch ignores
            // that, and a new list replaces the old one either way.
            Video_Paths.Clear();
        }
        catch (Exception)
        {

        }



        Video_Paths = new List<string>();
        Debug.Log("Pathes_List.Count: " + Pathes_List.Count);

        for (int i = 0; i < Pathes_List.Count; i++)
        {
            Debug.Log("777777777777777777777777777777777777777777777 Add " + Pathes_List[i]);
            Video_Paths.Add(Pathes_List[i]);
        }

        Debug.Log("Video_Paths Count: " + Video_Paths.Count);


        // Each new list starts at its first clip.
        CurrentVedioID = 0;
        videoIsStarted = false; videoIsPlaying = false;

        ChangeVideoClip();
    }


    public void IntializeVedio()
    {
        StartCoroutine(PerPare_Video());
    }


    public void pause()
    {
        Video_Player.Pause();
        videoIsPlaying = false;
    }

    public void stop()
    {

        Video_Player.Stop();
        videoIsPlaying = false;

        Vid_Slider.value = 0;
    }
    public void play()
    {
        // Before any clip has been prepared, play loads the current clip instead, and
        // PerPare_Video calls play again once preparation is done.
        if (videoIsStarted == false)
        {
            ChangeVideoClip();

            return;
        }
        if (videoIsPlaying == false)
        {
            Video_Player.Play();
            Audio_Source.Play();
            videoIsPlaying = true;
        }
    }
    //-------------------slider
    public void DreagSlider()
    {
        SlidrIsDraging = true;


    }

    public void ReleaseSlider()
    {
        SlidrIsDraging = false;
        // Seeks to the slider's share of the clip; for example, 0.25 of 1200 frames goes to frame
        // 300.
        GoToFramePostion(CurrentFrame_Culculate());
    }

    public void OnVlaueChangeSlider()
    {

    }

    public void GoToFramePostion(long _Frame)
    {
        Video_Player.frame = _Frame;
    }

    //-------------
    public void EnableLoop(bool _IsLoop)
    {
        IsLoop = _IsLoop;
        Video_Player.isLooping = IsLoop;
    }

    //-----------------------------------
    private void ChangeVideoClip()
    {

        Vid_Slider.value = 0;
        Vid_Slider.interactable = true;


        if (Video_Paths.Count == 0)
        {
            Debug.Log("***WARNING YOU TYR TO PLAY EMPTY VIDEO LIST****");
            return;
        }

        // Stopping and releasing the previous clip come first. Failures in either step are
        // swallowed, so the new clip still loads.
        try
        {
            UnloadPlayedVideo();
        }
        catch (Exception)
        {

        }
        try
        {
            Resources.UnloadAsset(Video_Clip);
            Debug.Log("********************  -----  Unload Video_Clip");
        }
        catch (Exception)
        {
            Debug.Log("********************  ----- Cant Unload Video_Clip");
        }

        Video_Clip = (VideoClip)Resources.Load(Video_Paths[CurrentVedioID], typeof(VideoClip));
        IntializeVedio();

        // Button states follow the index: with 3 clips, index 0 disables previous and index 2
        // disables next, while a single clip disables both.
        if (Video_Paths.Count == 1)
        {
            nextBoutn.interactable = false;
            prevBoutn.interactable = false;
        }
        else
        {
            if (CurrentVedioID == 0)
            {
                prevBoutn.interactable = false;
            }
            else
            {
                prevBoutn.interactable = true;
            }
            if (CurrentVedioID >= Video_Paths.Count - 1)
            {
                nextBoutn.interactable = false;

            }
            else
            {
                nextBoutn.interactable = true;
            }

        }
    }
    public void NextVideoClip()
    {
        if (CurrentVedioID < Video_Paths.Count - 1)
        {
            CurrentVedioID++;
            ChangeVideoClip();
        }
    }
    public void PreVideoClip()
    {
        if (CurrentVedioID > 0)
        {
            CurrentVedioID--;
            ChangeVideoClip();
        }
    }
    //------------------------


    private IEnumerator PerPare_Video()
    {

        Video_Player.clip = Video_Clip;
        Video_Player.audioOutputMode = VideoAudioOutputMode.AudioSource;
        // Track 0 of the clip goes to Audio_Source, which play starts alongside the video.
        Video_Player.SetTargetAudioSource(0, Audio_Source);
        Video_Player.Prepare();
        WaitForSeconds _waiter = new WaitForSeconds(1);
        // The loop yields once and then breaks, so play is called after at most one second even if
        // preparation is still running.
        while (!Video_Player.isPrepared)
        {

            yield return _waiter;
            break;

        }
        videoIsStarted = true;

        EnableLoop(IsLoop);
        play();
        // A clip still preparing after the wait has no texture until it is ready.
        while (!Video_Player.isPrepared) yield return null;
        Video_Port.texture = Video_Player.texture;
    }

    private void UnloadPlayedVideo()
    {
        Debug.Log("6666666666666666666666666666 TRY UNLOAD CLIP");
        stop() ;
        videoIsStarted = false;
        videoIsPlaying = false;
        Debug.Log("6666666666666666666666666666 TRY UNLOAD CLIP DONE");



    }
    //---------------------UPDATE
    void Update()
    {

        if (hideOnEnd == true && Video_Player.isPlaying == false && videoIsPlaying == true)
        {
            HideVideo();
        }


        // While the user drags, SlidrIsDraging stops Update from overwriting the slider, so
        // ReleaseSlider seeks to the point where the user let go.
        if (videoIsPlaying == true && SlidrIsDraging == false)
        {
            Vid_Slider.value = currntFramPercenage();
        }
    }

    private float currntFramPercenage()
    {
        // Fraction of the clip played; for example, frame 300 of 1200 gives 0.25, the same scale
        // CurrentFrame_Culculate reads back.
        return ((float)Video_Player.frame) / ((float)Video_Player.frameCount);
    }

    private long CurrentFrame_Culculate()
    {
        return (long)(Vid_Slider.value * Video_Player.frameCount);
    }
    public void HideVideo()
    {
        Video_Player.Stop();
        Audio_Source.Stop();
        Video_Port.gameObject.SetActive(false);
    }

    //-----
}
