/*
 * Drives the draw screen through App commands and checks the shapes that land as children of
 * DrawBoard. Draw picks a tool, enters the board, presses at (300, 300), waits ten frames, then
 * moves by the given offset and releases there. Shape then takes the last DrawBoard child whose
 * name starts with the tool name followed by " @". The tests cover the alpha and size bars, the
 * mask's size threshold, the free-draw pen and eraser, erase, undo and clear, and the colour
 * picker panels and handle.
 */
using System.Linq;
using FreeDraw;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class DrawTests
{
    static App Open() => new App("click Draw");

    /// <summary>
    /// The pointer is moved onto (300, 300) before the press, so every shape starts there and ends
    /// at that point plus (dx, dy).
    /// </summary>
    static GameObject Draw(App app, string tool, int dx, int dy) =>
        Shape(app.Do("click Tool" + tool, "enter DrawBoard", "mouse move 300 300", "mouse down 300 300", "wait 10", $"mouse move {300 + dx} {300 + dy}", $"mouse up {300 + dx} {300 + dy}"), tool);

    /// <summary>
    /// LastOrDefault gives the newest shape of that tool, or null once none is left, which the
    /// erase and undo checks rely on.
    /// </summary>
    static GameObject Shape(App app, string name) =>
        app.Find("DrawBoard").transform.Cast<Transform>().Select(t => t.gameObject).LastOrDefault(g => g.name.StartsWith(name + " @"));

    [Fact]
    public void ShapesAreDrawnFromThePressPointWithThePickersColourAlphaAndSize()
    {
        var app = Open().Do("set AlphaBar 0.5", "set SizeBar 0.79");
        // SizeBar at 0.79 shows 7 and gives a line thickness of 7; alpha 0.5 with the default red
        // gives the colour (1, 0, 0, 0.5).
        Assert.Equal("7", app.Text("SizeValue"));
        var line = Draw(app, "Line", 100, 50).GetComponent<UILineRenderer>();
        Assert.Equal(new[] { new Vector2(300, 300), new Vector2(400, 350) }, line.Points);
        Assert.Equal(new Color(1, 0, 0, 0.5f), line.color);
        Assert.Equal(7, line.LineThickness);
        var rect = Draw(app, "Rectangle", 100, 50);
        // A 100 by 50 drag gives a rectangle of that size placed at the press point, while a
        // square takes the larger side and comes out 100 by 100.
        Assert.Equal(new Vector2(100, 50), ((RectTransform)rect.transform).sizeDelta);
        Assert.Equal(new Vector3(300, 300), rect.transform.position);
        Assert.Equal(new Vector2(100, 100), ((RectTransform)Draw(app, "Square", 100, 50).transform).sizeDelta);
        Assert.NotNull(Draw(app, "Circle", 100, 50).GetComponent<UICircle>());
        Assert.Equal("Star", Draw(app, "Star", 100, 50).GetComponent<Image>().sprite.name);
        // The press and release happen at one point and the move comes after, so the rectangle
        // must stay 0 by 0: moving without the button held does not resize it.
        app.Do("click ToolRectangle", "mouse down 300 300", "mouse up 300 300", "wait 10", "mouse move 400 350", "wait 1");
        Assert.Equal(new Vector2(0, 0), ((RectTransform)Shape(app, "Rectangle").transform).sizeDelta);
        int count = app.Get<DrawShape>("DrawCanvas").AllShapesList.Count;
        // After exit DrawBoard, a press and release must add nothing to AllShapesList.
        app.Do("exit DrawBoard", "mouse down 300 300", "wait 10", "mouse up 350 350");
        Assert.Equal(count, app.Get<DrawShape>("DrawCanvas").AllShapesList.Count);
    }

    [Fact]
    public void TheMaskStaysClearBelowItsOuterSize()
    {
        var app = Open();
        // A 49 by 60 drag leaves the mask image fully transparent while 50 by 50 makes it opaque,
        // so one side under 50 is enough to keep it clear.
        Assert.Equal(0, Draw(app, "Mask", 49, 60).GetComponent<Image>().color.a);
        Assert.Equal(1, Draw(app, "Mask", 50, 50).GetComponent<Image>().color.a);
    }

    [Fact]
    public void FreeDrawSetsThePenAndMakesStrokesOfSegments()
    {
        var app = Open().Do("set SizeBar 0.5");
        Assert.True(app.Get<BoxCollider2D>("FreeDrawPlane").enabled);
        Assert.False(app.Get<RawImage>("ShapesPlane").enabled);
        Assert.True(app.Shown("Eraser"));
        Assert.Null(app.Find("Undo"));
        Assert.Equal(new Color(1, 0, 0, 1), Drawable.Pen_Colour);
        // SizeBar 0.5 gives a pen width of 4 (0.79 gave 7 above), and the pen starts as opaque
        // red.
        Assert.Equal(4, Drawable.Pen_Width);
        Assert.NotNull(app.Get<Drawable>("FreeDrawPlane").current_brush);
        app.Do("click Eraser");
        Assert.Equal(0, Drawable.Pen_Colour.a);
        Assert.True(app.Shown("EraserImage"));

        // Switched off before drawing so that the stroke is built from line segments: the three
        // moves from the press point give three segments.
        app.Get<DrawShape>("DrawCanvas").EnhancedFreeDraw = false;
        app.Do("enter DrawBoard", "mouse move 300 300", "mouse down 300 300", "mouse move 320 300", "mouse move 340 310", "mouse up 340 310");
        Assert.False(app.Get<BoxCollider2D>("FreeDrawPlane").enabled);
        var stroke = Shape(app, "FreeDraw");
        // Reverse puts the segments in drawing order, since the stroke's children are listed
        // newest first.
        var segments = stroke.transform.Cast<Transform>().Select(t => t.GetComponent<UILineRenderer>().Points).Reverse().ToList();
        Assert.Equal(3, segments.Count);
        // Each segment starts where the one before it ended, and the last one ends at the release
        // point.
        Assert.Equal(segments[0][1], segments[1][0]);
        Assert.Equal(new Vector2(340, 310), segments[2][1]);
    }

    [Fact]
    public void EraseUndoAndClearDeleteShapesButNotWhileDrawing()
    {
        var app = Open();
        var first = Draw(app, "Rectangle", 50, 50);
        var second = Draw(app, "Circle", 50, 50);
        Draw(app, "Line", 50, 50);
        // With the Line tool still selected, clicking a shape leaves it in place; only the erase
        // tool removes it.
        app.Do("click " + first.name);
        Assert.NotNull(Shape(app, "Rectangle"));
        app.Do("click ToolErase", "click " + first.name);
        Assert.Null(Shape(app, "Rectangle"));
        // Undo removes the newest shape, which is the line.
        app.Do("click Undo");
        Assert.Null(Shape(app, "Line"));
        // Clear and Undo are clicked while the button is still held, so both are ignored and the
        // circle survives.
        app.Do("click ToolLine", "mouse down 300 300", "wait 10", "click Clear", "click Undo");
        Assert.NotNull(Shape(app, "Circle"));
        // Once the button is released, Clear removes every child of DrawBoard.
        app.Do("mouse up 300 300", "click Clear");
        Assert.Empty(app.Find("DrawBoard").transform.Cast<Transform>());
    }

    [Fact]
    public void ThePickerLabelOpensItAndTheHandleDragsToTheLine()
    {
        var app = Open();
        // The picker panels are absent until the label is clicked, and clicking the label again
        // after choosing blue removes them.
        Assert.Null(app.Find("HSV"));
        app.Do("click ColorLabel");
        Assert.True(app.Shown("HSV") && app.Shown("Sliders") && app.Shown("Presets"));
        app.Do("click PresetBlue", "click ColorLabel");
        Assert.Null(app.Find("Presets"));
        Assert.Equal(new Color(0, 0, 1, 1), Draw(app, "Rectangle", 50, 50).GetComponent<Image>().color);
        app.Do("drag Handle 10 20");
        Assert.Equal(new Vector2(10, 20), ((RectTransform)app.Find("Handle").transform).anchoredPosition);
        // Line was the last tool used, so it stays marked [on] and DrawModID is expected to be 1.
        Assert.Equal("ToolLine [on]", app.Line("ToolLine"));
        Assert.Equal("ToolFreeDraw [off]", app.Line("ToolFreeDraw"));
        Assert.Equal(1, app.Get<DrawShape>("DrawCanvas").DrawModID);
    }
}
