/*
 * Checks the text tool's Arabic handling by driving App with typed commands and reading the scene
 * back. Arabic typed into Input appears shaped and right to left in ArabicText. Latin text removes
 * that target and its plane and brings the size slider back. Later tests turn the screen, resize
 * the box, set line breaks by word count, use the size, Clear, Copy and Sample controls, and call
 * isArabicText.Check directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArabicTextTests
{
    const string Basmala = "بسم الله الرحمن الرحيم";
    // The form that src/setTextTemp.cs holds: shaped letters, words right to left.
    const string BasmalaShaped = "ﻢﻴﺣﺮﻟا ﻦﻤﺣﺮﻟا ﻪﻠﻟا ﻢﺴﺑ";

    /// <summary>
    /// Each test builds a fresh App with the text tool already opened, so no state carries over
    /// from another test.
    /// </summary>
    static App Open() => new App("click TextTool");

    [Fact]
    public void TypedArabicShowsShapedRightToLeftAndLatinHidesIt()
    {
        var app = Open().Do("set SizeSlider 20", "type Input " + Basmala);
        Assert.Equal(BasmalaShaped, app.Text("ArabicText"));
        Assert.True(app.Shown("InputPlane"));
        Assert.Null(app.Find("SizeSlider"));
        // Expects 30 even though the slider was set to 20 first: once Arabic is typed the slider
        // is gone and the input's font size is 30.
        Assert.Equal(30, app.Get<Text>("InputText").fontSize);
        app.Do("type Input \u0628\u0650\u0633\u0645\u0650");
        Assert.Equal("\uFEE2\u0650\uFEB4\uFE91\u0650", app.Text("ArabicText"));
        app.Do("type Input hello");
        Assert.Null(app.Find("ArabicText"));
        Assert.Null(app.Find("InputPlane"));
        Assert.True(app.Shown("SizeSlider"));
        // Typing an empty string after Arabic must clear the fixer's target rather than leave the
        // last shaped text in it.
        app.Do("type Input " + Basmala, "type Input ");
        Assert.Equal("", app.Get<FixMyArabic>("TextCanvas").textTarget.text);
    }

    [Fact]
    public void TheTextIsRefixedWhenTheScreenTurnsOrTheBoxResizes()
    {
        var app = Open().Do("type Input " + Basmala);
        var target = app.Get<Text>("ArabicText");
        // Overwriting the target with stale text shows that the screen turn itself reruns the fix,
        // since the shaped text can only come back that way.
        target.text = "stale";
        app.Do("resize 768 1366");
        Assert.Equal(BasmalaShaped, target.text);
        target.text = "stale";
        // A change of box size alone, noticed within one frame of waiting, must also refix the
        // text.
        target.rectTransform.sizeDelta = new Vector2(300, 100);
        app.Do("wait 1");
        Assert.Equal(BasmalaShaped, target.text);
    }

    [Fact]
    public void ManualNewLineBreaksEveryGivenNumberOfWords()
    {
        var app = Open();
        var fixer = app.Get<FixMyArabic>("TextCanvas");
        // Set before typing, because the fix runs when the input changes; with two words per line,
        // the four words give two lines.
        fixer.ManualNewLine = true;
        fixer.newLineAfterWordsCount = 2;
        app.Do("type Input " + Basmala);
        var lines = app.Text("ArabicText").Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Equal(new[] { "ﻪﻠﻟا ﻢﺴﺑ", "ﻢﻴﺣﺮﻟا ﻦﻤﺣﺮﻟا" }, lines);
    }

    [Fact]
    public void SizeClearCopyAndTheSampleText()
    {
        var app = Open().Do("type Input hello", "set SizeSlider 42.7");
        // 42.7 on the slider gives font size 42, so the value is cut down, not rounded.
        Assert.Equal(42, app.Get<Text>("InputText").fontSize);
        app.Do("click Copy");
        Assert.Equal("hello", GUIUtility.systemCopyBuffer);
        app.Do("click Clear");
        Assert.Equal("", app.Get<InputField>("Input").text);
        app.Do("click Sample");
        Assert.StartsWith(" \n ﺪﻤﺤﻟا " + BasmalaShaped + " \n", app.Text("SampleText"));
    }

    [Fact]
    public void IsArabicTextFindsArabicLettersOnly()
    {
        // Only Arabic letters count: Latin letters, digits and the empty string all give false.
        Assert.True(isArabicText.Check("مرحبا"));
        Assert.False(isArabicText.Check("hello 123"));
        Assert.False(isArabicText.Check(""));
    }
}
