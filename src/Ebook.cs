/*
 * Shows one picture-book page at a time from Unity Resources, in a folder chosen by
 * iStaticVars.CurrenteBookFolderID, with an optional sound clip for each page. Start sets the
 * folder, picks the desktop or mobile layout and loads page 1. The first Update counts the pages,
 * which NextPage and OpenPage use as their upper bound. Page turns come from buttons, from the
 * go-to text field after a two-second delay, and from DragingCase when a scroll view is released
 * at an edge. Every turn goes through LoadPage, which fills both orientation images, updates the
 * counter text and frames, and then looks for the page's sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;

using FileBrowserSample;


public class Ebook : MonoBehaviour
{
    public Text CounterText;
    public InputField GotoInputField;
    public Text GotoTextField;

    /// <summary>
    /// Stays 0 until CountAllPages runs, so until then NextPage cannot move forward.
    /// </summary>
    public int totalPagesCounter = 0;
    public int currentPageID = 1;






    //===============================================
    public string AllDataFolderName = "ebook0";
    private string PagesFolderName = "pages";
    private string SoundFolderName = "sounds";

    private string PrefixPageName = "p_";
    private string PrefixSoundName = "s_";

    /// <summary>
    /// Portrait and landscape each have a container and an image. LoadPage fills both images, while
    /// firstTimeHide and UpdateLayout decide which container is visible.
    /// </summary>
    public GameObject Contaner_Portrate_CurrentPageImage;
    public Image Portrate_CurrentPageImage;

    public GameObject Contaner_LandSceap_CurrentPageImage;
    public Image LandSceap_CurrentPageImage;

    public AspectRatioFitter _AspectRatioFitter;

    private bool _portrate = true;
    private bool _windows = true;

    public AudioPlayer _AudioPlayer;

    public Image[] frames;


    //-------------
    public float FilpPageON = 0.8f;
    public float NotFilpOn_V = 0.35f;


    void Start()
    {

        // Pages and sounds are then read from AppData/ebookN/pages/p_K and
        // AppData/ebookN/sounds/s_K; for example, folder ID 3 and page 7 give
        // AppData/ebook3/pages/p_7.
        AllDataFolderName = "AppData/ebook" + iStaticVars.CurrenteBookFolderID;


        OrientationModify.AutoRotation();

        // Any platform other than Android and iPhone, the editor included, counts as desktop here.
        _windows = ((Application.platform != RuntimePlatform.Android) && (Application.platform != RuntimePlatform.IPhonePlayer));
        UnityEngine.Debug.Log("is _windows: " + _windows);

        firstTimeHide();
        changeWindowsLayOut();


        UnityEngine.Debug.Log("Ebook Started successfully");

        currentPageID = 1;


        LoadPage();

        GotoInputField.onValueChange.AddListener(delegate { ValueChangeCheck(); });
    }

    void changeWindowsLayOut()
    {
        RectTransform Port_RimageRect = Portrate_CurrentPageImage.GetComponent<RectTransform>();
        AspectRatioFitter Port_asPpectRatioFitter = Portrate_CurrentPageImage.GetComponent<AspectRatioFitter>();

        // On desktop the portrait image is pinned to a vertical centre line and its
        // AspectRatioFitter keeps setting the width. On mobile the fitter is turned off and the
        // image stretches to fill its parent.
        if (_windows == true)
        {
            Port_RimageRect.anchorMin = new Vector2(0.5f, 0);
            Port_RimageRect.anchorMax = new Vector2(0.5f, 1);


        }
        else
        {
            Port_asPpectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.None;
            Port_RimageRect.anchorMin = new Vector2(0, 0);
            Port_RimageRect.anchorMax = new Vector2(1, 1);
        }



    }

    private int CountAter = 5; private bool IsCounted = false;
    private void CountAllPages()
    {
        // Loads every sprite in the pages folder only to count them, then drops the array and
        // unloads unused assets so the pages do not stay in memory.
        Sprite[] allPages = Resources.LoadAll<Sprite>(AllDataFolderName + "/" + PagesFolderName);

        totalPagesCounter = allPages.Length;

        allPages = null;
        Resources.UnloadUnusedAssets();
        UpdateTextPageCounter();

        tryToLoadSound();
    }

    void UpdateTextPageCounter()
    {
        CounterText.text = currentPageID.ToString() + " - " + totalPagesCounter.ToString();
    }






    private void LoadPage()
    {
        Sprite theSprite = Resources.Load<Sprite>(AllDataFolderName + "/" + PagesFolderName + "/" + PrefixPageName + currentPageID.ToString());

        Portrate_CurrentPageImage.sprite = theSprite;
        LandSceap_CurrentPageImage.sprite = theSprite;

        // Width over height of the page texture; for example, 1200 by 1600 gives 0.75.
        _AspectRatioFitter.aspectRatio = CalcAspect(theSprite.texture.width, theSprite.texture.height);

        UpdateTextPageCounter();

        if (currentPageID == 1)
        {
            for (int jj = 0; jj < frames.Length; jj++)
            {
                frames[jj].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int jj = 0; jj < frames.Length; jj++)
            {
                frames[jj].gameObject.SetActive(true);
            }
        }







        tryToLoadSound();

    }

    public void tryToLoadSound()
    {



        // A sound file shares its page's number, so page 5 looks for s_5 in the sounds folder.
        string PathToSound = AllDataFolderName + "/" + SoundFolderName + "/" + PrefixSoundName + currentPageID.ToString();

        if (ifSoundFileFound(PathToSound))
        {


            string[] SoundPathes = new string[1] { PathToSound };
            string[] SoundNames = new string[1] { "Sound" };
            _AudioPlayer.ShowGuiBoutton = true;
            _AudioPlayer.TryToHideGui();
            _AudioPlayer.AddToPlayList(SoundPathes, SoundNames, true);

            _AudioPlayer.StartPlayList();
            _AudioPlayer.Stop();
        }
        else
        {
            HideSoundPlayer();
        }
    }

    private void HideSoundPlayer()
    {
        _AudioPlayer.Stop();
        _AudioPlayer.ShowGuiBoutton = false;
        _AudioPlayer.TryToHideGui();
    }


    public bool ifSoundFileFound(string path)
    {
        // Returns true when an audio clip exists at the path. The clip's sample data is released
        // at once, because only the bool result is used.
        AudioClip clip = (AudioClip)Resources.Load(path);
        if (clip != null)
        {
            clip.UnloadAudioData();

            return true;
        }
        return false;
    }




    public void OpenPage(int PageID)
    {
        // Clamps the request to the range 1 to totalPagesCounter, so 0 becomes 1 and 50 in a
        // 20-page book becomes 20.
        if (PageID <= 0)
        {
            PageID = 1;
        }
        if (PageID > totalPagesCounter)
        {
            PageID = totalPagesCounter;
        }
        currentPageID = PageID;

        LoadPage();
    }



    private void ValueChangeCheck()
    {
        StartCoroutine(ValueChangeCheck2());
    }

    IEnumerator ValueChangeCheck2()
    {
        // Reads GotoTextField, not the input field itself, two seconds after each change. Several
        // quick edits start several coroutines, and each one opens the page the text shows when
        // its own wait ends. Text that is not a number is logged and ignored.
        yield return new WaitForSeconds(2);


        if (GotoTextField.text.Length > 0)
        {
            UnityEngine.Debug.Log("Value Changed");

            try
            {
                int PageID = int.Parse(GotoTextField.text);
                OpenPage(PageID);
            }
            catch (System.Exception)
            {

                UnityEngine.Debug.Log("Cant Convert to int");
            }



        }


    }



    private float CalcAspect(float widt, float hight)
    {
        return widt / hight;
    }



    public void DragingCase(float Val, float Size, float VSize)
    {
        // Turns a page only when the horizontal scrollbar size is below FilpPageON and the
        // vertical size is above NotFilpOn_V. Value 0 (left end) then goes to the next page and
        // value 1 (right end) to the previous one; for example, value 0, size 0.6 and vertical
        // size 0.5 turn forward.
        if (Size < FilpPageON && VSize > NotFilpOn_V)
        {

            if (Val == 0)
            {

                NextPage();
                return;
            }
            if (Val == 1)
            {
                PrevPage();

            }
        }



    }





    public void NextPage()
    {
        if (currentPageID < totalPagesCounter)
        {
            currentPageID++;
            LoadPage();
        }
    }

    public void PrevPage()
    {
        if (currentPageID > 1)
        {
            currentPageID--;
            LoadPage();
        }
    }


    // Update is called once per frame
    void Update()
    {
        UpdateLayout();
        if (IsCounted == false)
        {
            // On the first frame CountAter drops from 5 to 4, which is above zero, so the pages
            // are counted then and IsCounted blocks any later count.
            CountAter--;
            if (CountAter > 0)
            {
                IsCounted = true;
                CountAllPages();
            }
        }

    }



    private void firstTimeHide()
    {
        Contaner_Portrate_CurrentPageImage.gameObject.SetActive(_windows);
        Contaner_LandSceap_CurrentPageImage.gameObject.SetActive(!_windows);
    }

    private void UpdateLayout()
    {
        if (_windows == true)
        {
            return;
        }
        // Mobile only: this is worked out again every frame, so rotating the device swaps between
        // the portrait and landscape containers.
        _portrate = (Screen.width < Screen.height);

        Contaner_Portrate_CurrentPageImage.gameObject.SetActive(_portrate || (_windows));
        Contaner_LandSceap_CurrentPageImage.gameObject.SetActive(!_portrate && (!_windows));
    }
}
