// The app's scenes as the player builds them: each scene's objects, with the src/ scripts on them and
// their public fields set as Unity's inspector would. Scripts start in the order they are added here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Video;
using FileBrowserSample;

/// <summary>
/// Builds each scene in code: a builder makes the objects with the helpers below, adds the scripts
/// and assigns the fields and listeners the scripts read; the object names given here are the names
/// Player.Find matches and show prints.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names pair with the string passed to SceneManager.LoadScene in Player and with the
        // strings passed to load_Scene_byName in MainScene.
        SceneManager.Register("Main", MainScene);
        SceneManager.Register("InterActive", InterActiveScene);
        SceneManager.Register("EBook", EBookScene);
        SceneManager.Register("Draw", DrawScene);
        SceneManager.Register("Text", TextScene);
        SceneManager.Register("Intro", IntroScene);
        // The trace boards are built only when no resource "0" loads, so calling Register again
        // does not register them twice.
        if (Resources.Load("0") == null) TraceBoards();
    }

    //---------------------------------------------------------------- helpers
    static GameObject Obj(string name, GameObject parent = null)
    {
        // A null parent leaves the object at the root; with a parent, SetParent with false keeps
        // the local position, rotation and scale rather than the world ones.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, string label, UnityAction onClick = null)
    {
        // A button is an Image and a Button with a child Text named Text, so its label is found as
        // Name/Text and printed under it; a listener is added only when one is given.
        var go = Obj(name, parent);
        Add<Image>(go);
        var b = Add<Button>(go);
        Label("Text", go, label);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static RawImage Raw(string name, GameObject parent) => Add<RawImage>(Obj(name, parent));

    static InputField Field(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        var f = Add<InputField>(go);
        // The displayed text is a child Text named Text, assigned as the field's textComponent.
        f.textComponent = Label("Text", go);
        return f;
    }

    static Toggle Tog(string name, GameObject parent, bool on, UnityAction<bool> onChange = null)
    {
        var t = Add<Toggle>(Obj(name, parent));
        t.isOn = on;
        if (onChange != null) t.onValueChanged.AddListener(onChange);
        return t;
    }

    static Scrollbar Bar(string name, GameObject parent, float value, float size, UnityAction<float> onChange = null)
    {
        var b = Add<Scrollbar>(Obj(name, parent));
        b.value = value;
        b.size = size;
        if (onChange != null) b.onValueChanged.AddListener(onChange);
        return b;
    }

    static Button Prefab(string name)
    {
        // The prefab is a parentless button with an empty label, handed to PlayerLoop.MakeAsset
        // and returned for StartApp to keep as a template.
        var b = Btn(name, null, "");
        PlayerLoop.MakeAsset(b.gameObject);
        return b;
    }

    static void BackToMain(GameObject parent)
    {
        var go = Btn("BackToMain", parent, "Main menu").gameObject;
        var back = Add<backtoMain>(go);
        // The back button's click calls backtoMain.load_Main_Scene on the same object.
        go.GetComponent<Button>().onClick.AddListener(back.load_Main_Scene);
    }

    /// <summary>Calls down and up when the pointer presses and releases the object.</summary>
    public class PointerRelay : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Both events exist as soon as the component is added, so listeners can be attached right
        /// after AddComponent, as the video slider does.
        /// </summary>
        public UnityEvent down = new UnityEvent(), up = new UnityEvent();
        public void OnPointerDown(PointerEventData eventData) => down.Invoke();
        public void OnPointerUp(PointerEventData eventData) => up.Invoke();
    }

    //---------------------------------------------------------------- Main
    static void MainScene()
    {
        var canvas = Obj("MainCanvas");
        Add<Canvas>(canvas);
        // MainMenuScreen is added before ScreenDim, so it starts first; its container and button
        // arrays are filled below.
        var menu = Add<MainMenuScreen>(canvas);
        Add<ScreenDim>(canvas);
        var buttons = Obj("Buttons", canvas);
        menu.BottonContaner = buttons;
        // The two lesson buttons go in StartBton and the e-book button in EBStartBton; their
        // clicks are not wired here, while the next three buttons are.
        menu.StartBton = new[] { MenuButton("Lessons", buttons, "name_p1"), MenuButton("Lessons2", buttons, "name_p2") };
        menu.EBStartBton = new[] { MenuButton("EBook", buttons, "name_p3") };
        // These strings match the names registered in Register: Draw, Text and Intro.
        MenuButton("Draw", buttons, "name_p4").onClick.AddListener(() => menu.load_Scene_byName("Draw"));
        MenuButton("TextTool", buttons, "name_p5").onClick.AddListener(() => menu.load_Scene_byName("Text"));
        MenuButton("Intro", buttons, "name_p6").onClick.AddListener(() => menu.load_Scene_byName("Intro"));
        Btn("Quit", buttons, "Quit", menu.CloseApp);
        // The loading sign is a RawImage on the canvas itself, not among the buttons.
        menu.LoadingSign = Raw("LoadingSign", canvas);
    }

    static Button MenuButton(string name, GameObject parent, string part)
    {
        var b = Btn(name, parent, "");
        // Each menu button carries a ReadPartsInMain whose textFilename picks its part, name_p1 to
        // name_p6.
        Add<ReadPartsInMain>(b.gameObject).textFilename = part;
        return b;
    }

    //---------------------------------------------------------------- InterActive
    static void InterActiveScene()
    {
        var menuCanvas = Obj("MenuCanvas");
        var lessonCanvas = Obj("LessonCanvas");
        var videoRoot = Obj("VideoPlayer");
        // One Log label is shared as TraceTXT by SoundPlayer, LessonHanderl and StartApp;
        // deactivated here, it is left out of Find and show.
        var log = Label("Log", menuCanvas);
        log.gameObject.SetActive(false);

        // LessonHanderl and its SoundPlayer start first, then the trace board, the video player and StartApp.
        var lesson = Add<LessonHanderl>(lessonCanvas);
        var sound = Add<SoundPlayer>(lessonCanvas);
        // The AudioSource is added after SoundPlayer on the same object, and the Canvas is kept to
        // hand to StartApp as LessonCanavas.
        Add<AudioSource>(lessonCanvas);
        var lessonCanvasComp = Add<Canvas>(lessonCanvas);
        sound.TraceTXT = log;

        lesson.TraceTXT = log;
        lesson.Sound_Player = sound;
        lesson.LessonNameTextObject = Label("LessonName", lessonCanvas);
        lesson.HeaderTextObject = Label("Header", lessonCanvas);
        lesson.ParegraphSubTextObject = Label("ParagraphText", lessonCanvas);
        // Only the paragraph text and the small image get sizes here; the other objects keep their
        // defaults.
        lesson.ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(800, 200);
        lesson.ImageContainer = Raw("Image", lessonCanvas);
        lesson.ImageContainer.rectTransform.sizeDelta = new Vector2(400, 300);
        Add<AspectRatioFitter>(lesson.ImageContainer.gameObject);
        lesson.ImageContainer_FullScreen = Raw("FullImage", lessonCanvas);
        Add<AspectRatioFitter>(lesson.ImageContainer_FullScreen.gameObject);
        var fullImage = lesson.ImageContainer_FullScreen.gameObject;
        // Clicking the small image activates the full-screen copy, and clicking that copy
        // deactivates it again.
        Add<Button>(lesson.ImageContainer.gameObject).onClick.AddListener(() => fullImage.SetActive(true));
        Add<Button>(fullImage).onClick.AddListener(() => fullImage.SetActive(false));

        lesson.TF_Panel = Obj("TFPanel", lessonCanvas);
        lesson.TrueButton = Btn("True", lesson.TF_Panel, "True");
        lesson.FalseButton = Btn("False", lesson.TF_Panel, "False");

        lesson.MCQ_Panel = Obj("MCQPanel", lessonCanvas);
        lesson.MCQImgePanel = Obj("MCQImagePanel", lessonCanvas);
        // Four text choices go on MCQPanel and four image choices on MCQImagePanel, each image
        // choice also being its own button.
        lesson.ChoosesTextBTNArray = new Button[4];
        lesson.ChoosesImageComponnetArray = new RawImage[4];
        lesson.ChoRawImageBTNsArray = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            lesson.ChoosesTextBTNArray[i] = Btn("Choice" + (i + 1), lesson.MCQ_Panel, "");
            lesson.ChoosesImageComponnetArray[i] = Raw("ImageChoice" + (i + 1), lesson.MCQImgePanel);
            lesson.ChoRawImageBTNsArray[i] = Add<Button>(lesson.ChoosesImageComponnetArray[i].gameObject);
        }

        lesson.ConnectMainPanel = Obj("ConnectPanel", lessonCanvas);
        lesson.ConnectRawImageArray = new RawImage[8];
        lesson.ConnectTextArray = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            var item = Raw("Connect" + (i + 1), lesson.ConnectMainPanel);
            // Two rows of four: i = 0 to 3 sit at x 0, 200, 400, 600 with y 200, and i = 4 to 7 at
            // the same x with y 0, so Connect6 (i = 5) is at (200, 0).
            item.transform.localPosition = new Vector3(200 * (i % 4), i < 4 ? 200 : 0);
            Add<Button>(item.gameObject);
            Add<Outline>(item.gameObject);
            lesson.ConnectRawImageArray[i] = item;
            // Each connect item's caption is its own child Text named Label.
            lesson.ConnectTextArray[i] = Label("Label", item.gameObject);
        }
        lesson.AllLinesContainer = Obj("Lines", lessonCanvas);
        // Both dummy points sit under Lines, and each of the four lines below starts joined to
        // those two, so every line has endpoints before any pair is connected.
        lesson.DummyPoint0 = Obj("Dummy0", lesson.AllLinesContainer);
        lesson.DummyPoint1 = Obj("Dummy1", lesson.AllLinesContainer);
        lesson.ConnectionLineContainer = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            var line = Obj("Line" + (i + 1), lesson.AllLinesContainer);
            Add<UILineRenderer>(line);
            Add<UILineConnector>(line).transforms = new[] { (RectTransform)lesson.DummyPoint0.transform, (RectTransform)lesson.DummyPoint1.transform };
            lesson.ConnectionLineContainer.Add(line);
        }

        lesson.CompleteAnsPanel = Obj("CompletePanel", lessonCanvas);
        lesson.CompleteInputTextField = Field("Answer1", lesson.CompleteAnsPanel);
        lesson.CompleteInputTextField2 = Field("Answer2", lesson.CompleteAnsPanel);
        lesson.CompleteInputTextField3 = Field("Answer3", lesson.CompleteAnsPanel);
        lesson.CompleteInputTextField4 = Field("Answer4", lesson.CompleteAnsPanel);
        lesson.ShowMyAnsweButton = Btn("ShowAnswer", lesson.CompleteAnsPanel, "Show answer");
        lesson.CheckMyAnsweButton = Btn("Check", lesson.CompleteAnsPanel, "Check");

        // The right and wrong marks are bare Images; no sprite is set on them here.
        lesson.right_AnswersCaseImageObject = Add<Image>(Obj("RightMark", lessonCanvas)).gameObject;
        lesson.wrog_AnswersCaseImageObject = Add<Image>(Obj("WrongMark", lessonCanvas)).gameObject;
        lesson.right_wrong_SoundEffectGameObgict = Obj("AnswerSound", lessonCanvas);
        Add<AudioSource>(lesson.right_wrong_SoundEffectGameObgict);

        lesson.CurentStepText = Label("Step", lessonCanvas);
        lesson.NextButton = Btn("Next", lessonCanvas, ">");
        lesson.PrevButton = Btn("Prev", lessonCanvas, "<");
        lesson.NextParagraphButton = Btn("NextParagraph", lessonCanvas, ">>");
        lesson.PrevParagraphButton = Btn("PrevParagraph", lessonCanvas, "<<");
        // AutoPlay starts off and reports each change to SetAutoPlay.
        lesson.AoutPToggleCom = Tog("AutoPlay", lessonCanvas, false, lesson.SetAutoPlay);
        Btn("RepeatParagraph", lessonCanvas, "Repeat", lesson.RepeateParagraph);
        lesson.VideoContanir = videoRoot;

        // The trace board: the language and letters first, then the board.
        var board = Obj("TraceBoard", lessonCanvas);
        var setLang = Add<TraceBoardSetLang>(board);
        var tracer = Add<TraceBoardControler>(board);
        lesson._TraceBoardControler = tracer;
        setLang.textFilename = "letters";
        var title = Label("Title", menuCanvas);
        // The menu's Title label carries the ReadPartsInMain the language setter uses, and that
        // same label is the one it changes.
        setLang.readPartsInMain = Add<ReadPartsInMain>(title.gameObject);
        setLang.readPartsInMain.TextToChange = title;
        tracer.Titels = new Text[5];
        // The five titles follow the order of the boards built in TraceBoards, ids 0 to 4.
        string[] titles = { "Arabic letters", "English letters", "French letters", "Arabic digits", "Digits" };
        for (int i = 0; i < 5; i++) tracer.Titels[i] = Label("BoardTitle" + i, board, titles[i]);
        tracer.RepeateButton = Btn("Repeat", board, "Repeat");
        Btn("NextLetter", board, ">", tracer.NextLetter);
        Btn("PrevLetter", board, "<", tracer.PrevLetter);
        // InstantiateResources sits on a child named Letters, so a board it loads is parented
        // under TraceBoard/Letters.
        tracer._InstantiateResources = Add<InstantiateResources>(Obj("Letters", board));

        // The video player of video paragraphs.
        var player = Add<VideoPlayerCont>(videoRoot);
        lesson.VideoPlayer = player;
        player.Video_Player = Add<VideoPlayer>(videoRoot);
        player.Audio_Source = Add<AudioSource>(videoRoot);
        player.Video_Port = Raw("Screen", videoRoot);
        player.nextBoutn = Btn("NextVideo", videoRoot, ">", player.NextVideoClip);
        player.prevBoutn = Btn("PrevVideo", videoRoot, "<", player.PreVideoClip);
        Btn("PlayVideo", videoRoot, "Play", player.play);
        Btn("PauseVideo", videoRoot, "Pause", player.pause);
        Tog("Loop", videoRoot, false, player.EnableLoop);
        // Pressing the video slider calls DreagSlider and releasing it ReleaseSlider through the
        // PointerRelay; the player's set command fires both around the value change.
        player.Vid_Slider = Add<Slider>(Obj("VideoSlider", videoRoot));
        var relay = Add<PointerRelay>(player.Vid_Slider.gameObject);
        relay.down.AddListener(player.DreagSlider);
        relay.up.AddListener(player.ReleaseSlider);

        // The menu of units and lessons.
        var app = Add<StartApp>(menuCanvas);
        // The menu Canvas is added after StartApp and then read back with GetComponent for
        // LessonHanderl.
        Add<Canvas>(menuCanvas);
        lesson.MainAppCanvas = menuCanvas.GetComponent<Canvas>();
        app.TraceTXT = log;
        app.BackButton = Btn("Back", menuCanvas, "Back");
        app.BackButton_Units = Btn("Units", menuCanvas, "Units");
        app.ExitButton = Btn("Exit", menuCanvas, "Exit");
        app.UnitButtonPrefab = Prefab("Unit");
        app.LessonButtonPrefab = Prefab("Lesson");
        app.NextLessonButton = Btn("NextLesson", lessonCanvas, "Next lesson");
        app.PrevLessonButton = Btn("PrevLesson", lessonCanvas, "Previous lesson");
        app.LessonCanavas = lessonCanvasComp;
        app.ConnectMainPanel = lesson.ConnectMainPanel;
        app.ConnectLinesCanvas = lesson.AllLinesContainer;
        // The chained assignment makes the first units panel also ResponsevPlaneUnits, and the
        // first lessons panel also ResponsevPlaneLessons.
        app.BouttonUnitsPanelPart1 = app.ResponsevPlaneUnits = Obj("UnitsPanel1", menuCanvas);
        app.BouttonUnitsPanelPart2 = Obj("UnitsPanel2", menuCanvas);
        app.BouttonLessonsPanelPart1 = app.ResponsevPlaneLessons = Obj("LessonsPanel1", menuCanvas);
        app.BouttonLessonsPanelPart2 = Obj("LessonsPanel2", menuCanvas);
        app.UnitNameText = Label("UnitName", menuCanvas);
        app.UnitNameLabel = app.UnitNameText.gameObject;
        app.VideoPlayerGameObject = videoRoot;
        app.WrapUnitsBottonAfter = 2;
        BackToMain(menuCanvas);
    }

    /// <summary>The trace boards 0 to 4 that InstantiateResources loads, each with its letters ItemTrace1 to ItemTraceN.</summary>
    static void TraceBoards()
    {
        // One space-separated string per board; its index 0 to 4 is both the board's id and its
        // resource name.
        string[] letters =
        {
            "ا ب ت ث ج ح خ د ذ ر ز س ش ص ض ط ظ ع غ ف ق ك ل م ن ه و ي",
            "A B C D E F G H I J K L M N O P Q R S T U V W X Y Z",
            "A B C D E F G H I J K L M N O P Q R S T U V W X Y Z",
            "٠ ١ ٢ ٣ ٤ ٥ ٦ ٧ ٨ ٩",
            "0 1 2 3 4 5 6 7 8 9",
        };
        for (int id = 0; id < letters.Length; id++)
        {
            var board = Obj("TraceBoard" + id);
            // Split on single spaces, the Arabic string gives 28 items, each Latin string 26 and
            // each digit row 10, named ItemTrace1 onward.
            string[] glyphs = letters[id].Split(' ');
            for (int i = 0; i < glyphs.Length; i++)
            {
                var item = Obj("ItemTrace" + (i + 1), board);
                // The UILineRenderer goes on before TraceMe, which looks it up in Awake; the glyph
                // itself is a child Text named Letter.
                Add<UILineRenderer>(item);
                Add<TraceMe>(item);
                Label("Letter", item, glyphs[i]);
            }
            // Each board is registered under its id as a string, "0" to "4", the first being the
            // name Register checks.
            Resources.RegisterPrefab(id.ToString(), board);
        }
    }

    //---------------------------------------------------------------- EBook
    static void EBookScene()
    {
        var canvas = Obj("EBookCanvas");
        var book = Add<Ebook>(canvas);
        book.CounterText = Label("Counter", canvas);
        book.GotoInputField = Field("Goto", canvas);
        // GotoTextField is the field's own text component, not a separate label.
        book.GotoTextField = book.GotoInputField.textComponent;
        book.Contaner_Portrate_CurrentPageImage = Obj("Portrait", canvas);
        book.Portrate_CurrentPageImage = Add<Image>(Obj("PortraitPage", book.Contaner_Portrate_CurrentPageImage));
        book._AspectRatioFitter = Add<AspectRatioFitter>(book.Portrate_CurrentPageImage.gameObject);
        book.Contaner_LandSceap_CurrentPageImage = Obj("Landscape", canvas);
        book.LandSceap_CurrentPageImage = Add<Image>(Obj("LandscapePage", book.Contaner_LandSceap_CurrentPageImage));
        Add<AspectRatioFitter>(book.LandSceap_CurrentPageImage.gameObject);
        book.frames = new[] { Add<Image>(Obj("Frame1", canvas)), Add<Image>(Obj("Frame2", canvas)) };
        Btn("NextPage", canvas, ">", book.NextPage);
        Btn("PrevPage", canvas, "<", book.PrevPage);

        var audio = Obj("AudioPlayer", canvas);
        Add<AudioSource>(audio);
        book._AudioPlayer = Add<AudioPlayer>(audio);
        // Only the button is assigned here; AudioPlayer hooks it to PlayCurrent in its own Start.
        book._AudioPlayer.PlayBoutton = Btn("PlaySound", audio, "Play");

        var view = Obj("PageView", canvas);
        var drag = Add<OnStopDragHorizontal>(view);
        drag._Ebook = book;
        // Both scrollbars start in the middle (value 0.5) with a handle half the track long (size
        // 0.5).
        drag.Hscrollbar = Bar("HScrollbar", view, 0.5f, 0.5f);
        drag.Vscrollbar = Bar("VScrollbar", view, 0.5f, 0.5f);
        BackToMain(canvas);
    }

    //---------------------------------------------------------------- Draw
    static readonly string[] ShapeNames = { "FreeDraw", "Line", "Rectangle", "Square", "Circle", "Oval", "Triangel", "Pentagon", "Hexagon", "Star", "Heart", "Diamond", "Mask", "Erase", "Arrow", "Crescent" };

    static void DrawScene()
    {
        var canvas = Obj("DrawCanvas");
        var canvasComp = Add<Canvas>(canvas);
        var draw = Add<DrawShape>(canvas);
        draw.AllShapesList = new List<GameObject>();
        draw.DrawBoard = Obj("DrawBoard", canvas);
        draw.DrawBoard.transform.position = new Vector3(683, 384);
        ((RectTransform)draw.DrawBoard.transform).sizeDelta = new Vector2(1000, 600);
        draw._MouseOverDetector = Add<MouseOverDetector>(draw.DrawBoard);
        draw.ShapesSprite = new Sprite[ShapeNames.Length];
        // One blank 64 by 64 sprite per shape, pivot at the centre, with its texture named after
        // the shape at the same index.
        for (int i = 0; i < ShapeNames.Length; i++)
            draw.ShapesSprite[i] = Sprite.Create(new Texture2D(64, 64) { name = ShapeNames[i] }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

        var free = Add<freedrawEnables>(canvas);
        draw._freedrawEnables = free;
        free.freeDrawPlane = Obj("FreeDrawPlane", canvas);
        Add<BoxCollider2D>(free.freeDrawPlane);
        Add<FreeDraw.Drawable>(free.freeDrawPlane);
        free.OtherDrawPlane = Raw("ShapesPlane", canvas).gameObject;
        free.EraserRawImage = Raw("EraserImage", canvas).gameObject;
        // The eraser toggle ignores its value and calls ShowHideEraserRawImage on every change;
        // the image it governs starts inactive.
        free.EraserToogle = Tog("Eraser", canvas, false, on => free.ShowHideEraserRawImage());
        free.EraserRawImage.SetActive(false);

        var tools = Obj("Tools", canvas);
        draw.ShapesToggleGroup = Add<ToggleGroup>(tools);
        var toggles = new Toggle[ShapeNames.Length];
        for (int i = 0; i < ShapeNames.Length; i++)
        {
            // Index i of ShapeNames is the draw mode, and mode copies i for the lambda, since
            // capturing the loop variable itself would give every toggle its final value, 16.
            int mode = i;
            // Only the toggle turning on sets the mode, so the group switching the previous tool
            // off, which fires with false, changes nothing; FreeDraw at index 0 starts on.
            toggles[i] = Tog("Tool" + ShapeNames[i], tools, i == 0, on => { if (on) draw.SetActiveDrawMod(mode); });
            toggles[i].group = draw.ShapesToggleGroup;
        }

        var picker = Add<PickerHandler>(Obj("Picker", canvas));
        draw._PickerHandler = picker;
        picker.ColorField_GO = Obj("ColorField", picker.gameObject);
        picker.ColorLabel_GO = Btn("ColorLabel", picker.gameObject, "Colour").gameObject;
        picker.InputHexColerField_GO = Obj("HexInput", picker.gameObject);
        picker.HSVField_GO = Obj("HSV", picker.gameObject);
        picker.Sliders_GO = Obj("Sliders", picker.gameObject);
        picker.Presets_GO = Obj("Presets", picker.gameObject);
        picker.ColorPicer_BG = Add<Image>(Obj("PickerBackground", picker.gameObject));
        picker.FillColoer_IMG = Add<Image>(Obj("FillColor", picker.gameObject));
        // The picker's presets: each swatch sets the fill colour.
        foreach (var (swatch, colour) in new[] { ("PresetRed", Color.red), ("PresetGreen", new Color(0, 1, 0)), ("PresetBlue", new Color(0, 0, 1)) })
            Btn(swatch, picker.Presets_GO, "", () => picker.FillColoer_IMG.color = colour);
        // The picker and freedrawEnables share the one eraser toggle.
        picker.ToggleEraser = free.EraserToogle;

        // Each SizeHandeler is stored on both DrawShape and the picker; size starts at 0.5 and
        // alpha at 1.
        draw._SizeHandeler = picker.Size_Slider = SizeBar("Size", canvas, 0.5f);
        draw._AlphaHandeler = picker.Alpha_Slider = SizeBar("Alpha", canvas, 1f);

        // freedrawEnables keeps Undo's object; its click removes the last shape, while Clear
        // removes all of them.
        free.UndoGameObgect = Btn("Undo", canvas, "Undo", draw.DeleteLastShape).gameObject;
        Btn("Clear", canvas, "Clear", draw.DeleteAllShapes);

        var handle = Add<DragAndDrop>(Obj("Handle", canvas));
        // DragAndDrop keeps its canvas in a non-public instance field named canvas, so it is set
        // by reflection; renaming that field makes GetField return null and this line throw.
        typeof(DragAndDrop).GetField("canvas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(handle, canvasComp);
        handle._freedrawEnables = free;
        handle.drawShape = draw;
        handle.toggleGroup = draw.ShapesToggleGroup;
        // toggles[1] is the Line tool.
        handle.StraighLineToggle = toggles[1];
        BackToMain(canvas);
    }

    static SizeHandeler SizeBar(string name, GameObject parent, float value)
    {
        var go = Obj(name, parent);
        var size = Add<SizeHandeler>(go);
        size.ValText = Label(name + "Value", go);
        // The bar's handle is a tenth of the track, and each change calls UpdateValue without
        // passing the new value.
        size._scrollbar = Bar(name + "Bar", go, value, 0.1f, v => size.UpdateValue());
        return size;
    }

    //---------------------------------------------------------------- Text
    static void TextScene()
    {
        var canvas = Obj("TextCanvas");
        var controller = Add<TextController>(canvas);
        var copy = Add<GetValueFromInput>(canvas);
        var arabic = Add<FixMyArabic>(canvas);
        var temp = Add<setTextTemp>(canvas);

        // One input field and one InputText label are shared by TextController and
        // GetValueFromInput, and the label is also FixMyArabic's source text.
        controller.InputField = copy.InputField = Field("Input", canvas);
        arabic.PlaneToHideInputText = Obj("InputPlane", canvas);
        controller.text = copy.text = arabic.textToGetData = Label("InputText", canvas);
        arabic.textTarget = Label("ArabicText", canvas);
        // Both labels start at 30, the slider's starting value within its 10 to 60 range.
        controller.text.fontSize = arabic.textTarget.fontSize = 30;
        controller.fixMyArabic = arabic;
        controller.Size_slider = Add<Slider>(Obj("SizeSlider", canvas));
        controller.Size_slider.minValue = 10;
        controller.Size_slider.maxValue = 60;
        // The value is set before the listener is added, so building the scene does not call
        // changeTextSize.
        controller.Size_slider.value = 30;
        controller.Size_slider.onValueChanged.AddListener(v => controller.changeTextSize());
        // FixMyArabic is given the slider's object as SizeChanger.
        arabic.SizeChanger = controller.Size_slider.gameObject;
        Btn("Clear", canvas, "Clear", controller.ClearText);
        Btn("Copy", canvas, "Copy", controller.CopyToClipBoard);
        temp.tarText = Label("SampleText", canvas);
        Btn("Sample", canvas, "Sample", temp.setText);
        BackToMain(canvas);
    }

    //---------------------------------------------------------------- Intro
    static void IntroScene()
    {
        var canvas = Obj("IntroCanvas");
        var intro = Add<StreamVideo>(canvas);
        intro.Video_Player = Add<VideoPlayer>(canvas);
        // The clip comes from the resource path Video/intro; if nothing loads there, the clip is
        // null.
        intro.Video_Player.clip = Resources.Load<VideoClip>("Video/intro");
        intro.Audio_Source = Add<AudioSource>(canvas);
        intro.Video_Port = Raw("Video", canvas);
        // The video image is also a button whose click calls ClickOnVideo.
        Add<Button>(intro.Video_Port.gameObject).onClick.AddListener(intro.ClickOnVideo);
    }
}
