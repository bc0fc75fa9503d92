/*
 * Checks the letter-tracing boards in the first lesson of unit 1. It covers which board and title
 * appear for each menu language and letters setting, wrapping between letters, and clearing the
 * drawn stroke. Each theory case writes the two settings files into a new resource copy before
 * starting the App.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

public class TraceBoardTests
{
    /// <summary>
    /// The Arabic label with letters on gives board 0 with 28 items, and the English label gives
    /// board 1 with 26. A value such as fr gives board 2 with 26. With false, the two labels give
    /// boards 3 and 4, with 10 items each.
    /// </summary>
    [Theory]
    [InlineData("Lessons", "true", 1, 26)]
    [InlineData("دروس", "true", 0, 28)]
    [InlineData("Lessons", "fr", 2, 26)]
    [InlineData("دروس", "false", 3, 10)]
    [InlineData("Lessons", "false", 4, 10)]
    public void TheBoardFollowsTheLanguageAndTheLettersFile(string language, string letters, int id, int count)
    {
        string root = App.CopyResources();
        File.WriteAllText(Path.Combine(root, "AppData/name_p1.txt"), language);
        File.WriteAllText(Path.Combine(root, "AppData/letters.txt"), letters);
        var app = new App("click Lessons", "click Unit(Clone)", "click Lesson(Clone)");
        var board = app.Find("Letters/TraceBoard" + id + "(Clone)");
        Assert.Equal(count, board.transform.childCount);
        // Exactly one of the five titles is present, the one whose number matches the board.
        Assert.Equal(new[] { "BoardTitle" + id }, Enumerable.Range(0, 5).Select(i => "BoardTitle" + i).Where(n => app.Find(n) != null));
    }

    [Fact]
    public void OneLetterShowsAndNextAndPreviousWrap()
    {
        // PrevLetter on the first letter wraps to Z, and only that item is active. Two NextLetter
        // presses then wrap through A to B.
        var app = new App("click Lessons", "click Unit(Clone)", "click Lesson(Clone)", "click PrevLetter");
        Assert.Equal("Z", app.Text("ItemTrace26/Letter"));
        Assert.Single(app.Find("TraceBoard1(Clone)").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        app.Do("click NextLetter", "click NextLetter");
        Assert.Equal("B", app.Text("ItemTrace2/Letter"));
        Assert.Null(app.Find("ItemTrace1"));
    }

    [Fact]
    public void RepeatAndAChangeOfLetterRestartTheStroke()
    {
        var app = new App("click Lessons", "click Unit(Clone)", "click Lesson(Clone)", "drag ItemTrace1 30 40");
        var stroke = app.Get<UILineRenderer>("ItemTrace1");
        Assert.Equal(2, stroke.Points.Length);
        // A drag of 30 by 40 gives a two-point stroke whose x span is 30. Repeat clears the
        // stroke, and so does moving to another letter and back.
        Assert.Equal(30, stroke.Points[1].x - stroke.Points[0].x);
        app.Do("click Repeat");
        Assert.Empty(stroke.Points);
        app.Do("drag ItemTrace1 5 5", "click NextLetter", "click PrevLetter");
        Assert.Empty(stroke.Points);
    }
}
