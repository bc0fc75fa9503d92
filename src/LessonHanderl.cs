/*
 * Runs one lesson screen. It parses a lesson XDocument into per-paragraph arrays and nested lists,
 * indexed by XML paragraph position, then walks the learner through paragraphs and their numbered
 * sub-texts in a display order held in randomParagraphsIIDsList (shuffled, or sorted back when
 * CanRandom is false). Start must run first to cache components; StrartLesson then parses the XML,
 * draws the first step and wires the buttons, and UnloadLesson tears that state down. Each
 * navigation handler moves CurrentParagraphID, CurrentSubTextOfParagraphID and CurrentStep, then
 * setUpScreenForCurrentParagraph redraws the header, text, image, type widget and sounds. Update
 * rate-limits navigation and drives autoplay once sounds end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Linq;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI.Extensions;

/// <summary>
/// Start expects MainAppCanvas to carry a StartApp component and this same object to carry a
/// SoundPlayer.
/// </summary>
public class LessonHanderl : MonoBehaviour {

    /// --------------------Public variables--------------------------///
    public Canvas MainAppCanvas;
    /// <summary>
    /// Receives every Trace message on its own line, and Trace reads its text, so it has to be
    /// assigned.
    /// </summary>
    public Text TraceTXT;
    /// <summary>
    /// Start overwrites this with the SoundPlayer on this same object, so an inspector value is
    /// replaced.
    /// </summary>
    public SoundPlayer Sound_Player;
    public TraceBoardControler _TraceBoardControler;

    
    /// --------------------Private variables--------------------------///
    private StartApp ShareVarMainClass;
    /// <summary>
    /// When false, readLessonXmlFile sorts the shuffled display order back into XML order.
    /// </summary>
    public bool CanRandom;
    /// <summary>
    /// Width in canvas units above which setImage lets width drive the picture's height and clamps
    /// the width to this value.
    /// </summary>
    private int main_Refrence_width = 1440;
    private int main_Refrence_height = 900;
    /// <summary>
    /// Type codes compared exactly with each paragraph's trimmed Type element to choose the widget
    /// in setUpScreenForCurrentParagraph; only the normal code arms autoplay.
    /// </summary>
    private string Normal_ParagraphKeyWord = "NRL";
    private string TF_ParagraphKeyWord = "TF";
    private string MCQ_ParagraphKeyWord = "MCQ";
    private string COM_ParagraphKeyWord = "COM";
    private string MCH_ParagraphKeyWord = "MCH";
    private string TRC_ParagraphKeyWord = "TRC";
    private string VID_ParagraphKeyWord = "VID";
    /// <summary>
    /// Separates choices inside an Ans element, and also separates entries in the generated
    /// random-order strings.
    /// </summary>
    private string Xml_Seperator = "_SBR_";
    /// <summary>
    /// The number of pieces an answer splits into on this token becomes the count of right MCQ
    /// choices, which are taken from the front of the answer list.
    /// </summary>
    private string Xml_Seperator_Add_Write_Ans_MCQ = "_SBRR_";
    /// <summary>
    /// Joins answers that belong in separate complete fields; when it is present,
    /// GetCurrentAnswersArray sets isMoreThanOneComplteFeild.
    /// </summary>
    private string Xml_Seperator_Add_Write_Ans_COM = "_SBR2_";
    /// <summary>
    /// A first answer piece equal to this marks an image MCQ, or in a matching question an image
    /// row.
    /// </summary>
    private string Xml_is_ImageKeyword = "IS_IMAGE";
    private string Right_Xml_KeyWord = "YES";
    private string False_Xml_KeyWord = "NO";
    /// <summary>
    /// Means no text: it hides the header or sub-text. It also fills the random-order lists for
    /// sub-texts that are not MCQ or MCH, so those lists stay aligned.
    /// </summary>
    private string Null_text_Xml_KeyWord = "NULLTEXT";
    /// <summary>
    /// Folder segment that sits between the XmlFolder root and unit&lt;N&gt; in every Resources
    /// path built here.
    /// </summary>
    private string unitsFname = "units";
    /// <summary>
    /// Seconds that WaitingNextParagraph waits after all sounds end before autoplay advances.
    /// </summary>
    public int shiftInAutoPlayInSceond = 5;
    /// <summary>
    /// Frames that must pass after any navigation before another navigation is accepted; at 60
    /// frames per second, 100 frames is about 1.7 seconds.
    /// </summary>
    private int NumberofFrameWaitttingAfterNextParagraph=100;
    /// <summary>
    /// Display position captured when an autoplay wait starts. Navigation sets it to -1, which no
    /// position equals, so a wait already under way does not advance.
    /// </summary>
    private int CurrentIDBeforWating=-1;
    /// <summary>
    /// These arrays and the outer lists below are indexed by XML paragraph position, not by display
    /// position; reach them through randomParagraphsIIDsList[CurrentParagraphID].
    /// </summary>
    private string[] AllParagraphesType_Array;
    private string[] AllParagraphsHedersTXT_Array;
    private string[] AllParagraphsHedersAnimation_Array;
    private int[] NumberOfTextPartesForEachParagraph_Array;
    private string[] IsCulculateAns_Array;
    /// <summary>
    /// The inner lists are index-aligned: entry n of each belongs to sub-text n+1 of that
    /// paragraph.
    /// </summary>
    private List<List<string>> AllSubTextTXT_2D_List;
    private List<List<string>> AllSubTextAnimation_2D_List;
    private List<List<Texture>> ImageForParagraphes_2D_List;
    private List<List<string>> AnswersTextForParagraphes_2D_List;
    /// <summary>
    /// Random choice order for each MCQ sub-text, stored as a separator-joined string, or NULLTEXT
    /// for other types.
    /// </summary>
    private List<List<string>> RandomIdsForMCQChoswes_2D_List;
    /// <summary>
    /// For each matching sub-text, two row permutations joined into one separator-joined string, or
    /// NULLTEXT for other types.
    /// </summary>
    private List<List<string>> RandomIdsForConnectPartes_2D_List;
    private string Original_XML_Name;
    private string ImageFolderName;
    private string VideoFolderName;
    private string SoundFolderName;
    private XDocument LessonXml;
    private int UnitID;
    private int lessonID;
    private string LessonName;
    private int CountOfParagraphes;
    /// <summary>
    /// Display position: an index into randomParagraphsIIDsList, from 0 to CountOfParagraphes - 1.
    /// </summary>
    private int CurrentParagraphID;
    /// <summary>
    /// 0-based sub-text within the current paragraph; resource names built from it add 1.
    /// </summary>
    private int CurrentSubTextOfParagraphID;
    /// <summary>
    /// Total sub-texts across the lesson, summed while parsing. Parsing never resets it, so
    /// UnloadLesson zeroes it before the next lesson.
    /// </summary>
    private int TotalSteps;
    /// <summary>
    /// 1-based linear step shown as 'step - total'. Single steps move it by one, and paragraph
    /// skips recompute it with getGurrentStep.
    /// </summary>
    private int CurrentStep;
    ///////////////units layout
    public Text LessonNameTextObject;
    public Text HeaderTextObject;
    public Text ParegraphSubTextObject;
    public RawImage ImageContainer;
    private RawImage ImageContainerComponent;
    private AspectRatioFitter Image_ASpecRatFilterComp;
    public RawImage ImageContainer_FullScreen;
    private RawImage ImageContainerComponent_FullScreen;
    private AspectRatioFitter Image_ASpecRatFilterComp_FullScreen;
    /// <summary>
    /// Baseline sizes captured in Start; setSubText and setImage size their elements relative to
    /// these values.
    /// </summary>
    private float OrigianlSubTextHeight;
    private float OrigianlSubTextWidth;
    private float OrignalPicHight;

    ///////////////questions layout
    //True_False defenations
    private int maxButtonNumber;
    public GameObject TF_Panel;
    public Button TrueButton;
    public Button FalseButton;

    //MCQ text and image to text defenations
    public GameObject MCQ_Panel;
    public Button[] ChoosesTextBTNArray;
    private Button[] ChoosesTextBTN_CompArray;
    private Color DefColorChosesTEXT_BUTON;
    private Color RightColorChosesTEXT_BUTON;
    private Color WrongColorChosesTEXT_BUTON;

    //MCQ image to  Image defenations
    private int countOFRightAnsForMCQ = 1;
    public GameObject MCQImgePanel;
    public RawImage[] ChoosesImageComponnetArray;
    public Button[] ChoRawImageBTNsArray;
    /// <summary>
    /// Neutral colour of connect slots, restored for every slot in hideAllQestionsElelments; text
    /// slots are recoloured to TextConnectColoer.
    /// </summary>
    private Color ImageConnectColoer;
    private Color TextConnectColoer;


    //Connect defenations
    public GameObject ConnectMainPanel;
    public RawImage[] ConnectRawImageArray;
    public Text[] ConnectTextArray;
    /// <summary>
    /// Row-local answer IDs of the one or two slots picked in the current matching attempt.
    /// </summary>
    private List<int> ConnectCleckidID;
    /// <summary>
    /// 1-based slot IDs of the same picks, parallel to ConnectCleckidID.
    /// </summary>
    private List<int> ConnectCleckidIDOrigianlID;
    /// <summary>
    /// 1-based slot IDs already matched. Clicks on them are ignored, and half its length is the
    /// number of pairs made.
    /// </summary>
    private List<int> ComplteConnectCleckidIDOrigianlID;
    /// <summary>
    /// One line object per possible matched pair, used in the order the pairs are matched.
    /// </summary>
    public List<GameObject> ConnectionLineContainer;
    public GameObject AllLinesContainer;
    /// <summary>
    /// Anchors that line endpoints are reset to, so hidden lines keep no reference to slots from an
    /// earlier question.
    /// </summary>
    public GameObject DummyPoint0;
    public GameObject DummyPoint1;

    //Complete text defenations
    public InputField CompleteInputTextField;
    public InputField CompleteInputTextField2;
    public InputField CompleteInputTextField3;
    public InputField CompleteInputTextField4;
    public GameObject CompleteAnsPanel;

    //Common questions elements defenations
    public Button ShowMyAnsweButton;
    public Button CheckMyAnsweButton;
    public GameObject right_AnswersCaseImageObject;
    public GameObject wrog_AnswersCaseImageObject;
    public GameObject right_wrong_SoundEffectGameObgict;
    private AudioSource right_wrong_SoundEffectAudioSource;


    ///////////////Buttons into Unit layout
    public Text CurentStepText;
    public Button NextButton;
    public Button PrevButton;
    public Button NextParagraphButton;
    public Button PrevParagraphButton;
    /// <summary>
    /// Frames since the last navigation, counted up in Update.
    /// </summary>
    private int CurrntNumberofFrameWaitttingAfterNextParagraph;
    /// <summary>
    /// True once the frame count reaches the limit; every navigation handler returns early while it
    /// is false.
    /// </summary>
    private bool canGoNextOrPrevLesson;

    /// <summary>
    /// Read from AoutPToggleCom in Start and changed by SetAutoPlay.
    /// </summary>
    public bool AutoPlay;
    public Toggle AoutPToggleCom;

    /////////////// Trace Defenation
    public GameObject VideoContanir;
    public VideoPlayerCont VideoPlayer;
 
 




    //misscllenous
    private string Unit_name;

    /// <summary>
    /// Display order: entry k is the XML paragraph position shown at display position k.
    /// </summary>
    private List<int> randomParagraphsIIDsList;

    /// <summary>
    /// Number of complete fields for the current answer. It is 0 when the answer has no field-join
    /// token, and GetCurrentAnswersArray sets it.
    /// </summary>
    private int isMoreThanOneComplteFeild = 0;

    /// <summary>
    /// 1-based slot ID of the first second-row element, computed as total answers / 2 + 1.
    /// </summary>
    private int SecondRowFirstElementID;
    /// <summary>
    /// Slots the second row is shifted by. AddConnectText sets it, and ClickOnConnectBoutton reads
    /// it to map a clicked slot back to its answer.
    /// </summary>
    private int Shift_IfConnectLesThanMax;



    /// <summary>
    /// SendSoundsToPlay sets this for normal paragraphs only; Update starts the autoplay wait once
    /// the sound player reports that all sounds have ended.
    /// </summary>
    private bool WaiteforSoundEnd = false;

    /// --------------------Monobehavior function--------------------------///
    //Use this for initialization
    void Start() {
        // Caches components and layout sizes. StrartLesson reads ShareVarMainClass, so a lesson
        // can only start after this runs.
        ShareVarMainClass = MainAppCanvas.GetComponent<StartApp>();
        // Every resource kind (XML, images, video and sound) is rooted in the same XmlFolder.
        Original_XML_Name = ShareVarMainClass.XmlFolder;
        ImageFolderName = ShareVarMainClass.XmlFolder;
        VideoFolderName = ShareVarMainClass.XmlFolder;
        SoundFolderName = ShareVarMainClass.XmlFolder;

        AutoPlay = AoutPToggleCom.isOn;
        ConnectCleckidID = new List<int>();
        ConnectCleckidIDOrigianlID = new List<int>();
        ComplteConnectCleckidIDOrigianlID = new List<int>();
        maxButtonNumber = ChoosesImageComponnetArray.Length;
        ImageContainerComponent = ImageContainer.gameObject.GetComponent<RawImage>();
        ImageContainerComponent_FullScreen = ImageContainer_FullScreen.gameObject.GetComponent<RawImage>();
        right_wrong_SoundEffectAudioSource = right_wrong_SoundEffectGameObgict.gameObject.GetComponent<AudioSource>();
        Sound_Player = gameObject.GetComponent<SoundPlayer>();
        Image_ASpecRatFilterComp = ImageContainer.gameObject.GetComponent<AspectRatioFitter>();
        Image_ASpecRatFilterComp_FullScreen = ImageContainer_FullScreen.gameObject.GetComponent<AspectRatioFitter>();
        // These sizes are read before any step resizes the text and image elements, so they serve
        // as the baseline for all later resizing.
        OrigianlSubTextHeight = ParegraphSubTextObject.GetComponent<RectTransform>().rect.height;
        OrigianlSubTextWidth = ParegraphSubTextObject.GetComponent<RectTransform>().rect.width;
        OrignalPicHight = ImageContainer.GetComponent<RectTransform>().rect.height;

        DefColorChosesTEXT_BUTON = new Color(0.9f, 0.6f, 0.1f);
        RightColorChosesTEXT_BUTON = new Color(0f, 0.61f, 0f, 1f);
        WrongColorChosesTEXT_BUTON = new Color(0.8901961f, 0f, 0f, 1f);


        // Sized by the image-choice count, so ChoosesTextBTNArray needs at least that many
        // entries.
        ChoosesTextBTN_CompArray = new Button[maxButtonNumber];
        for (int i = 0; i < ChoosesTextBTN_CompArray.Length; i++) {
            ChoosesTextBTN_CompArray[i] = ChoosesTextBTNArray[i].gameObject.GetComponent<Button>();
        }

        ImageConnectColoer = Color.white;
        TextConnectColoer = new Color(0f, 0.57f, 0.655f);
    }
    /// <summary>
    /// Turning autoplay off also stops any wait under way, because WaitingNextParagraph checks the
    /// flag again.
    /// </summary>
    public void SetAutoPlay(bool _AutoPlay) {
        AutoPlay = _AutoPlay;
    }

    // Update is called once per frame
    void Update() {
        // Autoplay only reacts while a normal paragraph's sounds are awaited. Clearing the flag
        // first keeps a new wait from starting on every frame.
        if (AutoPlay) {
            if (WaiteforSoundEnd && Sound_Player.EndOfAllSound) {
                WaiteforSoundEnd = false;
                CurrentIDBeforWating = CurrentParagraphID;
                StartCoroutine(WaitingNextParagraph());
            }
        }

        // Navigation handlers reset this counter to 0, so a second click within the frame limit is
        // dropped.
        CurrntNumberofFrameWaitttingAfterNextParagraph++;
        if (CurrntNumberofFrameWaitttingAfterNextParagraph >= NumberofFrameWaitttingAfterNextParagraph) {
            canGoNextOrPrevLesson = true;
        }
        else {
            canGoNextOrPrevLesson = false;
        }

    }
    IEnumerator WaitingNextParagraph() {
        // Checks again after the delay: navigation in between sets CurrentIDBeforWating to -1, and
        // turning autoplay off also cancels the advance.
        yield return new WaitForSeconds(shiftInAutoPlayInSceond);
        if (CurrentIDBeforWating == CurrentParagraphID && AutoPlay) {
            WaiteforSoundEnd = false;

            NextParagraph();
        }
    }

    /// --------------------Function of calss--------------------------///
    //start lesson XML------------------------------
    public void StrartLesson(XDocument LesXml, string UnitName) {
        // Order matters: the XML must be parsed before SetUpScreen indexes the lists. Listeners
        // are added on every call, and only UnloadLesson's RemoveAllListeners takes them off
        // again.
        Unit_name = UnitName;
        LessonXml = LesXml;

        UnitID = ShareVarMainClass.CurrentSelectedUnitID;
        lessonID = ShareVarMainClass.CurrentSelectedLessonID;
        LessonName = ShareVarMainClass.CurrentSelectedLessonName;
        Trace("Lesson handelr recive UnitID " + UnitID + " LessonID " + lessonID + " Lesson name: " + LessonName);
        readLessonXmlFile();
        SetUpScreen();
        AddButtonListener();
    }
    /// <summary>
    /// NextButton and PrevButton move one sub-text step; the two paragraph buttons jump whole
    /// paragraphs.
    /// </summary>
    void AddButtonListener() {
        //buttons into unit
        NextButton.onClick.AddListener(() => { NextParagraph(); });
        PrevButton.onClick.AddListener(() => { PrevParagraph(); });
        NextParagraphButton.onClick.AddListener(() => { SkipForwardSubParagraphs(); });
        PrevParagraphButton.onClick.AddListener(() => { SkipBackSubParagraphs(); });

        //TF buttons
        TrueButton.onClick.AddListener(() => { ClickOnTrueBoutton(); });
        FalseButton.onClick.AddListener(() => { ClickOnFalseBoutton(); });

        //MCQ buttons text and image to text
        for (int i = 0; i < ChoosesTextBTN_CompArray.Length; i++) {
            // Copying i into temp gives each lambda its own value. A C# for-loop variable is
            // shared by all iterations, so capturing i directly would hand every button the final
            // value. The IDs passed are 1-based.
            int temp = i + 1;
            ChoosesTextBTN_CompArray[i].onClick.AddListener(() => { ClickOnMCQBoutton(temp); });
        }

        //MCQ buttons image to image
        for (int i = 0; i < ChoRawImageBTNsArray.Length; i++) {
            int temp = i + 1;
            // Image choices call the same handler with the same 1-based numbering, so image button
            // k and text button k stand for the same choice slot.
            ChoRawImageBTNsArray[i].onClick.AddListener(() => { ClickOnMCQBoutton(temp); });
        }

        //Complte buttons
        ShowMyAnsweButton.onClick.AddListener(() => { ClickOnShowMyAnswer(); });
        CheckMyAnsweButton.onClick.AddListener(() => { ClickOnCheckMyAnswer(); });

        //Connect BTNs
        for (int i = 0; i < ConnectRawImageArray.Length; i++) {
            int temp = i + 1;
            // Each connect RawImage object needs a Button component; its 1-based slot number is
            // what ClickOnConnectBoutton receives.
            ConnectRawImageArray[i].gameObject.GetComponent<Button>().onClick.AddListener(() => { ClickOnConnectBoutton(temp); });
        }
    }
    /// <summary>
    /// RemoveAllListeners clears the handlers added at run time; listeners set in the inspector
    /// stay in place.
    /// </summary>
    void RemoveBouttonListener() {
        PrevButton.onClick.RemoveListener(() => { PrevParagraph(); });
        PrevButton.onClick.RemoveAllListeners();

        NextButton.onClick.RemoveListener(() => { NextParagraph(); });
        NextButton.onClick.RemoveAllListeners();

        NextParagraphButton.onClick.RemoveListener(() => { SkipForwardSubParagraphs(); });
        NextParagraphButton.onClick.RemoveAllListeners();

        PrevParagraphButton.onClick.RemoveListener(() => {SkipBackSubParagraphs(); });
        PrevParagraphButton.onClick.RemoveAllListeners();

        TrueButton.onClick.RemoveListener(() => { ClickOnTrueBoutton(); });
        TrueButton.onClick.RemoveAllListeners();
        FalseButton.onClick.RemoveListener(() => { ClickOnFalseBoutton(); });
        FalseButton.onClick.RemoveAllListeners();

        for (int i = 0; i < ChoosesTextBTN_CompArray.Length; i++) {
            int temp = i + 1;
            ChoosesTextBTN_CompArray[i].onClick.RemoveListener(() => { ClickOnMCQBoutton(temp); });
            ChoosesTextBTN_CompArray[i].onClick.RemoveAllListeners();
        }

        ShowMyAnsweButton.onClick.RemoveListener(() => { ClickOnShowMyAnswer(); });
        ShowMyAnsweButton.onClick.RemoveAllListeners();

        CheckMyAnsweButton.onClick.RemoveListener(() => { ClickOnCheckMyAnswer(); });
        CheckMyAnsweButton.onClick.RemoveAllListeners();

        for (int i = 0; i < ChoosesTextBTN_CompArray.Length; i++) {
            int temp = i + 1;
            ChoRawImageBTNsArray[i].onClick.RemoveListener(() => { ClickOnMCQBoutton(temp); });
            ChoRawImageBTNsArray[i].onClick.RemoveAllListeners();
        }

        for (int i = 0; i < ConnectRawImageArray.Length; i++) {
            int temp = i + 1;
            ConnectRawImageArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(() => { ClickOnConnectBoutton(temp); });
            ConnectRawImageArray[i].gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        }

    }
    void readLessonXmlFile() {
        // Each Paragraph element needs Type, Header, HeaderAnimation and CulculateAns children.
        // These are read outside the try below, so a missing one throws out of this method.
        Trace("Number of Units: " + LessonXml.Root.Elements("Paragraph").Count());
        Trace("Total Paragraph Count: " + LessonXml.Root.Elements("Paragraph").Count());

        // Arrays are sized by paragraph count, and the outer lists receive one inner list per
        // paragraph in XML order.
        CountOfParagraphes = LessonXml.Root.Elements("Paragraph").Count();
        

        AllParagraphesType_Array = new string[CountOfParagraphes];
        AllParagraphsHedersTXT_Array = new string[CountOfParagraphes];
        AllParagraphsHedersAnimation_Array = new string[CountOfParagraphes];
        NumberOfTextPartesForEachParagraph_Array = new int[CountOfParagraphes];
        IsCulculateAns_Array = new string[CountOfParagraphes];

        AllSubTextTXT_2D_List = new List<List<string>>();
        AllSubTextAnimation_2D_List = new List<List<string>>();
        ImageForParagraphes_2D_List = new List<List<Texture>>();
        AnswersTextForParagraphes_2D_List = new List<List<string>>();
        RandomIdsForMCQChoswes_2D_List = new List<List<string>>();
        RandomIdsForConnectPartes_2D_List = new List<List<string>>();




        int NumberOfParagparagraph = 0;
        foreach (XElement Parag in LessonXml.Root.Elements("Paragraph")) {
            

            Trace("----------------NEW Paragraph--------------");
            Trace("Type: " + Parag.Element("Type").Value);
            Trace("Header: " + Parag.Element("Header").Value);
            Trace("HeaderAnimation: " + Parag.Element("HeaderAnimation").Value);

            AllParagraphesType_Array[NumberOfParagparagraph] = removeExtraSpaces(Parag.Element("Type").Value);
            AllParagraphsHedersTXT_Array[NumberOfParagparagraph] = removeExtraSpaces(Parag.Element("Header").Value);
            AllParagraphsHedersAnimation_Array[NumberOfParagparagraph] = removeExtraSpaces(Parag.Element("HeaderAnimation").Value);
            IsCulculateAns_Array[NumberOfParagparagraph] = removeExtraSpaces(Parag.Element("CulculateAns").Value);

            AllSubTextTXT_2D_List.Add(new List<string>());
            AllSubTextAnimation_2D_List.Add(new List<string>());
            ImageForParagraphes_2D_List.Add(new List<Texture>());
            AnswersTextForParagraphes_2D_List.Add(new List<string>());
            RandomIdsForMCQChoswes_2D_List.Add(new List<string>());
            RandomIdsForConnectPartes_2D_List.Add(new List<string>());

            bool IsParagraphCounting = true;
            int NumerOfPragraphpart = 0;

            // Reads Text1, TextAnimation1 and Ans1, then Text2 and so on. It stops at the first
            // empty text (break) or the first missing element, whose null Element makes .Value
            // throw into the catch. Every paragraph needs a non-empty Text1, because screen setup
            // reads sub-text 0.
            while (IsParagraphCounting) {
                try {
                    // All three elements are read here before anything is added, so a missing one
                    // ends the loop without leaving the inner lists at different lengths.
                    Trace(Parag.Element("Text" + (NumerOfPragraphpart + 1)).Value);
                    Trace(Parag.Element("TextAnimation" + (NumerOfPragraphpart + 1)).Value);
                    Trace(Parag.Element("Ans" + (NumerOfPragraphpart + 1)).Value);

                    string tempTexr = removeExtraSpaces(Parag.Element("Text" + (NumerOfPragraphpart + 1)).Value);
                    if (string.IsNullOrEmpty(tempTexr)) {
                        NumberOfTextPartesForEachParagraph_Array[NumberOfParagparagraph] = NumerOfPragraphpart;
                        Trace("Number Of Text Partes for current paragraph: " + NumberOfTextPartesForEachParagraph_Array[NumberOfParagparagraph]);
                        break;
                    }
                    // Counted for every sub-text of every paragraph, giving the step total.
                    TotalSteps++;

                    AllSubTextTXT_2D_List[NumberOfParagparagraph].Add(tempTexr);

                    string tempTexrAnimation = removeExtraSpaces(Parag.Element("TextAnimation" + (NumerOfPragraphpart + 1)).Value);
                    AllSubTextAnimation_2D_List[NumberOfParagparagraph].Add(tempTexrAnimation);

                    string tempTextAns = removeExtraSpaces(Parag.Element("Ans" + (NumerOfPragraphpart + 1)).Value);
                    AnswersTextForParagraphes_2D_List[NumberOfParagparagraph].Add(tempTextAns);

                    // Choice count is the number of pieces from the plain split, plus one extra
                    // piece for each right-answer marker. Example: 'a_SBRR_b_SBR_c_SBR_d' gives 3
                    // + 2 - 1 = 4 choices.
                    int NumberOFChosses = tempTextAns.Split(new[] { Xml_Seperator }, StringSplitOptions.None).Length;
                    if (tempTextAns.Contains(Xml_Seperator_Add_Write_Ans_MCQ)) {
                        NumberOFChosses += tempTextAns.Split(new[] { Xml_Seperator_Add_Write_Ans_MCQ }, StringSplitOptions.None).Length;
                        NumberOFChosses--;
                    }

                    //Generate random numberensfor MCQ
                    string tempChossesSttring;
                    // MCQ sub-texts get a random permutation of 0..count-1, stored as text; button
                    // i will show the answer whose index is entry i.
                    if (AllParagraphesType_Array[NumberOfParagparagraph] == MCQ_ParagraphKeyWord) {
                        tempChossesSttring = convertIntArrayToStringWithSeperator(GenerateRandomIntArray(NumberOFChosses));
                        RandomIdsForMCQChoswes_2D_List[NumberOfParagparagraph].Add(tempChossesSttring);
                    }
                    else {
                        // The placeholder keeps this list aligned with the sub-texts of every
                        // paragraph type.
                        RandomIdsForMCQChoswes_2D_List[NumberOfParagparagraph].Add(Null_text_Xml_KeyWord);
                    }

                    //Generate random numberens For Connect
                    if (AllParagraphesType_Array[NumberOfParagparagraph] == MCH_ParagraphKeyWord) {
                        // Matching sub-texts get two independent permutations of 0..count/2-1, one
                        // per row, joined into one string. Example: 6 pieces could give
                        // '2_SBR_0_SBR_1_SBR_1_SBR_2_SBR_0', where the first three entries belong
                        // to the first row and the last three to the second.
                        tempChossesSttring = convertIntArrayToStringWithSeperator(GenerateRandomIntArray(NumberOFChosses / 2)) +
                            Xml_Seperator + convertIntArrayToStringWithSeperator(GenerateRandomIntArray(NumberOFChosses / 2));
                        RandomIdsForConnectPartes_2D_List[NumberOfParagparagraph].Add(tempChossesSttring);
                    }
                    else {
                        RandomIdsForConnectPartes_2D_List[NumberOfParagparagraph].Add(Null_text_Xml_KeyWord);
                    }

                    //load image
                    Texture Tempimage = Resources.Load(ImageFolderName + "/" + unitsFname+"/unit" + UnitID + "/lesson" + lessonID + "/P_" + (NumberOfParagparagraph + 1) + "_" + (NumerOfPragraphpart + 1)) as Texture;
                    ImageForParagraphes_2D_List[NumberOfParagparagraph].Add(Tempimage);

                    NumerOfPragraphpart++;
                }
                catch (Exception) {
                    IsParagraphCounting = false;
                    NumberOfTextPartesForEachParagraph_Array[NumberOfParagparagraph] = NumerOfPragraphpart;
                    Trace("CurrentNumberOfParag: " + NumberOfTextPartesForEachParagraph_Array[NumberOfParagparagraph]);
                }
            }

            NumberOfParagparagraph++;
        }

        randomParagraphsIIDsList = new List<int>();
        // Builds the display order as a shuffle of 0..count-1. When CanRandom is off, sorting
        // restores XML order, so both cases read through the same list.
        GenerateRandumUniqeIntArray(ref randomParagraphsIIDsList, 0, NumberOfParagparagraph, NumberOfParagparagraph);
        if (!CanRandom) {
            randomParagraphsIIDsList.Sort();
        }


    }
    /// <summary>
    /// With the arguments used here (mini 0, length equal to max), this yields a permutation of
    /// 0..max-1: it draws a random remaining value, appends it and removes it from the pool.
    /// Example for max 3: pool [0,1,2], draw 1, pool [0,2], draw 2, pool [0], draw 0, result
    /// [1,2,0]. The ref parameter lets the new list replace the caller's.
    /// </summary>
    void GenerateRandumUniqeIntArray(ref List<int> randomList, int mini, int max, int length) {
        if (length > (max - mini) || max < mini) {
            Debug.Log("Can't Generate random array");
            return;
        }
        try {
            randomList.Clear();
        }
        catch (Exception) {
            Debug.Log("List not intailzed....");
        }

        randomList = new List<int>();
        List<int> TempList = new List<int>();
        for (int i = 0; i < max; i++) {
            TempList.Add(i);
        }

        for (int i = 0; i < max; i++) {
            // The integer overload of Random.Range excludes its upper bound, so every draw is a
            // valid index into the shrinking pool.
            int tempID = TempList[UnityEngine.Random.Range(0, TempList.Count)];
            randomList.Add(tempID);
            TempList.Remove(tempID);
        }

       
    }
    //SetUpScreen--------------------------------------
    void SetUpScreen() {
        // Shows only the unit name when the lesson name repeats it or is null, empty, or one of
        // the listed all-space strings; otherwise shows both names separated by two spaces.
        if (Unit_name == LessonName || LessonName == "" || LessonName == null || LessonName == " " || LessonName =="  " || LessonName=="    ") {
            LessonNameTextObject.text = Unit_name;
        }
        else {
            LessonNameTextObject.text = Unit_name + "  " + LessonName;
        }
        
        // Starts at the first display position and its first sub-text. Step 1 also makes
        // SendSoundsToPlay queue the lesson title sound.
        CurrentParagraphID = 0;
        CurrentSubTextOfParagraphID = 0;
        CurrentStep = 1;

        setUpScreenForCurrentParagraph();
    }
    /// <summary>
    /// Redraws and replays the current sub-text without moving. The -1 cancels any autoplay wait
    /// under way, and a normal paragraph arms autoplay again when its sounds end.
    /// </summary>
    public void RepeateParagraph()
    {
        setUpScreenForCurrentParagraph();
        CurrentIDBeforWating = -1;
    }
    /// <summary>
    /// Moves one sub-text forward, crossing into the first sub-text of the next display paragraph
    /// when the current one is used up. CurrentStep rises by one in both cases, matching the linear
    /// count. At the last sub-text of the last paragraph nothing changes. Autoplay calls this as
    /// well.
    /// </summary>
    void NextParagraph() {

        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        Trace("You Click Next");
        Trace("AllSubTextTXT_2D_List in the current paragraph: " + AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count.ToString());

        // Clears any pending sound wait before redrawing; setUpScreenForCurrentParagraph sets it
        // again for normal paragraphs.
        WaiteforSoundEnd = false;
        //Is here more sub pargraphes in te current parageaphes 
        if (IsThereMore_SubPragraphs()) {
            CurrentSubTextOfParagraphID++;
            CurrentStep++;
            setUpScreenForCurrentParagraph();
            CurrentIDBeforWating = -1;

        }
        else { //if not in case not concat here is another paragraphes
            if (IsThereMore_Pragraphs()) {
                CurrentParagraphID++;
                CurrentStep++;
                CurrentSubTextOfParagraphID = 0;

                setUpScreenForCurrentParagraph();
                CurrentIDBeforWating = -1;

            }
            else {
                Trace("No More Paragraphes or sub pragraphes");
            }
        }
        
    }
    /// <summary>
    /// Jumps to the first sub-text of the next paragraph. The skipped sub-texts make a plain
    /// increment wrong, so the step is recomputed from the sub-text counts.
    /// </summary>
    void SkipForwardSubParagraphs() {
        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;

        if (IsThereMore_Pragraphs()) {
            CurrentParagraphID++;
            CurrentStep = getGurrentStep();
            CurrentSubTextOfParagraphID = 0;
            setUpScreenForCurrentParagraph();
            CurrentIDBeforWating = -1;

            
        }
        else {
            Trace("No More Paragraphes");
        }
    }
    /// <summary>
    /// True while a later display paragraph exists. With zero paragraphs, CountOfParagraphes - 1 is
    /// -1 and the result is false.
    /// </summary>
    bool IsThereMore_Pragraphs() {
        if (CurrentParagraphID >= CountOfParagraphes - 1) {
            return false;
        }
        else {
            return true;
        }
    }
    /// <summary>
    /// True while the current paragraph has a later sub-text.
    /// </summary>
    bool IsThereMore_SubPragraphs() {

        if (CurrentSubTextOfParagraphID >= (AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count - 1)) {
            return false;
        }
        else {
            return true;
        }
    }
    /// <summary>
    /// Despite its name, this returns true when an earlier paragraph exists (position above 0) and
    /// false at the first one; its callers use it in that sense.
    /// </summary>
    bool IsAtBegainOf_Paragraphs() {
        if (CurrentParagraphID <= 0) {
            return false;
        }
        else {
            return true;
        }
    }
    /// <summary>
    /// Same sense as the paragraph check: true when an earlier sub-text exists in this paragraph.
    /// </summary>
    bool IsAtBegainOf_SubParagraphs() {

        if (CurrentSubTextOfParagraphID <= 0) {
            return false;
        }
        else {
            return true;
        }
    }
    /// <summary>
    /// Step number of the current paragraph's first sub-text: 1 plus the sub-text counts of every
    /// earlier paragraph in display order. Example: counts 3, 2 and 4 with current position 2 give
    /// 1 + 3 + 2 = 6.
    /// </summary>
    int getGurrentStep() {
        Debug.Log("++++--------> 1 " );
        int s = 1;
        for (int i = 0; i < CurrentParagraphID; i++) {
            int temp = AllSubTextTXT_2D_List[randomParagraphsIIDsList[i]].Count;
            Debug.Log("++++--------> Add " + temp);
            s += temp;
        }
        Debug.Log("++++--------> return " + s);
        return s;
    }
    /// <summary>
    /// Goes to the first sub-text of the previous paragraph, not to the start of the current one,
    /// and recomputes the step.
    /// </summary>
    void SkipBackSubParagraphs() {

        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;

        if (CurrentParagraphID > 0) {
            CurrentParagraphID--;
            CurrentStep = getGurrentStep();
            CurrentSubTextOfParagraphID = 0;
            setUpScreenForCurrentParagraph();
            CurrentIDBeforWating = -1;
        }
        else {
            Trace("You are in the start");
        }
    }
    /// <summary>
    /// Moves one sub-text back. From a first sub-text it lands on the last sub-text of the previous
    /// paragraph, which is exactly one step earlier, so CurrentStep drops by one either way.
    /// </summary>
    void PrevParagraph() {

        if (!canGoNextOrPrevLesson)
            return;

        CurrntNumberofFrameWaitttingAfterNextParagraph = 0;

        WaiteforSoundEnd = false;

        //is current sub text is nat the start of the prasgraphes
        if (IsAtBegainOf_SubParagraphs()) {
            CurrentSubTextOfParagraphID--;
            CurrentStep--;
            setUpScreenForCurrentParagraph();
            CurrentIDBeforWating = -1;
        }
        else { //if false the the sub text is the closst subtext of the paragraphes so we need to go to the last subtext of the pervouse paragraphes
            if (IsAtBegainOf_Paragraphs()) {
                CurrentParagraphID--;
                CurrentStep--;
                CurrentSubTextOfParagraphID = AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]].Count - 1; // go to the last elemetn of the array
                setUpScreenForCurrentParagraph();
                CurrentIDBeforWating = -1;
            }
            else {  //if both is false that the screen are the closets paragraph and closets soundtext to star so there is no where to go!
                Trace("You are in the start");
            }
        }
    }
    /// <summary>
    /// Shows or hides both feedback images together; setup calls it with false to clear the last
    /// answer's result.
    /// </summary>
    void show_hide_anserCaseObject(bool show) {
        right_AnswersCaseImageObject.gameObject.SetActive(show);
        wrog_AnswersCaseImageObject.gameObject.SetActive(show);
    }

    //Setings Methodes-----------------------------
    void setUpScreenForCurrentParagraph() {
        // Redraws the current position in a fixed order: first reset every question widget, the
        // feedback and the video, then draw header, sub-text and image, then the widget for the
        // paragraph type, then sounds, then button states. The reset must come first, because each
        // type turns on only its own elements.
        Trace("Current paragraph ID: " + randomParagraphsIIDsList[CurrentParagraphID]);
        Trace("Current sub text ID: " + CurrentSubTextOfParagraphID);

        Trace("Curretn Paragraph Type is: " + AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]]);

        CurentStepText.text = CurrentStep + " - " + TotalSteps;
        hideAllQestionsElelments();
        show_hide_anserCaseObject(false);
        HideAndEmptyVideoPlayer();


        setHeaderTex();
        string CurrntSub = AllSubTextTXT_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];
        // setSubText runs before setImage because it resets the text size, which setImage may then
        // enlarge when there is no picture.
        setSubText(CurrntSub);
        setImage(CurrntSub);

        //do the current Paragraph is normal subpargraph 
        if (!(AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == Normal_ParagraphKeyWord)) {

            //do the current Paragraph is True and false paragraph
            if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == TF_ParagraphKeyWord) {
                Show_Tf_Icon();
                Trace("Seted to true------------------");
            }
            //do the current sentecne is mutch choose
            else if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == MCQ_ParagraphKeyWord) {
                Show_MCQ_Icon();
                SetMCQText();
            }
            else if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == COM_ParagraphKeyWord) {
                Show_COM_Icon();
                EmptyCompleteText();
            }
            else if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == MCH_ParagraphKeyWord) {
                ShowConnectQuestion();
            }
            else if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == TRC_ParagraphKeyWord) {
                // Trace paragraphs use the first answer piece as an integer letter ID; a
                // non-numeric piece makes int.Parse throw.
                _TraceBoardControler.CurrentLetterID = int.Parse(GetCurrentAnswersArray()[0]);
                _TraceBoardControler.ChangeCurrentLetter();
               
            }
            else if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == VID_ParagraphKeyWord) {
                
                ShowVideoPlayer();
                List<string> TempVideoList = new List<string>();
                // The video resource is named V_<paragraph>_<sub-text>, both 1-based, with the
                // paragraph given as its XML position.
                string VideoPath = VideoFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/V_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) + "_" + (CurrentSubTextOfParagraphID + 1);
                Debug.Log("8888888888888888888888888888888 " + VideoPath);
                TempVideoList.Add(VideoPath);
                VideoPlayer.FillPlayList(TempVideoList);
            }
        }
        // Stopping before queuing keeps the previous step's sounds from playing over the new ones.
        StopingSoundPlayer();
        SendSoundsToPlay();

        if (IsThereMore_Pragraphs()) {
            NextParagraphButton.interactable = true;
        }
        else {
            NextParagraphButton.interactable = false;
        }

        // NextButton is enabled only while this paragraph has more sub-texts, so at its last
        // sub-text the learner moves on with NextParagraphButton. Autoplay calls NextParagraph
        // directly and can still cross paragraphs.
        if (IsThereMore_SubPragraphs()) {
            NextButton.interactable = true;
        }
        else {
            NextButton.interactable = false;
        }

        // The inverted helpers mean each previous button is enabled only when there is somewhere
        // to go back to.
        if (IsAtBegainOf_Paragraphs()) {
            PrevParagraphButton.interactable = true;
        }
        else {
            PrevParagraphButton.interactable = false;
        }

        if (IsAtBegainOf_SubParagraphs()) {
            PrevButton.interactable = true;
        }
        else {
            PrevButton.interactable = false;
        }
    }


    //// Answers split
    string[] GetCurrentAnswersArray() {
        // Splits the current sub-text's answer into pieces. As side effects it resets and then
        // sets countOFRightAnsForMCQ and isMoreThanOneComplteFeild, which the MCQ and complete
        // handlers read later. Both marker tokens become the plain separator before the final
        // split, so callers see one flat list.
        countOFRightAnsForMCQ = 1;
        isMoreThanOneComplteFeild = 0;
        string temptxt = AnswersTextForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];
        // Example: 'a_SBRR_b_SBR_c_SBR_d' splits into 2 pieces on the marker, so the first 2
        // answers are right, and the result is [a, b, c, d].
        if (temptxt.Contains(Xml_Seperator_Add_Write_Ans_MCQ)) {
            countOFRightAnsForMCQ = temptxt.Split(new[] { Xml_Seperator_Add_Write_Ans_MCQ }, StringSplitOptions.None).Length;
            temptxt = temptxt.Replace(Xml_Seperator_Add_Write_Ans_MCQ, Xml_Seperator);
        }

        // Complete case: the right count comes from plain separators before the marker is
        // replaced, and the field count from all pieces afterwards. Example: 'x_SBR2_y_SBR2_z'
        // gives 1, then 3 fields [x, y, z].
        if (temptxt.Contains(Xml_Seperator_Add_Write_Ans_COM)) {
            countOFRightAnsForMCQ = temptxt.Split(new[] { Xml_Seperator }, StringSplitOptions.None).Length;
            temptxt = temptxt.Replace(Xml_Seperator_Add_Write_Ans_COM, Xml_Seperator);
            isMoreThanOneComplteFeild= temptxt.Split(new[] { Xml_Seperator }, StringSplitOptions.None).Length;
        }
        string[] AllAnswers = temptxt.Split(new[] { Xml_Seperator }, StringSplitOptions.None);
        for (int i = 0; i < AllAnswers.Length; i++) {
            Trace("----->The " + i + " Answer is: " + AllAnswers[i]);
        }
        Debug.Log("countOFRightAnsForMCQ: " + countOFRightAnsForMCQ);
        return AllAnswers;
    }
    /// <summary>
    /// The answer pieces form two rows, first half and second half. Example with 6 pieces:
    /// SecondRowFirstElementID is 4, the first row uses pieces 0 to 2 and the second uses pieces 3
    /// to 5. A row is drawn as images when its first piece is IS_IMAGE, and as text otherwise.
    /// </summary>
    void ShowConnectQuestion()
    {
        ConnectMainPanel.gameObject.SetActive(true);
        AllLinesContainer.gameObject.SetActive(true);
     
        string[] tempAnswers = GetCurrentAnswersArray();
        int TotalLength = tempAnswers.Length;
        SecondRowFirstElementID = (TotalLength / 2) + 1;
		bool IsFirstRowImage = (removeExtraSpaces(tempAnswers [0]) == Xml_is_ImageKeyword);
		bool IsSecondRowImage = (removeExtraSpaces(tempAnswers [SecondRowFirstElementID - 1]) == Xml_is_ImageKeyword);

		Trace ("This is: " + RandomIdsForConnectPartes_2D_List [randomParagraphsIIDsList [CurrentParagraphID]] [CurrentSubTextOfParagraphID]);
		Trace ("Number of parts: " + TotalLength + " ,FirstRawIsImage: " + IsFirstRowImage + " ,SecondRowFirstElementID: " +
			SecondRowFirstElementID + " ,SecondRawIsImage: " + IsSecondRowImage );

		string[] RnadomizArray = RandomIdsForConnectPartes_2D_List [randomParagraphsIIDsList [CurrentParagraphID]] [CurrentSubTextOfParagraphID].Split (new[] { Xml_Seperator }, StringSplitOptions.None);
        
        // The image pass and the text pass receive opposite flags, so each row is filled by
        // exactly one of them.
        GenerateConnectTexter(IsFirstRowImage, IsSecondRowImage, SecondRowFirstElementID, tempAnswers, RnadomizArray);
        AddConnectText(!IsFirstRowImage, !IsSecondRowImage, SecondRowFirstElementID , tempAnswers, RnadomizArray);

    }
    /// <summary>
    /// Half the unused slot count. With even counts it puts the second row's first item at slot
    /// maxLe / 2: 8 slots and 6 answers give a shift of 1, so second-row pieces 3 to 5 go to slots
    /// 4 to 6.
    /// </summary>
    int ShiftIfConnectLesThanMax(int maxLe, int CurrentLe) {
        return (maxLe - CurrentLe) / 2;
    }
    /// <summary>
    /// Fills rows flagged as images. Slot i gets the image of the row-local answer at position i of
    /// the random order, named _U&lt;k&gt; in the first row and _D&lt;k&gt; in the second, where k
    /// is 1-based.
    /// </summary>
    void GenerateConnectTexter(bool AddToFirstRaw, bool AddToSecondRaw,int SecondRowFirstElementID ,string[] TempAnswerArray, string[] RnadomizArray) {
        Trace("IMAGE: RAW 1: " + AddToFirstRaw + " RAW 3: " + AddToSecondRaw);
        if (AddToFirstRaw)
        {
            for (int i = 0; i < SecondRowFirstElementID - 1; i++)
            {
                int tempId = int.Parse(RnadomizArray[i]);
                Trace("Raw 1 Image Elemet: " + i + " is:" + tempId + " Answer is: " + TempAnswerArray[tempId]);

                ConnectRawImageArray[i].gameObject.SetActive(true);
                ConnectTextArray[i].gameObject.SetActive(false);
                string tempImagePath = ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1) 
                    + "_" + (CurrentSubTextOfParagraphID + 1)
                    + "_U" + (int.Parse(RnadomizArray[i]) + 1);
                Trace(tempImagePath);
                Texture Tempimage = Resources.Load(tempImagePath) as Texture;
                ConnectRawImageArray[i].texture = Tempimage;
            }
        }

		// Local value for this pass only; AddConnectText sets the field of the same name, which
		// click handling reads.
		int Shift_IfConnectLesThanMax=ShiftIfConnectLesThanMax (ConnectTextArray.Length, TempAnswerArray.Length);

        if (AddToSecondRaw)
        {
            for (int i = SecondRowFirstElementID-1; i < TempAnswerArray.Length; i++)
            {
                // Second-row entries of the random order are row-local, so the row offset is added
                // to reach the answer piece.
                int tempId = int.Parse(RnadomizArray[i]) + (SecondRowFirstElementID - 1);
				int Shift_elem = i+Shift_IfConnectLesThanMax;
				Trace("Raw 2 Image Elemet: " + i + " is:" + tempId + " Answer is: " + TempAnswerArray[tempId]);
				ConnectRawImageArray[Shift_elem].gameObject.SetActive(true);
                string tempImagePath = ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1)
                    + "_" + (CurrentSubTextOfParagraphID + 1)
                    + "_D" + (int.Parse(RnadomizArray[i]) + 1);
                Trace(tempImagePath);
                Texture Tempimage = Resources.Load(tempImagePath) as Texture;
				ConnectRawImageArray[Shift_elem].texture = Tempimage;
            }
        }

    }
	/// <summary>
	/// Fills rows flagged as text: each slot is coloured as a text slot, and its label shows the
	/// answer piece chosen by the random order.
	/// </summary>
	void AddConnectText(bool AddToFirstRaw, bool AddToSecondRaw,int SecondRowFirstElementID , string[] TempAnswerArray, string[] RnadomizArray) {
        Trace("TEXT: RAW 1: " + AddToFirstRaw + " RAW 3: " + AddToSecondRaw);
        if (AddToFirstRaw)
        {
            for (int i = 0; i < SecondRowFirstElementID - 1; i++)
            {
                int tempId = int.Parse(RnadomizArray[i]);
                Trace("Raw 1 Text Elemet: " + i + " is:" + tempId + " Answer is: " + TempAnswerArray[tempId]);
                ConnectRawImageArray[i].gameObject.SetActive(true);
                ChangeBouttonColor(ConnectRawImageArray[i].GetComponent<Button>(), TextConnectColoer);
                ConnectTextArray[i].gameObject.SetActive(true);
                ConnectTextArray[i].text = TempAnswerArray[tempId];
            }
        }
		// Stores the shift in the field so ClickOnConnectBoutton can undo it.
		Shift_IfConnectLesThanMax = ShiftIfConnectLesThanMax (ConnectTextArray.Length, TempAnswerArray.Length);
		if (AddToSecondRaw)
        {
			for (int i = SecondRowFirstElementID-1; i < TempAnswerArray.Length; i++)
            {
                int tempId = int.Parse(RnadomizArray[i]) + (SecondRowFirstElementID - 1);
				int Shift_elem = (i+Shift_IfConnectLesThanMax);
				Trace("Raw 2 Text Elemet: " + i + " is:" + tempId + " Answer is: " + TempAnswerArray[tempId]);
				ConnectRawImageArray[Shift_elem].gameObject.SetActive(true);
				ChangeBouttonColor(ConnectRawImageArray[Shift_elem].GetComponent<Button>(), TextConnectColoer);
                ConnectTextArray[Shift_elem].gameObject.SetActive(true);
                ConnectTextArray[Shift_elem].text = TempAnswerArray[tempId];
            }
        }
    }
    /// <summary>
    /// Matching works in pairs of clicks. The 1-based slot is mapped back to its random-order
    /// entry, which is a row-local ID from 0 to Middle - 1. The first click is stored and outlined;
    /// the second is compared with it, and then both picks and outlines are cleared.
    /// </summary>
    void ClickOnConnectBoutton(int OrginalClickID)
    {

        if (ComplteConnectCleckidIDOrigianlID.Contains(OrginalClickID))
        {
            Trace("You Answred it before:");
            return;
        }

        Trace("You Clicked Connect Button With ID: " + OrginalClickID);
        string[] RnadomizArray = RandomIdsForConnectPartes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, StringSplitOptions.None);
        int Middle = RnadomizArray.Length / 2;
        int ID;

        for (int i = 0; i < ConnectCleckidIDOrigianlID.Count; i++)
        {
            Trace("ConnectCleckidIDOrigianlID "+ i + " IS: " + ConnectCleckidIDOrigianlID[i]);
        }
        Trace(OrginalClickID + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
        ID = 0;
        // Second-row slots sit Shift_IfConnectLesThanMax places after their answer position, so
        // the shift is removed before indexing the random order; first-row slots map straight
        // through.
        if (Shift_IfConnectLesThanMax > 0 && OrginalClickID >= SecondRowFirstElementID)
        {
            int shiftTEMP = OrginalClickID - Shift_IfConnectLesThanMax; //get the current id if need to bre shift
            ID = int.Parse(RnadomizArray[shiftTEMP-1]); // get original id from xml (becuase is ths click is occured in second raw)
        }
        else {
            ID = int.Parse(RnadomizArray[OrginalClickID - 1]);
        }
        if (ConnectCleckidID.Count == 0)
        {
            Trace("First elemnt Clikd " + ID);
            ConnectCleckidID.Add(ID);
            ConnectCleckidIDOrigianlID.Add(OrginalClickID);
            HideOrShowOutLine(ConnectRawImageArray[OrginalClickID - 1].gameObject, false);
        }
        else
        {
            Trace("Second elemnt Clikd " + ID);
            ConnectCleckidID.Add(ID);
            ConnectCleckidIDOrigianlID.Add(OrginalClickID);
            // Clicking the same slot twice cancels the pick without any feedback.
            if (ConnectCleckidIDOrigianlID[0] == ConnectCleckidIDOrigianlID[1])
            {
                Trace("YOU CLICKD ON THE SAME BTN: " + ConnectCleckidIDOrigianlID[0] + " _ " + ConnectCleckidIDOrigianlID[1]);
                ConnectCleckidID.Clear();
                ConnectCleckidIDOrigianlID.Clear();
				HideAllConnectOutLine ();
                return;
            }

            Trace("YOU *NOT* CLICKD ON THE SAME BTN: " + ConnectCleckidIDOrigianlID[0] + " _ " + ConnectCleckidIDOrigianlID[1]);

            // Both IDs are below Middle, so the modulo leaves the larger one unchanged and the
            // test is plain equality: row-local item k in the first row matches item k in the
            // second. Example with rows '2,0,1' and '1,2,0' and 8 slots: slot 1 holds ID 2, and
            // slot 6 maps to entry 4, also ID 2, so the two match. Two slots in the same row never
            // match, because a row's IDs form a permutation.
            ConnectCleckidID.Sort();
            if (ConnectCleckidID[0] == (ConnectCleckidID[1] % Middle))
            {
                Trace("Right Answer");
                AnswersEffect(true);
                // Recording both slots blocks further clicks on them and fixes the line index used
                // by Connect2ObjectWithLine.
                ComplteConnectCleckidIDOrigianlID.Add(ConnectCleckidIDOrigianlID[0]);
                ComplteConnectCleckidIDOrigianlID.Add(ConnectCleckidIDOrigianlID[1]);
                Connect2ObjectWithLine(ConnectCleckidIDOrigianlID[0], ConnectCleckidIDOrigianlID[1]);
            }
            else
            {
                Trace("Wrong Answer");
                AnswersEffect(false);
            }
            HideAllConnectOutLine();
            ConnectCleckidID.Clear();
            ConnectCleckidIDOrigianlID.Clear();
        }
    }
    void Connect2ObjectWithLine(int Object1_ID, int Object2_ID)
    {
        Object1_ID = Object1_ID - 1;
        Object2_ID = Object2_ID - 1;
        Trace("Try to connect: " + Object1_ID + " with " + Object2_ID);
        int LID = (ComplteConnectCleckidIDOrigianlID.Count / 2) - 1;
        ConnectionLineContainer[LID].gameObject.SetActive(true);
        UILineConnector connection = ConnectionLineContainer[LID].gameObject.GetComponent<UILineConnector>();
        connection.transforms[0] = ConnectRawImageArray[Object1_ID].GetComponent<RectTransform>();
        connection.transforms[1] = ConnectRawImageArray[Object2_ID].GetComponent<RectTransform>();
    }
    /// <summary>
    /// Removes the selection outline from every connect slot.
    /// </summary>
    void HideAllConnectOutLine()
    {
        for (int i = 0; i < ConnectRawImageArray.Length; i++)
        {
            HideOrShowOutLine(ConnectRawImageArray[i].gameObject, true);
        }
    }

    void Show_Tf_Icon() {
        Trace("We show ....TF ICON");
        TF_Panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Right when the first answer piece is exactly YES. The comparison is case-sensitive, and only
    /// the whole Ans text was trimmed when it was read.
    /// </summary>
    void ClickOnTrueBoutton() {
        Trace("You click on true button");
        if (GetCurrentAnswersArray()[0] == Right_Xml_KeyWord) {
            Trace("Right Answer");
            AnswersEffect(true);
        }
        else {
            Trace("Wrong Answer");
            AnswersEffect(false);
        }
    }
    /// <summary>
    /// Mirror of the true handler: right when the first piece is exactly NO.
    /// </summary>
    void ClickOnFalseBoutton() {
        Trace("You click on false button");
        if (GetCurrentAnswersArray()[0] == False_Xml_KeyWord) {
            Trace("Right Answer");
            AnswersEffect(true);
        }
        else {
            Trace("Wrong Answer");
            AnswersEffect(false);
        }
    }
    /// <summary>
    /// Shows one feedback image and hides the other. It then loads the matching clip
    /// (audio/rightAns or audio/wrongAns) from Resources and plays it on the dedicated source,
    /// replacing any effect still playing.
    /// </summary>
    void AnswersEffect(bool RightAnswer) {
        if (RightAnswer) {
            right_AnswersCaseImageObject.gameObject.SetActive(true);
            wrog_AnswersCaseImageObject.gameObject.SetActive(false);
        }
        else {
            right_AnswersCaseImageObject.gameObject.SetActive(false);
            wrog_AnswersCaseImageObject.gameObject.SetActive(true);
        }
        AudioClip tempClip;
        if (RightAnswer)
        {
            tempClip = (AudioClip)Resources.Load("audio/rightAns", typeof(AudioClip));
        }
        else {
            tempClip = (AudioClip)Resources.Load("audio/wrongAns", typeof(AudioClip));
        }
        right_wrong_SoundEffectAudioSource.clip = tempClip;
        right_wrong_SoundEffectAudioSource.Play();
    }

    /// <summary>
    /// Picks the image-choice panel when the first answer piece is IS_IMAGE, and the text-choice
    /// panel otherwise.
    /// </summary>
    void Show_MCQ_Icon() {
        Trace("We show ....MCQ ICON");
        if (IsImageMCQQestion()) {
            MCQImgePanel.gameObject.SetActive(true);
        }
        else {
            MCQ_Panel.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// ClickedButtonID is 1-based. The result is coloured on the text button with the same index,
    /// whichever panel was clicked. Several choices can be right, and each click is judged on its
    /// own.
    /// </summary>
    void ClickOnMCQBoutton(int ClickedButtonID) {
        Trace("countOFRightAnsForMCQ: " + countOFRightAnsForMCQ);
        Trace("You Click on MCQ button No.: " + ClickedButtonID);
        if (Get_Radomized_Right_Answer_ID(ClickedButtonID - 1)) {
            Trace("Right Answer");
            AnswersEffect(true);
            ChangeBouttonColor(ChoosesTextBTNArray[ClickedButtonID - 1], RightColorChosesTEXT_BUTON);
        }
        else {
            Trace("Wrong Answer");
            AnswersEffect(false);
            ChangeBouttonColor(ChoosesTextBTNArray[ClickedButtonID - 1], WrongColorChosesTEXT_BUTON);
        }
    }
    /// <summary>
    /// Button bttnID shows the answer whose index is entry bttnID of the random order. It is right
    /// when that index is below countOFRightAnsForMCQ, since right answers come first. Example:
    /// answers [a, b, c, d], 2 right, order '3,0,2,1': button 0 shows d and is wrong, while buttons
    /// 1 and 3 show a and b and are right.
    /// </summary>
    bool Get_Radomized_Right_Answer_ID(int bttnID) {

        if (int.Parse(RandomIdsForMCQChoswes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, StringSplitOptions.None)[bttnID]) < countOFRightAnsForMCQ) {
            return true;
        }
        else {
            return false;
        }

    }
    /// <summary>
    /// Fills one choice per answer piece in the sub-text's random order, so the panel needs at
    /// least as many buttons or images as there are pieces.
    /// </summary>
    void SetMCQText() {
        string[] AllAnswers = GetCurrentAnswersArray();
        string[] AllRandoons = RandomIdsForMCQChoswes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID].Split(new[] { Xml_Seperator }, StringSplitOptions.None);


        if (IsImageMCQQestion()) {
            for (int i = 0; i < AllAnswers.Length; i++) {
                ChoosesImageComponnetArray[i].gameObject.SetActive(true);
                // Choice image k is named P_<paragraph>_<sub-text>_<k>, with k the 1-based answer
                // index in Ans order, so each image follows its answer through the shuffle.
                string tempImagePath = ImageFolderName + "/" + unitsFname + "/unit" + UnitID + "/lesson" + lessonID + "/P_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1)
                 + "_" + (CurrentSubTextOfParagraphID + 1)
                 + "_" + (int.Parse(AllRandoons[i]) + 1);

                Trace("MCQ image path: " + tempImagePath);
                Texture Tempimage = Resources.Load(tempImagePath) as Texture;
                ChoosesImageComponnetArray[i].texture = Tempimage;
            }
        }
        else {          
            for (int i = 0; i < AllAnswers.Length; i++) {
                ChoosesTextBTNArray[i].gameObject.SetActive(true);        
                // Text button i shows the answer at index entry i of the random order.
                ChoosesTextBTNArray[i].GetComponentInChildren<Text>().text = AllAnswers[int.Parse(AllRandoons[i])];
            }
        }
    }
    /// <summary>
    /// Parses the answer again, and trims the first piece before comparing it with the keyword.
    /// </summary>
    bool IsImageMCQQestion() {
        if (removeExtraSpaces(GetCurrentAnswersArray()[0]) == Xml_is_ImageKeyword) {
            return true;
        }
        else {
            return false;
        }
    }
    void Show_COM_Icon() {
        Trace("We show ....COM ICON");
        CompleteAnsPanel.gameObject.SetActive(true);
        // Counts the fields of the current answer into isMoreThanOneComplteFeild.
        GetCurrentAnswersArray();
        // The first field is always part of the panel. Fields 2 to 4 appear as the field count
        // reaches them, and a single-answer sub-text leaves the count at 0, so only the first
        // field shows.
        CompleteInputTextField2.gameObject.SetActive(isMoreThanOneComplteFeild >= 2);
        CompleteInputTextField3.gameObject.SetActive(isMoreThanOneComplteFeild >= 3);
        CompleteInputTextField4.gameObject.SetActive(isMoreThanOneComplteFeild >= 4);
    }
    void ClickOnShowMyAnswer() {
        Trace("You Click on Show My Answer");
        ShowRightAnsInComplteCase();
    }
    /// <summary>
    /// Judges the complete question; fields beyond the count stay empty strings. With 2 to 4
    /// fields, each field must match its own piece in order. With several pieces and any other
    /// field count, the pieces are alternatives, and the first field must match any one of them.
    /// With one piece, the first field must match it, and a right answer is then written back in
    /// its canonical form.
    /// </summary>
    void ClickOnCheckMyAnswer() {
        string StudendAnswer1 = CompleteInputTextField.text;
        string StudendAnswer2 = "";
        string StudendAnswer3 = "";
        string StudendAnswer4 = "";
        if (isMoreThanOneComplteFeild >= 2){
            StudendAnswer2 = CompleteInputTextField2.text;
        }
        if (isMoreThanOneComplteFeild >= 3)
        {
            StudendAnswer3 = CompleteInputTextField3.text;
        }
        if (isMoreThanOneComplteFeild >= 4)
        {
            StudendAnswer4 = CompleteInputTextField4.text;
        }
        // Parsing again refreshes isMoreThanOneComplteFeild for the same sub-text, so it equals
        // the count used when the fields were shown.
        string[] CurrentAnsArr = GetCurrentAnswersArray();

        //--------------------ratation
        Trace("You Click on Check My Answer And your answer is: " + StudendAnswer1 + " And right answer is: " + CurrentAnsArr[0]);
        if (CurrentAnsArr.Length > 1)
        {
            if (isMoreThanOneComplteFeild == 2)
            {
                Trace("Is Mulit Complate Filde ! @ 2");
                if (comapirAnswers(CurrentAnsArr[0], StudendAnswer1) && comapirAnswers(CurrentAnsArr[1], StudendAnswer2))
                {
                    Trace("Right Answer");
                    AnswersEffect(true);
                }
                else
                {
                    Trace("Wrong Answer");
                    AnswersEffect(false);
                }
            }
            else if (isMoreThanOneComplteFeild == 3)
            {
                Trace("Is Mulit Complate Filde ! @ 3");
                if (comapirAnswers(CurrentAnsArr[0], StudendAnswer1) && comapirAnswers(CurrentAnsArr[1], StudendAnswer2) && comapirAnswers(CurrentAnsArr[2], StudendAnswer3))
                {
                    Trace("Right Answer");
                    AnswersEffect(true);
                }
                else
                {
                    Trace("Wrong Answer");
                    AnswersEffect(false);
                }
            }
            else if (isMoreThanOneComplteFeild == 4) {
                Trace("Is Mulit Complate Filde ! @ 4 Answer Array: " + CurrentAnsArr[0] + "   " + CurrentAnsArr[1] + "   " + CurrentAnsArr[2] + "   " + CurrentAnsArr[3]);
                Trace("Is Mulit Complate Filde ! @ 4 StudendAnswer2: " + StudendAnswer1 + "   " + StudendAnswer2 + "   " + StudendAnswer3 + "   " + StudendAnswer4);
                if (comapirAnswers(CurrentAnsArr[0], StudendAnswer1) && comapirAnswers(CurrentAnsArr[1], StudendAnswer2) && comapirAnswers(CurrentAnsArr[2], StudendAnswer3) && comapirAnswers(CurrentAnsArr[3], StudendAnswer4))
                {
                    Trace("Right Answer");
                    AnswersEffect(true);
                }
                else
                {
                    Trace("Wrong Answer");
                    AnswersEffect(false);
                }
            }
            else
            {
                Trace("Is Mulit Ans!");
                // Example: the answer 'colour_SBR_color' accepts either spelling typed into the
                // first field.
                for (int i = 0; i < CurrentAnsArr.Length; i++)
                {
                    if (comapirAnswers(CurrentAnsArr[i], StudendAnswer1))
                    {
                        Trace("Right Answer");
                        AnswersEffect(true);
                        return;
                    }
                }
                Trace("Wrong Answer");
                AnswersEffect(false);
            }
        }
        else
        {
            Trace("Is Singel Ans!");
            if (comapirAnswers(CurrentAnsArr[0], StudendAnswer1))
            {
                Trace("Right Answer");
                AnswersEffect(true);
                ShowRightAnsInComplteCase();
            }
            else
            {
                Trace("Wrong Answer");
                AnswersEffect(false);
            }
        }
      
    }
    /// <summary>
    /// Case-insensitive through ToLower, with spacing normalised on both sides, so '  The  Cat '
    /// and 'the cat' compare equal.
    /// </summary>
    bool comapirAnswers(string str1,string str2) {
        return removeExtraSpaces(str1.ToLower()) == removeExtraSpaces(str2.ToLower());
    }
    /// <summary>
    /// Collapses runs of spaces to one, deletes tabs, then trims spaces at both ends; other
    /// whitespace such as newlines stays. Null or empty input is returned unchanged. Example: '  a
    /// b\t ' becomes ' a b\t ', then ' a b ', then 'a b'.
    /// </summary>
    string removeExtraSpaces(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }

        str = Regex.Replace(str, " {2,}",  " ");
        str=str.Replace("\t", "");
        while(str.Length > 0 && str[0]==' ')
            str = str.Remove(0, 1);
        while (str.Length > 0 && str[str.Length-1] == ' ')
            str = str.Remove(str.Length - 1);
        return str;
    }
    /// <summary>
    /// Writes the answer pieces into as many fields as the field count shows, relying on the count
    /// set by an earlier parse of the same sub-text.
    /// </summary>
    void ShowRightAnsInComplteCase() {
        CompleteInputTextField.text = GetCurrentAnswersArray()[0];
        if (isMoreThanOneComplteFeild >= 2)
        {
            CompleteInputTextField2.text = GetCurrentAnswersArray()[1];
        }
        if (isMoreThanOneComplteFeild >= 3)
        {
            CompleteInputTextField3.text = GetCurrentAnswersArray()[2];
        }
        if (isMoreThanOneComplteFeild >= 4)
        {
            CompleteInputTextField4.text = GetCurrentAnswersArray()[3];
        }
    }
    /// <summary>
    /// Clears all four fields, shown or not, so no typed text carries into the next complete
    /// question.
    /// </summary>
    void EmptyCompleteText() {
        CompleteInputTextField.text = "";
        try {
            CompleteInputTextField2.text = "";
        }
        catch (Exception) { }
        try
        {
            CompleteInputTextField3.text = "";
        }
        catch (Exception) { }
        try
        {
            CompleteInputTextField4.text = "";
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Returns every question widget to a neutral state. Text choices go back to the default colour
    /// and are hidden, and panels are hidden. Connect slots are hidden with texture, colour and
    /// outline reset, and the selection and matched lists are emptied. Lines are hidden with their
    /// ends moved to the dummy points. Setup relies on this before showing the current type.
    /// </summary>
    void hideAllQestionsElelments() {
        Trace("We hide....All Question elements");
        TF_Panel.gameObject.SetActive(false);
        for (int i = 0; i < maxButtonNumber; i++) {
            ChangeBouttonColor(ChoosesTextBTNArray[i], DefColorChosesTEXT_BUTON);
            ChoosesTextBTNArray[i].gameObject.SetActive(false);
        }
        MCQ_Panel.gameObject.SetActive(false);
        for (int i = 0; i < ChoosesImageComponnetArray.Length; i++) {
            ChoosesImageComponnetArray[i].gameObject.SetActive(false);
        }

        MCQImgePanel.gameObject.SetActive(false);
        CompleteAnsPanel.gameObject.SetActive(false);
        ConnectMainPanel.gameObject.SetActive(false);

        for (int i = 0; i < ConnectRawImageArray.Length; i++) {
            ConnectRawImageArray[i].gameObject.SetActive(false);
            ConnectRawImageArray[i].texture = null;
            ChangeBouttonColor(ConnectRawImageArray[i].GetComponent<Button>(), ImageConnectColoer);
            HideOrShowOutLine(ConnectRawImageArray[i].gameObject, true);
        }
        for (int i = 0; i < ConnectTextArray.Length; i++)
        {
            ConnectTextArray[i].gameObject.SetActive(false);
        }

        ConnectCleckidID.Clear();
        ConnectCleckidIDOrigianlID.Clear();
        ComplteConnectCleckidIDOrigianlID.Clear();
        AllLinesContainer.gameObject.SetActive(false);
        for (int i = 0; i < ConnectionLineContainer.Count; i++) {
            ConnectionLineContainer[i].gameObject.SetActive(false);
            UILineConnector connection = ConnectionLineContainer[i].gameObject.GetComponent<UILineConnector>();
            connection.transforms[0] = DummyPoint0.gameObject.GetComponent<RectTransform>();
            connection.transforms[1] = DummyPoint1.gameObject.GetComponent<RectTransform>();
        }

    }

    /// <summary>
    /// Needs an Outline component on the object; a zero offset hides the border, and (6, -6) shows
    /// the selection border.
    /// </summary>
    void HideOrShowOutLine(GameObject GObj, bool Hide) {
        if (Hide) {
            GObj.GetComponent<Outline>().effectDistance = new Vector2(0, 0);
        }
        else {
            GObj.GetComponent<Outline>().effectDistance = new Vector2(6, -6);
        }
    }
    /// <summary>
    /// ColorBlock is a struct, so changes made to a copy only take effect when the copy is assigned
    /// back to the button.
    /// </summary>
    void ChangeBouttonColor(Button BTN, Color clr) {
        var colors = BTN.colors;
        colors.normalColor = clr;
        colors.pressedColor = clr;
        colors.highlightedColor = clr;
        BTN.colors = colors;
    }

    ///SET UP COMPONABT METHODS

    //1) set text of each elemet--------
    void setHeaderTex() {
        // Hides the header when its text, with spaces removed, is NULLTEXT. Regex.Unescape turns
        // escape sequences written in the XML, such as \n, into real characters. The header fades
        // in only on a paragraph's first sub-text, so it stays still on later steps.
        string tempTxt = AllParagraphsHedersTXT_Array[randomParagraphsIIDsList[CurrentParagraphID]];

        HeaderTextObject.gameObject.SetActive(true);
        HeaderTextObject.text = "";
        if (tempTxt.Replace(" ", "") != Null_text_Xml_KeyWord) {
            HeaderTextObject.text = Regex.Unescape(tempTxt);
            if (CurrentSubTextOfParagraphID == 0) {
                UIAnimation.FadeIn(HeaderTextObject.gameObject);
            }
        }
        else {
            HeaderTextObject.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the unescaped sub-text at its base size and fades it in, or hides it for NULLTEXT;
    /// setImage may enlarge it afterwards.
    /// </summary>
    void setSubText(string CurrntSub) {
        ParegraphSubTextObject.text = "";
        if (CurrntSub.Replace(" ", "") != Null_text_Xml_KeyWord) {
            ParegraphSubTextObject.gameObject.SetActive(true);
            ParegraphSubTextObject.text = Regex.Unescape(CurrntSub);
            ResizeSubTextObjectInCaseNoPictuer();
            UIAnimation.FadeIn(ParegraphSubTextObject.gameObject);
        }
        else {
            ParegraphSubTextObject.text = "";
            ParegraphSubTextObject.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the preloaded picture for this sub-text, or hides the container when the picture is
    /// null. The full-screen copy receives the same texture and aspect ratio but is left inactive.
    /// </summary>
    void setImage(string CurntSubtext) {
        ImageContainer_FullScreen.gameObject.SetActive(false);
        if (ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID] != null) {
            ImageContainer.gameObject.SetActive(true);
            ImageContainer_FullScreen.gameObject.SetActive(true);
            ImageContainerComponent.texture = ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];
            ImageContainerComponent_FullScreen.texture = ImageForParagraphes_2D_List[randomParagraphsIIDsList[CurrentParagraphID]][CurrentSubTextOfParagraphID];

            float PactureHeight = ImageContainer.texture.height;
            float PactureWidth = ImageContainer.texture.width;

            // A container wider than the reference lets width drive height; otherwise height
            // drives width.
            if (ImageContainer.rectTransform.rect.width > main_Refrence_width)
                Image_ASpecRatFilterComp.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            else
                Image_ASpecRatFilterComp.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;

            // Without a sub-text, the picture also takes the text area's height: a 200-high text
            // area and a 400-high picture give 600.
            if (CurntSubtext == Null_text_Xml_KeyWord) {
                ImageContainer.rectTransform.sizeDelta = new Vector2(PactureWidth, OrigianlSubTextHeight + OrignalPicHight);
            }
            else {
                ImageContainer.rectTransform.sizeDelta = new Vector2(PactureWidth, OrignalPicHight);

            }
            // Aspect ratio is width over height, for example 2 for an 800 by 400 texture.
            Image_ASpecRatFilterComp.aspectRatio = PactureWidth / PactureHeight;

            // When wider than the reference, the width is clamped to it at the base picture
            // height.
            if (ImageContainer.rectTransform.rect.width > main_Refrence_width)
            {
                Image_ASpecRatFilterComp.aspectRatio = PactureWidth / PactureHeight;
                ImageContainer.rectTransform.sizeDelta = new Vector2(main_Refrence_width, OrignalPicHight);
            }
            Trace("----Aspict raio-------> " + Image_ASpecRatFilterComp.aspectRatio);
            Image_ASpecRatFilterComp_FullScreen.aspectRatio = Image_ASpecRatFilterComp.aspectRatio;
            ImageContainer_FullScreen.gameObject.SetActive(false);



            UIAnimation.FadeIn(ImageContainer.gameObject);
        }
        else {
            ImageContainer.gameObject.SetActive(false);
            // Without a picture, a normal paragraph's text grows into the picture's space;
            // question types keep the base size.
            if (CurntSubtext != Null_text_Xml_KeyWord && AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == Normal_ParagraphKeyWord) {
                ResizeSubTextObjectInCaseNoPictuer(true);
            }
        }

    }
    /// <summary>
    /// Uses the base text height, or base plus picture height when noPic is set; the width stays at
    /// its base value.
    /// </summary>
    void ResizeSubTextObjectInCaseNoPictuer(bool noPic = false) {

        if (noPic) {
            ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(OrigianlSubTextWidth, OrigianlSubTextHeight + OrignalPicHight);
        }
        else {
            ParegraphSubTextObject.rectTransform.sizeDelta = new Vector2(OrigianlSubTextWidth, OrigianlSubTextHeight);
        }

    }
    /////2) Soundes methodes
    public void StopingSoundPlayer() {

        Sound_Player.StopAllSounds();
    }
    /// <summary>
    /// Queues up to three clips in order: the lesson title T on step 1 only, the paragraph intro
    /// S_&lt;p&gt; on a first sub-text, then the sub-text clip S_&lt;p&gt;_&lt;n&gt;, where p is
    /// the 1-based XML position. Example: the first step, with XML paragraph 3 shown first, queues
    /// T, S_3 and S_3_1. Only normal paragraphs arm autoplay; question paragraphs wait for the
    /// learner.
    /// </summary>
    public void SendSoundsToPlay() {
        string SoundFolderPath = SoundFolderName + "/" + unitsFname+"/";
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@ CurrentStep= " + CurrentStep);
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@ CurrentSubTextOfParagraphID= " + CurrentSubTextOfParagraphID);
        List<string> SoundList = new List<string>();
        if (CurrentStep == 1) {
            SoundList.Add(SoundFolderPath + "unit" + UnitID + "/lesson" + lessonID + "/T");
        }
        if (CurrentSubTextOfParagraphID == 0) {
            SoundList.Add(SoundFolderPath + "unit" + UnitID + "/lesson" + lessonID + "/S_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1));
        }
        SoundList.Add(SoundFolderPath + "unit" + UnitID + "/lesson" + lessonID + "/S_" + (randomParagraphsIIDsList[CurrentParagraphID] + 1)+"_"+(CurrentSubTextOfParagraphID + 1));

        Sound_Player.PlaySounds(SoundList);
        if (AllParagraphesType_Array[randomParagraphsIIDsList[CurrentParagraphID]] == Normal_ParagraphKeyWord) {
            WaiteforSoundEnd = true;
        }
    }
    /////3) Methodes of change paragrphes
    public void UnloadLesson() {
        // Stops sound, removes button listeners and clears parsed lesson data so the next
        // StrartLesson starts fresh; TotalSteps must be zero because parsing adds to it.
        // Everything sits inside one try, so the first failure, for example when no lesson was
        // loaded, silently skips the remaining steps.
        try {
            StopingSoundPlayer();

            UnitID = 0;
            lessonID = 0;
            LessonName = "";
            RemoveBouttonListener();
            CountOfParagraphes = 0;
            TotalSteps = 0;
            ClearArray(AllParagraphesType_Array);
            ClearArray(AllParagraphsHedersTXT_Array);
            ClearArray(AllParagraphsHedersAnimation_Array);
            ClearArray(NumberOfTextPartesForEachParagraph_Array);
            AllSubTextTXT_2D_List.Clear();
            AllSubTextAnimation_2D_List.Clear();
            ImageForParagraphes_2D_List.Clear();
            AnswersTextForParagraphes_2D_List.Clear();

            RandomIdsForMCQChoswes_2D_List.Clear();
            RandomIdsForConnectPartes_2D_List.Clear();

            ConnectCleckidID.Clear();
            ConnectCleckidIDOrigianlID.Clear();
            ComplteConnectCleckidIDOrigianlID.Clear();


            HideAndEmptyVideoPlayer();

        }
        catch (Exception ) { }

    }

    /// <summary>
    /// Hides the player by scaling its container to zero rather than deactivating it, after
    /// stopping playback.
    /// </summary>
    public void HideAndEmptyVideoPlayer() {
        VideoPlayer.stop();
        VideoContanir.transform.localScale = new Vector3(0, 0, 0);
        VideoPlayer.stop();
    }

    /// <summary>
    /// Stops any clip before restoring scale 1; setup fills the playlist afterwards.
    /// </summary>
    void ShowVideoPlayer() {
        VideoPlayer.stop();
        VideoContanir.transform.localScale = new Vector3(1,1,1);
    }


    /// <summary>
    /// Sets every element to its default (null or 0) while keeping the array's length; a null array
    /// is logged instead.
    /// </summary>
    void ClearArray(System.Array arr) {
        try {
            Array.Clear(arr, 0, arr.Length);
        }
        catch (Exception ) {
            Debug.Log("Cant clear array ");
        }

    }
    public void StopLesson() {

    }
    public void ReStratLesson() {

    }

    //Some method to test-not other pasrpose------------------------
    void Trace(string txt) {
        // Logs to the console and appends to TraceTXT, one message per line.
        Debug.Log(txt);
        if (TraceTXT.text == "") {
            TraceTXT.text = txt;
        }
        else {
            TraceTXT.text = TraceTXT.text + "\n" + txt;
        }
    }

    /// <summary>
    /// Returns a random permutation of 0..Arrlenght-1 by drawing numbers and keeping only those not
    /// yet in the array. Slots start at excludeNumber (-1 by default), which lies outside the
    /// range, so unfilled slots never block a draw. Example for 3: draws 1, 1, 0, 2 give [1, 0, 2].
    /// </summary>
    int[] GenerateRandomIntArray(int Arrlenght, int excludeNumber = -1)
    {      
        int[] tempIntArray = new int[Arrlenght];
        int GeneratedNumber;

        for (int i = 0; i < Arrlenght; i++)
        {
            tempIntArray[i] = excludeNumber;
        }
        int index=0;

        while (index < Arrlenght)
        {
            GeneratedNumber = UnityEngine.Random.Range(0, Arrlenght);
           
                if (!searchInIntArray(tempIntArray, GeneratedNumber))
                {
                    tempIntArray[index] = GeneratedNumber;
                    index++;
                }
           
        }
        return tempIntArray;
    }
    /// <summary>
    /// Joins the numbers with the plain separator, so [2, 0, 1] gives '2_SBR_0_SBR_1'. The array
    /// must not be empty, because element 0 is read first.
    /// </summary>
    string convertIntArrayToStringWithSeperator(int[] intArr)
    {
        string finalStr = intArr[0].ToString();
        for (int i = 1; i < intArr.Length; i++)
        {
            finalStr = finalStr + Xml_Seperator + intArr[i].ToString();
        }
        Trace("The Mirged Array is: " + finalStr);
        return finalStr;
    }
    /// <summary>
    /// Linear membership test used by the rejection loop in GenerateRandomIntArray.
    /// </summary>
    bool searchInIntArray(int[] Array, int number)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i] == number)
                return true;
        }
        return false;
    }
}
