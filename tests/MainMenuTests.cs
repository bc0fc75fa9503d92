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
}
