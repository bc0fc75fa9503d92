/*
 * Checks the intro video scene and the play-list player in the lesson scene. It covers playback
 * starting, changing scene or hiding at the end, skipping by click and slow preparation. It also
 * covers moving, seeking and looping within a list, and refilling it. VideoPlayer.prepareSeconds
 * is static, so tests raise it only around the waits that need a slow start and set it back to 0
 * right after.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class VideoTests
{
    /// <summary>
    /// Intro is a built-in clip path, and Lesson is the unit 2 lesson clip from the app data.
    /// </summary>
    const string Intro = "Video/intro", Lesson = "AppData/xml0/units/unit2/lesson1/V_1_1";

    [Fact]
    public void TheIntroPlaysOnceThenOpensMainOrHides()
    {
        // 61 waits after opening, the intro plays onto the Video image. At 161 waits the scene is
        // still Intro, and by 191 Main has loaded.
        var app = new App("click Intro", "wait 61");
        Assert.True(app.Get<VideoPlayer>("IntroCanvas").isPlaying);
        Assert.Equal("intro", app.Get<RawImage>("Video").texture.name);
        app.Do("wait 100");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        app.Do("wait 30");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Clicking the video after 10 waits skips straight to Main.
        app.Do("click Intro", "wait 10", "click Video");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        app.Do("click Intro");
        // With LoadOtherSceneOnEnd off, the end of the clip hides the video and the Intro scene
        // stays.
        app.Get<StreamVideo>("IntroCanvas").LoadOtherSceneOnEnd = false;
        app.Do("wait 250");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Null(app.Find("Video"));
        var slow = new App();
        // A two-second prepare delays playback, yet after 150 waits the intro texture is in place.
        VideoPlayer.prepareSeconds = 2;
        slow.Do("click Intro", "wait 150");
        VideoPlayer.prepareSeconds = 0;
        Assert.Equal("intro", slow.Get<RawImage>("Video").texture?.name);
    }

    [Fact]
    public void APlayListPlaysMovesSeeksLoopsAndHides()
    {
        var app = new App("click Lessons");
        var player = app.Get<VideoPlayerCont>("VideoPlayer");
        var video = app.Get<VideoPlayer>("VideoPlayer");
        // FillPlayList starts the first clip, and PrevVideo is disabled on the first entry.
        player.FillPlayList(new List<string> { Intro, Lesson });
        app.Do("wait 61");
        Assert.Equal("intro", app.Get<RawImage>("Screen").texture.name);
        Assert.True(video.isPlaying);
        Assert.False(app.Get<Button>("PrevVideo").interactable);
        app.Do("wait 90");
        // The slider tracks frame / 30, so setting it to 0.2 seeks to frame 6, which is 0.2 × 30.
        Assert.Equal(video.frame / 30f, app.Get<Slider>("VideoSlider").value, 2);
        app.Do("set VideoSlider 0.2");
        Assert.Equal(6, video.frame);
        VideoPlayer.prepareSeconds = 2;
        app.Do("click NextVideo", "wait 150");
        VideoPlayer.prepareSeconds = 0;
        Assert.Equal("V_1_1", app.Get<RawImage>("Screen").texture?.name);
        // On the last entry NextVideo is disabled and PrevVideo is enabled.
        Assert.False(app.Get<Button>("NextVideo").interactable);
        Assert.True(app.Get<Button>("PrevVideo").interactable);
        // With Loop on, the clip is still playing 150 waits later. With hideOnEnd set, pausing
        // keeps the screen, and the clip's end hides it.
        app.Do("click Loop", "wait 150");
        Assert.True(video.isPlaying);
        app.Do("click Loop");
        player.hideOnEnd = true;
        app.Do("click PauseVideo");
        Assert.True(app.Shown("Screen"));
        app.Do("click PlayVideo", "wait 130");
        Assert.Null(app.Find("Screen"));
    }

    [Fact]
    public void AShorterListAfterMovingOnStartsAtItsFirstClip()
    {
        var app = new App("click Lessons");
        var player = app.Get<VideoPlayerCont>("VideoPlayer");
        player.FillPlayList(new List<string> { Intro, Lesson });
        app.Do("wait 61", "click NextVideo", "wait 61");
        // Refilling with one clip while on the second entry starts at that first clip instead of
        // keeping the old index.
        player.FillPlayList(new List<string> { Intro });
        app.Do("wait 61");
        Assert.Equal("intro", app.Get<RawImage>("Screen").texture.name);
        Assert.True(app.Get<VideoPlayer>("VideoPlayer").isPlaying);
    }
}
