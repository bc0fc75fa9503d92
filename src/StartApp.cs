/*
 * Drives the lesson browser. It reads unit and lesson names from the UnitsData XML under the
 * folder picked in the main menu, builds one button per unit and per lesson, and switches between
 * three screens kept in CurrentApplicationCase: 0 units, 1 lessons of one unit, 2 an open lesson.
 * Opening a lesson loads its data XML and hands it to the LessonHanderl on LessonCanavas; Back,
 * Escape, Next and Previous move between screens and lessons. Unit and lesson IDs in the fields
 * are one-based and become list indexes by subtracting one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Video;


public class StartApp : MonoBehaviour
{
    public string[] unitsNameArray;
    /// <summary>
    /// One list of lesson names per unit, in unitsNameArray order; after reading, each inner list
    /// holds at least one name.
    /// </summary>
    public List<List<string>> LessonsName2D_List;
    public Button BackButton;
    public Button BackButton_Units;
    public Button ExitButton;

    public Text TraceTXT;

    public Button UnitButtonPrefab;
    public Button LessonButtonPrefab;

    public Button NextLessonButton;
    public Button PrevLessonButton;

    public Canvas LessonCanavas;
    public GameObject ConnectMainPanel;
    public GameObject ConnectLinesCanvas;

    public GameObject ResponsevPlaneUnits;
    public GameObject ResponsevPlaneLessons;

    public Button[] UnitsButtonsArray;
    /// <summary>
    /// Parallel to LessonsName2D_List: entry [u][l] is the button for lesson l+1 of unit u+1.
    /// </summary>
    public List<List<Button>> LessonsButtons2DimList;
    /// <summary>
    /// Case 2, an open lesson, is set by loadLesson.
    /// </summary>
    private int CurrentApplicationCase = 0; ///0 -> Units Boutton Only , 1 -> Units Boutton and Lessons Boutton Only

    public GameObject UnitNameLabel;
    public GameObject VideoPlayerGameObject;
    public Text UnitNameText;
    public GameObject BouttonUnitsPanelPart1;
    public GameObject BouttonUnitsPanelPart2;
    public GameObject BouttonLessonsPanelPart1;
    public GameObject BouttonLessonsPanelPart2;


    /// <summary>
    /// One-based; stays 0 until a unit button is clicked.
    /// </summary>
    public int CurrentSelectedUnitID = 0;
    public int CountOfUnit;
    public int CurrentSelectedLessonID = 0;
    public string CurrentSelectedLessonName;
    private int fontSizeUintsBouton = 18;
    private int fontSizeLessonsBouton = 18;

    /// Start position for Y axis in uints boutton
    private float UnitsBouttonStratY_Position = 500;
    /// Hight of units boutton
    private int UintsBouttonHight = 30;
    /// Widht of units boutton
    private int UintsBouttonWidht = 200;

    /// Start position for Y axis in lessons boutton
    private float LessonsBouttonStratY_Position;
    /// Hight of lesson boutton
    private int LessonsBouttonHight = 30;

    /// Number of unit's boutton before Wraping to column 2
    public int WrapUnitsBottonAfter = 8;
    /// Number of lessoon's boutton before Wraping to column 2
    public int WrapLessonBottonAfter = 8;

    /// <summary>
    /// Frames counted since loadLesson; UnloadLesson pushes it past the limit.
    /// </summary>
    private int CurrntNumberofFrameWaitttingAfterLessonLoaded = 0;
    /// <summary>
    /// Frames a lesson must stay open before Next, Previous or Back out of it take effect.
    /// </summary>
    private int NumberofFrameWaitttingAfterLessonLoaded = 100;
    private bool LessonLoaded = false;
    /// <summary>
    /// GoNextLesson, GoPrevLesson and HandelBack from an open lesson do nothing while this is
    /// false.
    /// </summary>
    private bool canUloadLesson = false;
    private LessonHanderl CurrentLessonHanderl;


    
    //==============Data Names
    private string unitsDataFileName = "UnitsData";
    public string LessonsDataSubFileName = "lesson";
    public string unitPrfexfileNameSound = "unit";
    private string unitsFname = "units";

    public string XmlFolder;

    private TextAsset LessonXMLAset;



    // Awake comes before every Start, so LessonHanderl, started first, finds the folder here.
    void Awake()
    {
        // The ID is the main-menu button index, e.g. "2" gives AppData/xml2.
        XmlFolder = "AppData/xml" + iStaticVars.CurrentXmlFolderID;
    }

    // Use this for initialization
    void Start()
    {
        raedUintXML();
    }

    /// <summary>
    /// Runs only after the buttons exist, because it walks UnitsButtonsArray and
    /// LessonsButtons2DimList.
    /// </summary>
    void defoultVariableValues()
    {
        backToMainScreen_unitsScreen();
        LessonCanavas.gameObject.SetActive(false);
        ConnectMainPanel.gameObject.SetActive(false);
        ConnectLinesCanvas.gameObject.SetActive(false);
        HideAndEmptyVideoPlayer();
    }

    public void HideAndEmptyVideoPlayer()
    {
        // Hides by scaling to zero, so the object stays active; ShowVideoPlayer restores scale 1.
        VideoPlayerGameObject.transform.localScale = new Vector3(0, 0, 0);
    }

    void ShowVideoPlayer()
    {
        VideoPlayerGameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandelBack();
        }


        if (LessonLoaded)
        {
            // The counter rises before the compare, so with a limit of 100 the flag turns true on
            // the 100th Update after loadLesson reset it to 0.
            CurrntNumberofFrameWaitttingAfterLessonLoaded++;
            if (CurrntNumberofFrameWaitttingAfterLessonLoaded >= NumberofFrameWaitttingAfterLessonLoaded)
            {
                canUloadLesson = true;
            }
            else
            {
                canUloadLesson = false;
            }
        }


    }

    private void raedUintXML()
    {
        // UnitsData is a Resources text asset, loaded by path without extension, whose root holds
        // Unit elements that each have a U_Name.
        XDocument _data = XDocument.Parse((Resources.Load(XmlFolder + "/" + unitsDataFileName) as TextAsset).text);

        Trace("Number of Units: " + _data.Root.Elements("Unit").Count());
        foreach (var unit in _data.Root.Elements("Unit"))
        {
            Trace(unit.Element("U_Name").Value);
        }

        Trace("Total Units Count: " + _data.Root.Elements("Unit").Count());
        CountOfUnit = _data.Root.Elements("Unit").Count();
        unitsNameArray = new string[CountOfUnit];
        LessonsName2D_List = new List<List<string>>();

        var i = 0;
        foreach (var unit in _data.Root.Elements("Unit"))
        {
            Trace("Unit: " + unit.Element("U_Name").Value);
            unitsNameArray[i] = unit.Element("U_Name").Value;
            LessonsName2D_List.Add(new List<string>());
            bool NotAllLessonReadded = true;
            int k = 0;
            // Reads Lesson1, Lesson2 and so on until the first missing one: Element then returns
            // null, .Value throws, and the catch ends the loop. A unit with Lesson1, Lesson2 and
            // Lesson4 gets two lessons.
            while (NotAllLessonReadded)
            {
                try
                {
                    Trace(unit.Element("Lesson" + (k + 1)).Value);
                    LessonsName2D_List[i].Add(unit.Element("Lesson" + (k + 1)).Value);
                    k++;
                }
                catch (System.Exception)
                {
                    NotAllLessonReadded = false;
                }
            }

            // A unit without lessons gets one lesson named after itself, so every unit has at
            // least one lesson button.
            if (LessonsName2D_List[i].Count == 0)
            {
                LessonsName2D_List[i].Add(unitsNameArray[i]);
            }

            i++;
        }

        Trace("Reading Done");

        AfterReadingData();

    }

    private void AfterReadingData()
    {
        PrintUnitsAndLessonBouton();

        BackButton.onClick.AddListener(delegate
        {
            HandelBack();
        });
        BackButton_Units.onClick.AddListener(delegate
        {
            bacoFromLessonsToUnits();
        });
        ExitButton.onClick.AddListener(delegate
        {
            CloseApp();
        });

        NextLessonButton.onClick.AddListener(delegate
        {
            GoNextLesson();
        });

        PrevLessonButton.onClick.AddListener(delegate
        {
            GoPrevLesson();
        });

        // Needs the buttons that PrintUnitsAndLessonBouton built above.
        defoultVariableValues();

        // Fetched last; only loadLesson and UnloadLesson use it, and they run after a click.
        CurrentLessonHanderl = LessonCanavas.GetComponent<LessonHanderl>();

    }

    /// <summary>
    /// Unit buttons go into two panels and step downward from y 500. Lesson buttons for all units
    /// share the two lesson panels and start hidden.
    /// </summary>
    private void PrintUnitsAndLessonBouton()
    {
        LessonsButtons2DimList = new List<List<Button>>();
        UnitsButtonsArray = new Button[unitsNameArray.Length];

        for (int i = 0; i < unitsNameArray.Length; i++)
        {
            Trace("----------------UNIT " + (i + 1) + " ---->" + unitsNameArray[i] + " -----> Contain " + LessonsName2D_List[i].Count() + " Lesson");
            
            //==========================   For Unit Boutons ================================
            Button TempButtonUnit = Instantiate(UnitButtonPrefab);

            
            // With WrapUnitsBottonAfter at 8, indexes 0 to 7 (units 1 to 8) go to the first panel
            // and unit 9 onward to the second.
            if (i> WrapUnitsBottonAfter-1)
            {
                TempButtonUnit.transform.SetParent(BouttonUnitsPanelPart2.transform, false);
            }
            else
            {
                TempButtonUnit.transform.SetParent(BouttonUnitsPanelPart1.transform, false);
            }


            TempButtonUnit.transform.localScale = new Vector3(1, 1, 1);
            // One-based per-pass copy captured by the click listener, since every closure would
            // otherwise share the loop variable i.
            int tempIntUint = i + 1;


            // Only y changes: each unit sits 30 below the previous, so units 1, 2, 3 get y 500,
            // 470, 440.
            Vector3 tempPos = transform.position;
            tempPos.y = UnitsBouttonStratY_Position;
            UnitsBouttonStratY_Position -= UintsBouttonHight;
            TempButtonUnit.transform.position = tempPos;
                    

            Button NewUnitButton = TempButtonUnit.GetComponent<Button>();
            NewUnitButton.GetComponentInChildren<Text>().text = tempIntUint + ". " + unitsNameArray[tempIntUint - 1];
            NewUnitButton.GetComponentInChildren<Text>().fontSize = fontSizeUintsBouton;
            NewUnitButton.onClick.AddListener(delegate
            {
                UnitButtonClicked(tempIntUint);
            });
            UnitsButtonsArray[i] = NewUnitButton;

            //============================= For Lesson Boutons ==============================
            LessonsButtons2DimList.Add(new List<Button>());
            for (int j = 0; j < LessonsName2D_List[i].Count(); j++)
            {
                Trace("Lesson " + (j + 1) + " " + LessonsName2D_List[i][j]);
                Button TempButtonlesson = Instantiate(LessonButtonPrefab);

               
                // Same split as units, counted within each unit: lessons 1 to 8 of a unit go to
                // the first lesson panel.
                if (j > WrapLessonBottonAfter - 1)
                {
                    TempButtonlesson.transform.SetParent(BouttonLessonsPanelPart2.transform, false);
                }
                else
                {
                    TempButtonlesson.transform.SetParent(BouttonLessonsPanelPart1.transform, false);
                }

                TempButtonlesson.transform.localScale = new Vector3(1, 1, 1);
                int tempIntLesson = j + 1;

                Vector3 tempLessonPos = transform.position;
                // This position starts at 0 and is not reset per unit, so it keeps descending
                // across every unit's lessons.
                tempLessonPos.y = LessonsBouttonStratY_Position;
                LessonsBouttonStratY_Position -= LessonsBouttonHight;
                TempButtonlesson.transform.position = tempLessonPos;

                Button NewLessonButton = TempButtonlesson.GetComponent<Button>();
                NewLessonButton.GetComponentInChildren<Text>().text = tempIntLesson + ". " + LessonsName2D_List[tempIntUint - 1][tempIntLesson - 1];
                NewLessonButton.GetComponentInChildren<Text>().fontSize = fontSizeLessonsBouton;
                NewLessonButton.onClick.AddListener(delegate
                {
                    // The ID is one-based within its unit; LessonButtonClicked pairs it with
                    // CurrentSelectedUnitID, which matches because only the selected unit's lesson
                    // buttons are shown.
                    LessonButtonClicked(tempIntLesson);
                });

                LessonsButtons2DimList[i].Add(TempButtonlesson);
                TempButtonlesson.gameObject.SetActive(false);
            }
        }
    }
    void UnitButtonClicked(int UnitID)
    {
        CurrentSelectedUnitID = UnitID;
        Debug.Log("Button clicked on unit " + CurrentSelectedUnitID);
        Trace("Number of lessons: " + (LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count));
        // A unit with one lesson skips the lesson list and opens that lesson at once.
        if (LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count <= 1)
        {
            LessonButtonClicked(1);
        }
        else
        {
            ShowAllLssonsBouttonInUnit();
            BackButton.gameObject.SetActive(true);
            BackButton_Units.gameObject.SetActive(false);
            CurrentApplicationCase = 1;
        }

        // Runs in both branches, so the unit name shows over the lesson list and over an open
        // lesson.
        ShowCurrntOpenUnitName(unitsNameArray[UnitID-1]);

    }

    void ShowCurrntOpenUnitName(string UnitNameString)
    {
        UnitNameLabel.SetActive(true);
        UnitNameText.text = UnitNameString;
    }

    void HideCurrntOpenUnitName()
    {
        UnitNameLabel.SetActive(false);
        UnitNameText.text = "";
    }

    void LessonButtonClicked(int LessonID)
    {
        BackButton.gameObject.SetActive(true);
        BackButton_Units.gameObject.SetActive(true);
        CurrentSelectedLessonID = LessonID;
        // Both IDs are one-based, e.g. unit 2 lesson 3 reads LessonsName2D_List[1][2].
        CurrentSelectedLessonName = LessonsName2D_List[CurrentSelectedUnitID - 1][CurrentSelectedLessonID - 1];
        Debug.Log("Button clicked on Lesson " + CurrentSelectedLessonID + CurrentSelectedLessonName + " in unit " + CurrentSelectedUnitID);
        loadLesson();
    }

    void GoNextLesson()
    {
        if (!canUloadLesson)
            return;

        // Example: in a unit of 3 lessons, lesson 2 moves to 3, and at 3 nothing happens.
        if (CurrentSelectedLessonID < LessonsName2D_List[CurrentSelectedUnitID - 1].Count())
        {
            UnloadLesson();
            CurrentSelectedLessonID++;
            LessonButtonClicked(CurrentSelectedLessonID);
        }
    }

    void GoPrevLesson()
    {
        if (!canUloadLesson)
            return;

        // Lesson 1 is the lower bound; nothing happens there.
        if (CurrentSelectedLessonID > 1)
        {
            UnloadLesson();
            CurrentSelectedLessonID--;
            LessonButtonClicked(CurrentSelectedLessonID);
        }
    }

    private void HideAllUnitsBoutton()
    {
        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {
            UnitsButtonsArray[i].gameObject.SetActive(false);
        }
    }

    private void ShowAllUnitsBoutton()
    {
        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {
            UnitsButtonsArray[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides unit buttons but not other units' lessons; those are already hidden on the screens
    /// that call this.
    /// </summary>
    private void ShowAllLssonsBouttonInUnit()
    {
        HideAllUnitsBoutton();
        for (int i = 0; i < LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count; i++)
        {
            LessonsButtons2DimList[CurrentSelectedUnitID - 1][i].gameObject.SetActive(true);
        }
    }

    private void HideAllLssonsBouttonInAllUnits()
    {
        // UnitsButtonsArray.Length equals the number of inner lists, since
        // PrintUnitsAndLessonBouton builds both per unit.
        for (int i = 0; i < UnitsButtonsArray.Length; i++)
        {
            for (int j = 0; j < LessonsButtons2DimList[i].Count; j++)
            {
                LessonsButtons2DimList[i][j].gameObject.SetActive(false);
            }    
        }
    }

    /// <summary>
    /// Called from the Back button and the Escape key.
    /// </summary>
    void HandelBack()
    {
        Trace("Application in case " + CurrentApplicationCase);

        // Single-lesson units go straight back to the units screen, since their lesson list is
        // never shown; on the units screen no unit is open and there is nothing to go back to.
        if (CurrentApplicationCase == 2 && LessonsButtons2DimList[CurrentSelectedUnitID - 1].Count <= 1 && canUloadLesson)
        {
            backLessonsBouttonScreen();
            backToMainScreen_unitsScreen();
        }else if (CurrentApplicationCase == 1)
        {
            backToMainScreen_unitsScreen();
        }
        else if (CurrentApplicationCase == 2 && canUloadLesson)
        {
            backLessonsBouttonScreen();
        }
    }
    
    /// <summary>
    /// Used by BackButton_Units to go from an open lesson straight to the units screen, unloading
    /// the lesson on the way.
    /// </summary>
    void bacoFromLessonsToUnits()
    {
        backLessonsBouttonScreen();
        backToMainScreen_unitsScreen();
    }

    /// <summary>
    /// Resets to case 0 without unloading a lesson; callers leaving an open lesson run
    /// backLessonsBouttonScreen first.
    /// </summary>
    void backToMainScreen_unitsScreen()
    {
        CurrentApplicationCase = 0;
        BackButton.gameObject.SetActive(false);
        BackButton_Units.gameObject.SetActive(false);
        HideAllLssonsBouttonInAllUnits();
        HideCurrntOpenUnitName();
        ShowAllUnitsBoutton();
    }

    void backLessonsBouttonScreen()
    {
        CurrentApplicationCase = 1;
        BackButton.gameObject.SetActive(true);
        BackButton_Units.gameObject.SetActive(false);
        // UnloadLesson uses CurrentLessonHanderl, which is set at the end of AfterReadingData.
        UnloadLesson();
        HideAllUnitsBoutton();
        HideAllLssonsBouttonInAllUnits();
        ShowAllLssonsBouttonInUnit();
        LessonCanavas.gameObject.SetActive(false);
        ConnectMainPanel.gameObject.SetActive(false);
        ConnectLinesCanvas.gameObject.SetActive(false);
    }

    private void loadLesson()
    {
        // The wait restarts before loading, and LessonLoaded is set even if loading fails below.
        CurrntNumberofFrameWaitttingAfterLessonLoaded = 0;
        LessonLoaded = true;
        try
        {
            // Example: XmlFolder AppData/xml2, unit 3, lesson 4 gives
            // AppData/xml2/units/unit3/lesson4/data.
            string lessonPath = XmlFolder + "/" + unitsFname + "/" + unitPrfexfileNameSound + CurrentSelectedUnitID + "/" + LessonsDataSubFileName + CurrentSelectedLessonID + "/data";
            Debug.Log(lessonPath);

            LessonXMLAset = Resources.Load(lessonPath) as TextAsset;
            // A missing asset leaves LessonXMLAset null, so .text throws and the catch only
            // traces; the screen and case stay as they were.
            XDocument _lesson = XDocument.Parse(LessonXMLAset.text);
            Trace("Yes we found the file");
            CurrentApplicationCase = 2;
            HideAllUnitsBoutton();
            HideAllLssonsBouttonInAllUnits();
            LessonCanavas.gameObject.SetActive(true);
            ConnectMainPanel.gameObject.SetActive(false);
            ConnectLinesCanvas.gameObject.SetActive(false);
            CurrentLessonHanderl.StrartLesson(_lesson, unitsNameArray[CurrentSelectedUnitID - 1]);

            // Next hides on the unit's last lesson and Previous on lesson 1, so with a single
            // lesson both are hidden.
            if (CurrentSelectedLessonID == LessonsName2D_List[CurrentSelectedUnitID - 1].Count())
            {
                NextLessonButton.gameObject.SetActive(false);
            }
            else
            {
                NextLessonButton.gameObject.SetActive(true);
            }

            if (CurrentSelectedLessonID == 1)
            {
                PrevLessonButton.gameObject.SetActive(false);
            }
            else
            {
                PrevLessonButton.gameObject.SetActive(true);
            }

        }
        catch (System.Exception)
        {
            Trace("No file not Found..");
        }
    }

    public void UnloadLesson()
    {
        // Set past the limit, and with LessonLoaded false Update stops counting; canUloadLesson
        // keeps its last value until frames after the next loadLesson recompute it.
        CurrntNumberofFrameWaitttingAfterLessonLoaded = NumberofFrameWaitttingAfterLessonLoaded + 1;
        LessonLoaded = false;
        CurrentLessonHanderl.UnloadLesson();
        // Releases the data XML that loadLesson loaded.
        Resources.UnloadAsset(LessonXMLAset);
    }

    public void ResStratLesson()
    {

    }

    void CloseApp()
    {
        Application.Quit();
    }

    private void Trace(string txt)
    {
        Debug.Log(txt);
        // Appends each message on a new line, with no leading newline for the first.
        if (TraceTXT.text == "")
        {
            TraceTXT.text = txt;
        }
        else
        {
            TraceTXT.text = TraceTXT.text + "\n" + txt;
        }

    }

}
