/*
 * Walks the lesson scene through App commands. It covers the unit and lesson lists, going back,
 * paging between lessons, steps and paragraphs, step sounds and autoplay. It also covers each
 * paragraph type: true or false, multiple choice, image choice, complete, connect, trace and
 * video. A name with [2] picks the second matching object, and a bare name picks the first.
 * Several navigation presses are ignored right after the previous one, so most clicks follow a
 * wait 100.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Video;
using Xunit;

public class LessonTests
{
    // Unit 1 "Animals" has three lessons; unit 2 "Video" none, so it opens its one lesson; unit 3 has no data file.
    static App OpenLesson(int lesson) => new App("click Lessons", "click Unit(Clone)", "click Lesson(Clone)[" + lesson + "]");

    /// <summary>
    /// The null-conditional gives null for a source without a clip instead of throwing.
    /// </summary>
    static string Clip(App app, string name) => app.Get<AudioSource>(name).clip?.name;

    [Fact]
    public void UnitsShowAsButtonsAndOpenTheirLessonsOrTheirOneLesson()
    {
        var app = new App("click Lessons");
        // The units are split across two panels, and unit 3 is the first button of the second
        // panel. Each label is the unit's number, a dot and its name.
        Assert.Equal("1. Animals", app.Text("UnitsPanel1/Unit(Clone)/Text"));
        Assert.Equal("3. Review", app.Text("UnitsPanel2/Unit(Clone)/Text"));
        app.Do("click Unit(Clone)");
        Assert.Equal("Animals", app.Text("UnitName"));
        Assert.Equal("2. Questions", app.Find("Lesson(Clone)[2]").GetComponentInChildren<Text>().text);
        // Opening a unit replaces the unit buttons with its lessons. Unit 2 has no lesson list, so
        // it opens its lesson canvas directly.
        Assert.Null(app.Find("Unit(Clone)"));
        app.Do("click Back", "click Unit(Clone)[2]");
        Assert.True(app.Shown("LessonCanvas"));
        Assert.Equal("Video", app.Text("LessonName"));
    }

    [Fact]
    public void BackUnitsAndEscapeGoBackAsHandelBackSays()
    {
        var app = new App("click Lessons");
        var log = new StringWriter();
        Console.SetError(log);
        // Escape on the units screen must log no exception and leaves the units in place.
        app.Do("key Escape");
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.NotNull(app.Find("Unit(Clone)[3]"));
        app.Do("click Unit(Clone)", "click Lesson(Clone)[1]", "key Escape");
        // Escape right after opening a lesson is ignored. After a wait, two more presses hide the
        // lesson canvas and show the lesson list again.
        Assert.True(app.Shown("LessonCanvas"));
        app.Do("wait 100", "key Escape", "key Escape");
        Assert.False(app.Shown("LessonCanvas"));
        Assert.NotNull(app.Find("Lesson(Clone)[3]"));
        app.Do("click Back");
        Assert.NotNull(app.Find("Unit(Clone)[3]"));
        Assert.Null(app.Find("Back"));
        // From unit 2's single lesson, Back skips the lesson list and returns to the units. Units
        // does the same from a lesson of unit 1.
        app.Do("click Unit(Clone)[2]", "wait 100", "click Back");
        Assert.False(app.Shown("LessonCanvas"));
        Assert.NotNull(app.Find("Unit(Clone)[3]"));
        app.Do("click Unit(Clone)", "click Lesson(Clone)", "click Units");
        Assert.False(app.Shown("LessonCanvas"));
        Assert.NotNull(app.Find("Unit(Clone)[3]"));
    }

    [Fact]
    public void NextAndPreviousLessonWaitAndHideAtTheEnds()
    {
        var app = OpenLesson(1);
        Assert.Null(app.Find("PrevLesson"));
        // This first NextLesson comes without a wait and is ignored, so the name still shows
        // lesson 1, Reading. Two later presses after waits reach lesson 3, where NextLesson hides,
        // and PrevLesson returns to Questions. Lesson names join the unit and lesson names with
        // two spaces.
        app.Do("click NextLesson");
        Assert.Equal("Animals  Reading", app.Text("LessonName"));
        app.Do("wait 100", "click NextLesson", "wait 100", "click NextLesson");
        Assert.Equal("Animals  Match and trace", app.Text("LessonName"));
        Assert.Null(app.Find("NextLesson"));
        app.Do("wait 100", "click PrevLesson");
        Assert.Equal("Animals  Questions", app.Text("LessonName"));
    }

    [Fact]
    public void ALessonWithoutItsDataFileLeavesTheScreen()
    {
        // Unit 3's lesson has no data file, so the lesson canvas closes and the unit list shows
        // again.
        var app = new App("click Lessons", "click Unit(Clone)[3]");
        Assert.False(app.Shown("LessonCanvas"));
        Assert.NotNull(app.Find("Unit(Clone)[3]"));
    }

    [Fact]
    public void StepsMoveByTextAndByParagraphWithTheirButtons()
    {
        var app = OpenLesson(1);
        Assert.Equal("Animals at home", app.Text("Header"));
        Assert.Equal("The cat sits on the mat.", app.Text("ParagraphText"));
        Assert.Equal("P_1_1", app.Get<RawImage>("Image").texture.name);
        Assert.Null(app.Find("FullImage"));
        // Clicking the picture opens a full view with the same texture, and clicking that view
        // closes it.
        app.Do("click Image");
        Assert.Equal("FullImage [texture P_1_1]", app.Line("FullImage"));
        app.Do("click FullImage");
        Assert.Null(app.Find("FullImage"));
        Assert.Equal("1 - 4", app.Text("Step"));
        Assert.False(app.Get<Button>("Prev").interactable);
        // The counter spans every step of the lesson: paragraph 1 holds steps 1 and 2, the true or
        // false paragraph is step 3, and the last paragraph is step 4. Next without a wait does
        // nothing. On step 2, the paragraph's last text, Next is disabled and NextParagraph moves
        // on.
        app.Do("click Next");
        Assert.Equal("1 - 4", app.Text("Step"));
        app.Do("wait 100", "click Next");
        Assert.Equal("2 - 4", app.Text("Step"));
        Assert.Null(app.Find("Image"));
        Assert.False(app.Get<Button>("Next").interactable);
        app.Do("wait 100", "click NextParagraph");
        Assert.Equal("3 - 4", app.Text("Step"));
        Assert.Equal("True or false", app.Text("Header"));
        // Going forward to step 4 and back lands on step 3. PrevParagraph from step 3 goes to the
        // start of paragraph 1, where that button is disabled.
        app.Do("wait 100", "click NextParagraph", "wait 100", "click PrevParagraph");
        Assert.Equal("3 - 4", app.Text("Step"));
        app.Do("wait 100", "click PrevParagraph");
        Assert.Equal("1 - 4", app.Text("Step"));
        Assert.False(app.Get<Button>("PrevParagraph").interactable);
        // Next followed by Prev returns to the first text of the paragraph.
        app.Do("wait 100", "click Next", "wait 100", "click Prev");
        Assert.Equal("1 - 4", app.Text("Step"));
        Assert.Equal("The cat sits on the mat.", app.Text("ParagraphText"));
    }

    [Fact]
    public void StepSoundsPlayInTurnSkippingMissingOnes()
    {
        var app = OpenLesson(1);
        var player = app.Get<SoundPlayer>("LessonCanvas");
        // The sounds follow one another 30 waits apart: T, then S_1, then S_1_1. RepeatParagraph
        // restarts from T without changing the step.
        Assert.Equal("T", Clip(app, "LessonCanvas"));
        app.Do("wait 30");
        Assert.Equal("S_1", Clip(app, "LessonCanvas"));
        app.Do("wait 30");
        Assert.Equal("S_1_1", Clip(app, "LessonCanvas"));
        Assert.False(player.EndOfAllSound);
        app.Do("wait 40", "click RepeatParagraph");
        Assert.Equal("T", Clip(app, "LessonCanvas"));
        Assert.Equal("1 - 4", app.Text("Step"));
        // Two waits after moving to step 2, the test expects every sound to have ended and the
        // source to be stopped.
        app.Do("wait 100", "click Next", "wait 2");
        Assert.True(player.EndOfAllSound);
        Assert.False(app.Get<AudioSource>("LessonCanvas").isPlaying);
    }

    [Fact]
    public void AutoplayMovesANormalParagraphOnAfterItsSounds()
    {
        var app = OpenLesson(1).Do("click AutoPlay");
        // Autoplay leaves step 1 after its sounds: the step is still 1 at 95 waits, 2 by 395 and 3
        // by 705. Step 3, the true or false paragraph, stays put for 400 more waits, so autoplay
        // moves on only from normal paragraphs.
        app.Do("wait 95");
        Assert.Equal("1 - 4", app.Text("Step"));
        app.Do("wait 300");
        Assert.Equal("2 - 4", app.Text("Step"));
        app.Do("wait 310");
        Assert.Equal("3 - 4", app.Text("Step"));
        app.Do("wait 400");
        Assert.Equal("3 - 4", app.Text("Step"));
    }

    [Fact]
    public void TrueFalseShowsTheMarkAndPlaysItsSound()
    {
        // False is this paragraph's right answer. Each answer shows only its own mark and sets the
        // clip of the answer source.
        var app = OpenLesson(1).Do("wait 100", "click NextParagraph", "click False");
        Assert.True(app.Shown("RightMark"));
        Assert.Null(app.Find("WrongMark"));
        Assert.Equal("rightAns", Clip(app, "AnswerSound"));
        app.Do("click True");
        Assert.True(app.Shown("WrongMark"));
        Assert.Null(app.Find("RightMark"));
        Assert.Equal("wrongAns", Clip(app, "AnswerSound"));
    }

    [Fact]
    public void MultipleChoiceTextsAreShuffledAndBothRightAnswersCount()
    {
        var app = OpenLesson(1).Do("wait 100", "click NextParagraph", "wait 100", "click NextParagraph");
        // Labels are read from each choice's Text child. Sorting them confirms all four words are
        // present, in whatever order the shuffle gave.
        var labels = Enumerable.Range(1, 4).Select(i => app.Text("Choice" + i + "/Text")).ToList();
        Assert.Equal(new[] { "car", "cat", "dog", "pen" }, labels.OrderBy(l => l));
        for (int i = 1; i <= 4; i++)
        {
            app.Do("click Choice" + i);
            // Cat and dog are both right. A right click shows RightMark and gives the button one
            // normalColor, and a wrong click gives it the other colour.
            bool right = labels[i - 1] == "cat" || labels[i - 1] == "dog";
            Assert.Equal(right, app.Shown("RightMark"));
            Assert.Equal(right ? new Color(0f, 0.61f, 0f, 1f) : new Color(0.8901961f, 0f, 0f, 1f), app.Get<Button>("Choice" + i).colors.normalColor);
        }
    }

    [Fact]
    public void ImageChoicesShowTheirPicturesAndTheFirstIsRight()
    {
        var app = OpenLesson(2);
        // Textures are read in display order, so IndexOf finds where P_1_1_1 landed. Adding 1
        // turns that index into the 1-based button name.
        var pictures = Enumerable.Range(1, 4).Select(i => app.Get<RawImage>("ImageChoice" + i).texture.name).ToList();
        Assert.Equal(new[] { "P_1_1_1", "P_1_1_2", "P_1_1_3", "P_1_1_4" }, pictures.OrderBy(p => p));
        app.Do("click ImageChoice" + (pictures.IndexOf("P_1_1_1") + 1));
        Assert.True(app.Shown("RightMark"));
        app.Do("click ImageChoice" + (pictures.IndexOf("P_1_1_3") + 1));
        Assert.True(app.Shown("WrongMark"));
    }

    [Fact]
    public void CompleteComparesIgnoringCaseAndSpacesAndShowsTheAnswer()
    {
        var app = OpenLesson(2).Do("wait 100", "click NextParagraph");
        // A one-blank paragraph has no second field. Extra spaces and capitals around Kitten are
        // still accepted as right.
        Assert.Null(app.Find("Answer2"));
        app.Do("type Answer1   Kitten  ", "click Check");
        Assert.True(app.Shown("RightMark"));
        // With two blanks, filling only Answer1 is wrong, and filling the second as well makes it
        // right. ShowAnswer then overwrites the typed text with the stored answers.
        app.Do("wait 100", "click NextParagraph", "type Answer1 bread", "click Check");
        Assert.True(app.Shown("WrongMark"));
        app.Do("type Answer2 CHEESE", "click Check");
        Assert.True(app.Shown("RightMark"));
        app.Do("type Answer1 x", "type Answer2 y", "click ShowAnswer");
        Assert.Equal("bread", app.Get<InputField>("Answer1").text);
        Assert.Equal("cheese", app.Get<InputField>("Answer2").text);
    }

    [Fact]
    public void ConnectDrawsALineForARightPairOnly()
    {
        var app = OpenLesson(3);
        // Finds which of Connect1 to Connect8 shows the label, skipping absent ones, since the
        // items sit in shuffled positions. The left words take 1 to 3 and the right words take 5
        // to 7.
        string item(string label) => Enumerable.Range(1, 8).Select(i => "Connect" + i).First(n => app.Find(n) != null && app.Text(n + "/Label") == label);
        Assert.Equal(new[] { "Connect1", "Connect2", "Connect3" }, new[] { "cat", "dog", "cow" }.Select(item).OrderBy(n => n));
        Assert.Equal(new[] { "Connect5", "Connect6", "Connect7" }, new[] { "kitten", "puppy", "calf" }.Select(item).OrderBy(n => n));
        // A wrong pair shows WrongMark and draws no line.
        app.Do("click " + item("cat"), "click " + item("puppy"));
        Assert.True(app.Shown("WrongMark"));
        Assert.Null(app.Find("Line1"));
        // Clicking cat twice drops the selection, so kitten and then cow are tested as a pair, and
        // that pair is wrong.
        app.Do("click " + item("cat"), "click " + item("cat"), "click " + item("kitten"), "click " + item("cow"));
        Assert.True(app.Shown("WrongMark"));
        app.Do("click " + item("cow"), "click " + item("calf"));
        Assert.True(app.Shown("RightMark"));
        // The right pair cow–calf gets Line1, which connects exactly those two transforms with two
        // points.
        var line = app.Get<UILineConnector>("Line1");
        Assert.Equal(new[] { app.Find(item("cow")).transform, app.Find(item("calf")).transform }, line.transforms.Cast<Transform>().OrderBy(t => t.name));
        Assert.Equal(2, app.Get<UILineRenderer>("Line1").Points.Length);
        // Clicking the already joined calf and then dog leaves the mark as it was. Puppy then
        // completes dog–puppy as Line2.
        app.Do("click " + item("calf"), "click " + item("dog"));
        Assert.True(app.Shown("RightMark"));
        app.Do("click " + item("puppy"));
        Assert.True(app.Shown("Line2"));
    }

    [Fact]
    public void TraceParagraphShowsItsLetterAndVideoParagraphPlaysItsClip()
    {
        var app = OpenLesson(3).Do("wait 100", "click NextParagraph");
        // The trace paragraph shows the letter C on board 1, in ItemTrace3, with the first item
        // hidden.
        Assert.Equal("C", app.Text("Letters/TraceBoard1(Clone)/ItemTrace3/Letter"));
        Assert.Null(app.Find("ItemTrace1"));
        // Unit 2's lesson is a video paragraph. 61 waits after it opens, its clip V_1_1 plays onto
        // the Screen image.
        app = new App("click Lessons", "click Unit(Clone)[2]", "wait 61");
        Assert.True(app.Shown("VideoPlayer"));
        Assert.Equal("V_1_1", app.Get<RawImage>("Screen").texture.name);
        Assert.True(app.Get<VideoPlayer>("VideoPlayer").isPlaying);
    }

    [Fact]
    public void AnswerRulesAcceptAlternativesAndAnEmptyFieldIsWrong()
    {
        // Resources are copied before the App starts, so lesson 1 loads the rewritten data file.
        string root = App.CopyResources();
        // The paragraph has a padded type and a header with extra spaces. Ans1 holds kitten and
        // kitty joined by _SBR_.
        File.WriteAllText(Path.Combine(root, "AppData/xml0/units/unit1/lesson1/data.xml"),
            "<Lesson><Paragraph><Type> COM </Type><Header>  Two   words </Header><HeaderAnimation/><CulculateAns/>" +
            "<Text1>Say it</Text1><TextAnimation1/><Ans1>kitten_SBR_kitty</Ans1></Paragraph></Lesson>");
        var app = OpenLesson(1);
        // Runs of spaces in the header collapse to one. Checking with an empty field is wrong, and
        // Kitty is accepted as the second alternative.
        Assert.Equal("Two words", app.Text("Header"));
        app.Do("click Check");
        Assert.True(app.Shown("WrongMark"));
        app.Do("type Answer1 Kitty", "click Check");
        Assert.True(app.Shown("RightMark"));
    }
}
