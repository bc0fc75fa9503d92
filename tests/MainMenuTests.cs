/*
 * Checks the main menu: its labels come from the app data, the second lessons button is hidden,
 * and each button opens its scene with its data folder. It also checks that Quit ends the run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void MenuShowsLabelsFromAppDataAndHidesTheFalsePart()
    {
        var app = new App();
        Assert.Equal("Lessons", app.Text("Lessons/Text"));
        Assert.Equal("E-book", app.Text("EBook/Text"));
        Assert.Null(app.Find("Lessons2"));
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesAndBackToMainReturns()
    {
        var app = new App("click Lessons");
        Assert.Equal("InterActive", SceneManager.GetActiveScene().name);
        // Each scene's component gets its folder from the menu's data: xml0 for the lessons and
        // ebook0 for the e-book.
        Assert.Equal("AppData/xml0", app.Get<StartApp>("MenuCanvas").XmlFolder);
        app.Do("click BackToMain", "click EBook");
        Assert.Equal("AppData/ebook0", app.Get<Ebook>("EBookCanvas").AllDataFolderName);
        app.Do("click BackToMain", "click Draw", "click BackToMain", "click TextTool");
        Assert.Equal("Text", SceneManager.GetActiveScene().name);
        app.Do("click BackToMain", "click Intro");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitEndsTheApp()
    {
        var app = new App();
        // Run returns false once the click has asked the application to quit.
        Assert.False(app.Player.Run("click Quit"));
        Assert.True(Application.quitRequested);
    }
}
