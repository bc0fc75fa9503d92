/*
 * Exercises the standalone helpers: text-file storage, the network checker against a local HTTP
 * server, interface addresses, the unit listing, screen scaling, anchoring and orientation, hiding
 * by scale, fades and pointer tracking. Components are created through Make, and PlayerLoop.Frame
 * or Frames advances them before each check. Several tests change shared statics such as
 * Application.platform, the Screen size, Console.Error or the persistent data path. Later checks
 * in those tests depend on the earlier steps.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    /// <summary>An object of the current scene with the component, as a scene would hold it.</summary>
    static T Make<T>(string name = "Helper") where T : Component
    {
        T c = null;
        PlayerLoop.Build(() => c = new GameObject(name).AddComponent<T>());
        return c;
    }

    [Fact]
    public void TextFilesAreWrittenAppendedFoundAndRead()
    {
        // Persistent data points at a new temporary folder, so the file starts out missing. Each
        // write ends its text with a newline. Passing true appends, while the two-argument form
        // replaces the file, as the reads show.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Assert.False(ReadWrtieTextFile.IsFileFound("notes"));
        ReadWrtieTextFile.WriteTxtFile("notes", "one");
        ReadWrtieTextFile.WriteTxtFile("notes", "two", true);
        Assert.True(ReadWrtieTextFile.IsFileFound("notes"));
        Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine, ReadWrtieTextFile.ReadTxtFile("notes"));
        ReadWrtieTextFile.WriteTxtFile("notes", "three");
        Assert.Equal("three" + Environment.NewLine, ReadWrtieTextFile.ReadTxtFile("notes"));
    }

    [Fact]
    public void NetCheckerIsOnlineOnAMarkedPageAndChecksEveryIntervalOfCalls()
    {
        var listener = new HttpListener();
        // Random.Next excludes its upper bound, so the port lies between 20000 and 59999.
        int port = new System.Random().Next(20000, 60000);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        var server = new Thread(() =>
        {
            try
            {
                // The loop ends when listener.Stop in the finally block makes GetContext throw,
                // and the empty catch absorbs that exception.
                while (true)
                {
                    var context = listener.GetContext();
                    // Both paths return the same marked page, so only the status code tells them
                    // apart: 200 for /up and 503 for anything else.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/up" ? 200 : 503;
                    using (var w = new StreamWriter(context.Response.OutputStream)) w.Write("<html itemtype=\"http://schema.org/WebPage\">hello</html>");
                }
            }
            catch (Exception) { }
        });
        server.Start();
        try
        {
            string up = "http://127.0.0.1:" + port + "/up", down = "http://127.0.0.1:" + port + "/down";
            NetChcker.CheckAddress = down;
            // A failed check sets the interval to 300 calls, and a passing one sets it to 3000.
            Assert.False(NetChcker.CheckNow());
            Assert.Equal(300, NetChcker.timerInterval);
            NetChcker.CheckAddress = up;
            Assert.True(NetChcker.CheckNow());
            Assert.Equal(3000, NetChcker.timerInterval);

            // Calls Check until NetFound reaches the target and returns how many calls that took.
            // The cap of 10000 calls ends the loop even if the value never changes.
            int callsUntilChange(bool target)
            {
                int calls = 0;
                while (NetChcker.NetFound != target && calls < 10000) { NetChcker.Check(); calls++; }
                return calls;
            }
            NetChcker.CheckAddress = down;
            // The first switch may come anywhere within one 3000-call interval, because the test
            // does not pin where the call count stood. The later switches are exact: 299 calls at
            // the 300 interval after a failure, and 2999 at the 3000 interval after a success.
            Assert.InRange(callsUntilChange(false), 1, 3000);
            NetChcker.CheckAddress = up;
            Assert.Equal(299, callsUntilChange(true));
            NetChcker.CheckAddress = down;
            Assert.Equal(2999, callsUntilChange(false));
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void NetworkInfoGivesEachInterfacesAddressOrTheDeviceId()
    {
        var nics = NetworkInterface.GetAllNetworkInterfaces();
        // One address is returned per interface, in the order GetAllNetworkInterfaces gives the
        // interfaces.
        Assert.Equal(nics.Select(n => n.GetPhysicalAddress().ToString()), NetworkInfo.GetAllMacAddress());
        var log = new StringWriter();
        Console.SetError(log);
        NetworkInfo.DisplayTypeAndAddress();
        // The listing goes to Console.Error and starts with the number of interfaces.
        Assert.StartsWith(nics.Length + " nics", log.ToString());
        Application.platform = RuntimePlatform.IPhonePlayer;
        // On iPhone the list holds only the device's unique identifier instead of interface
        // addresses.
        Assert.Equal(new[] { SystemInfo.deviceUniqueIdentifier }, NetworkInfo.GetAllMacAddress());
        // Sets the platform to LinuxPlayer so the iPhone setting does not carry into other tests.
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    [Fact]
    public void XdoucmentMeListsTheUnits()
    {
        new App();
        // The new App supplies the unit data. After one frame, TraceTXT shows the unit count
        // followed by each unit name on its own line.
        var doc = Make<XdoucmentMe>();
        doc.TraceTXT = doc.gameObject.AddComponent<Text>();
        PlayerLoop.Frame();
        Assert.Equal("3\nAnimals\nVideo\nReview", doc.TraceTXT.text);
    }

    [Fact]
    public void ScreenHelpersScaleAnchorCentreAndSetTheScreen()
    {
        var app = new App();
        // Starting the App keeps the screen awake (-1) and locks it to LandscapeLeft. The e-book
        // allows auto-rotation until OrientationModify.Portrait fixes the orientation.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        app.Do("click EBook");
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        OrientationModify.Portrait();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

        var scale = Make<ChangeSacleForImage>();
        PlayerLoop.Frame();
        // The scale is read after the first frame. After the screen is set to 768×1536, the test
        // calls updateScale itself, which gives 1.54 on y.
        Assert.Equal(0.77f, scale.transform.localScale.x, 3);
        Screen.width = 768;
        Screen.height = 1536;
        scale.updateScale();
        Assert.Equal(1.54f, scale.transform.localScale.y, 3);

        var side = Make<FloatLeftRightMid>();
        PlayerLoop.Frame();
        var rect = (RectTransform)side.transform;
        // ToRight and ToLeft pin both anchors to one edge and put the pivot halfway up that edge.
        // ToCenter puts the pivot in the middle.
        side.ToRight();
        Assert.Equal((new Vector2(1, 0), new Vector2(1, 1), new Vector2(1, 0.5f)), (rect.anchorMin, rect.anchorMax, rect.pivot));
        side.ToLeft();
        Assert.Equal((new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 0.5f)), (rect.anchorMin, rect.anchorMax, rect.pivot));
        side.ToCenter();
        Assert.Equal(new Vector2(0.5f, 0.5f), rect.pivot);

        GameObject sprite = null;
        PlayerLoop.Build(() => { sprite = new GameObject("Sprite"); sprite.AddComponent<SpriteRenderer>(); sprite.AddComponent<SpirteFullScreen>(); });
        PlayerLoop.Frame();
        // The sprite lands at the centre of the 768×1536 screen set above: 384 = 768/2 and 768 =
        // 1536/2, at the camera's near plane. Its material draws in render queue 5000.
        Assert.Equal(new Vector3(384, 768, Camera.main.nearClipPlane), sprite.transform.position);
        Assert.Equal(5000, sprite.GetComponent<SpriteRenderer>().material.renderQueue);
    }

    [Fact]
    public void HideByScaleAfterHidesAfterItsShownFramesButNeverAtZero()
    {
        new App();
        var hider = Make<HideByScaleAfter>();
        // The label is hidden on the first frame and is shown once the hider hides.
        hider.OtherButtonToShow = new GameObject("Label");
        PlayerLoop.Frame();
        Assert.False(hider.OtherButtonToShow.activeSelf);
        hider.ShowAndHideAfter(5);
        // Only frames at full scale count toward the five. The test runs 2 frames before the
        // shrink, then 2 and 1 after it. The ten frames at half scale do not count, so the hide
        // comes on the fifth full-scale frame.
        PlayerLoop.Frames(2);
        hider.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        PlayerLoop.Frames(10);
        hider.transform.localScale = new Vector3(1, 1, 1);
        PlayerLoop.Frames(2);
        Assert.Equal(1, hider.transform.localScale.x);
        PlayerLoop.Frame();
        Assert.Equal(0, hider.transform.localScale.x);
        Assert.True(hider.OtherButtonToShow.activeSelf);
        // Zero frames means the hider never hides: after 100 frames the scale is still 1.
        hider.ShowAndHideAfter(0);
        PlayerLoop.Frames(100);
        Assert.Equal(1, hider.transform.localScale.x);
    }

    [Fact]
    public void ShowHideBySizeShowsHidesAndToggles()
    {
        new App();
        var part = Make<ShowHideBySize>();
        PlayerLoop.Frame();
        // Hide and Show set the x scale to 0 and 1, and ShowOrHide flips between those two values.
        part.Hide();
        Assert.Equal(0, part.transform.localScale.x);
        part.ShowOrHide();
        Assert.Equal(1, part.transform.localScale.x);
        part.ShowOrHide();
        Assert.Equal(0, part.transform.localScale.x);
        part.Show();
        Assert.Equal(1, part.transform.localScale.x);
    }

    [Fact]
    public void UIAnimationFadesImagesAndTextsAndLogsWithoutOne()
    {
        new App();
        var image = Make<Image>("Picture");
        var text = Make<Text>("Words");
        UIAnimation.FadeIn(image.gameObject);
        UIAnimation.FadeIn(text.gameObject);
        // FadeIn starts at alpha 0. After 60 frames the text is fully in while the image is only
        // at 0.25, and the image reaches 1 after 240 frames in all. Fadeout takes it back to 0
        // within 240 frames.
        Assert.Equal(0, image.canvasRenderer.GetAlpha());
        PlayerLoop.Frames(60);
        Assert.Equal(1, text.canvasRenderer.GetAlpha(), 3);
        Assert.Equal(0.25f, image.canvasRenderer.GetAlpha(), 2);
        PlayerLoop.Frames(180);
        Assert.Equal(1, image.canvasRenderer.GetAlpha(), 3);
        UIAnimation.Fadeout(image.gameObject);
        PlayerLoop.Frames(240);
        Assert.Equal(0, image.canvasRenderer.GetAlpha(), 3);
        var log = new StringWriter();
        Console.SetError(log);
        // An object with no Text, RawImage or Image gets a message on Console.Error instead of a
        // fade.
        UIAnimation.FadeIn(new GameObject("Empty"));
        Assert.Contains("No (Text||RawImage||Image) component", log.ToString());
    }

    [Fact]
    public void PointerOverDetectorFollowsEnterAndExit()
    {
        var app = new App();
        var detector = Make<PointerOverDetector>("Pointer");
        // IsMousOver follows the pointer as it enters and leaves the object.
        app.Do("enter Pointer");
        Assert.True(detector.IsMousOver);
        app.Do("exit Pointer");
        Assert.False(detector.IsMousOver);
    }
}
