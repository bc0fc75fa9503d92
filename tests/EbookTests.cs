/*
 * Drives the e-book scene through App commands and checks the page counter, the page sprite shown,
 * the frames and sound button each page has, typed page jumps, turning by drag and phone
 * orientation. Every test starts from its own App, runs commands in order, and uses waits so
 * delayed actions finish before a check reads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EbookTests
{
    /// <summary>
    /// Every test gets a new App that has already clicked EBook, so each one begins on page one of
    /// three.
    /// </summary>
    static App Open() => new App("click EBook");

    [Fact]
    public void OpeningShowsPageOneCountedWithoutFrames()
    {
        var app = Open();
        Assert.Equal("1 - 3", app.Text("Counter"));
        Assert.Equal("p_1", app.Get<Image>("PortraitPage").sprite.name);
        Assert.Null(app.Find("Frame1"));
        // Page one has no frames, but the next page shows both Frame1 and Frame2.
        app.Do("click NextPage");
        Assert.True(app.Shown("Frame1") && app.Shown("Frame2"));
    }

    [Fact]
    public void NextAndPreviousStopAtTheEnds()
    {
        // A previous click on page one and a next click on page three leave the counter where it
        // is. Three next clicks from page one therefore end on 3 and go no further.
        var app = Open().Do("click PrevPage");
        Assert.Equal("1 - 3", app.Text("Counter"));
        app.Do("click NextPage", "click NextPage", "click NextPage");
        Assert.Equal("3 - 3", app.Text("Counter"));
        app.Do("click PrevPage");
        Assert.Equal("p_2", app.Get<Image>("PortraitPage").sprite.name);
    }

    [Fact]
    public void TypingAPageNumberOpensItLaterClampedAndIgnoresText()
    {
        // The jump is applied late: 100 waits after typing, the page is still 1, and after 130 it
        // is 2. Numbers out of range are clamped, 99 to 3 and 0 to 1. Text that is not a number
        // leaves the page unchanged, here 2 after a next click.
        var app = Open().Do("type Goto 2", "wait 100");
        Assert.Equal("1 - 3", app.Text("Counter"));
        app.Do("wait 30");
        Assert.Equal("2 - 3", app.Text("Counter"));
        app.Do("type Goto 99", "wait 130");
        Assert.Equal("3 - 3", app.Text("Counter"));
        app.Do("type Goto 0", "wait 130");
        Assert.Equal("1 - 3", app.Text("Counter"));
        app.Do("click NextPage", "type Goto two", "wait 130");
        Assert.Equal("2 - 3", app.Text("Counter"));
    }

    [Fact]
    public void EndingADragAtAZoomedInThumbsEndTurnsThePage()
    {
        // With the scrollbar at its left end a drag turns forward, and at its right end it turns
        // back. Once the scrollbar's size is 0.9, the same drag at value 0 leaves the book on page
        // one.
        var app = Open().Do("set HScrollbar 0", "drag PageView 0 0");
        Assert.Equal("2 - 3", app.Text("Counter"));
        app.Do("set HScrollbar 1", "drag PageView 0 0");
        Assert.Equal("1 - 3", app.Text("Counter"));
        app.Get<Scrollbar>("HScrollbar").size = 0.9f;
        app.Do("set HScrollbar 0", "drag PageView 0 0");
        Assert.Equal("1 - 3", app.Text("Counter"));
    }

    [Fact]
    public void APageWithASoundShowsThePlayButtonThatPlaysIt()
    {
        var app = Open();
        Assert.Null(app.Find("PlaySound"));
        app.Do("click NextPage");
        var source = app.Get<AudioSource>("AudioPlayer");
        Assert.False(source.isPlaying);
        app.Do("click PlaySound");
        Assert.True(source.isPlaying);
        Assert.Equal("s_2", source.clip.name);
        app.Do("click NextPage");
        Assert.Null(app.Find("PlaySound"));
        // Copying page two's sound into the resource copy as s_1.wav makes a newly opened book
        // show the play button on page one. The button therefore follows the files in the sounds
        // folder.
        string data = App.CopyResources();
        System.IO.File.Copy(data + "/AppData/ebook0/sounds/s_2.wav", data + "/AppData/ebook0/sounds/s_1.wav");
        Assert.True(Open().Shown("PlaySound"));
    }

    [Fact]
    public void OnAPhoneThePageFollowsTheScreensShape()
    {
        var app = new App();
        // The platform is set after App is built but before the book opens. The landscape page
        // shows first, and resizing to 768×1366 switches to the portrait page.
        Application.platform = RuntimePlatform.Android;
        app.Do("click EBook");
        Assert.True(app.Shown("LandscapePage"));
        Assert.Null(app.Find("Portrait"));
        app.Do("resize 768 1366");
        Assert.True(app.Shown("PortraitPage"));
        Assert.Null(app.Find("Landscape"));
    }
}
