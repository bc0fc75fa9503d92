/*
 * Shows one tracing board, and one letter on it, at a time. Start reads the board ID and letter
 * count that TraceBoardSetLang stored in iStaticVars, shows only the matching title, instantiates
 * the board through _InstantiateResources and shows the current letter. NextLetter and PrevLetter
 * step the one-based letter ID with wrap-around. Each change or repeat re-runs HideOtherLetters.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraceBoardControler : MonoBehaviour
{
    public Button RepeateButton;
    public Text[] Titels;

    public int currentBoardID = 1;
    public int CurrentLetterID = 1;
    private string BoardPerfex_name = "ItemTrace";
    private GameObject CurrentBoard;
    private TraceMe CurrentTraceMe;
    
    public int CurrentTraceCount = 26;


    // Use this for initialization
    void Start()
    {
        // TraceBoardLangID holds a number string, "0" to "4" when TraceBoardSetLang sets it; that
        // number also selects which entry of Titels stays visible.
        currentBoardID = int.Parse(iStaticVars.TraceBoardLangID);
        CurrentTraceCount = iStaticVars.CurrentTraceCount;
        Debug.Log("currentBoardID: " + currentBoardID);

        HideOtherTitels();
        InstantiateResourcesCurrentTraceBoard();
        HideOtherLetters();
        AddRepeateListener();
    }

    private void HideOtherTitels()
    {
        for (int i = 0; i < Titels.Length; i++)
        {
            Titels[i].gameObject.SetActive(i == currentBoardID);
        }
    }

    private void AddRepeateListener()
    {
        RepeateButton.onClick.AddListener(delegate
        {
            RepeateTrace();

        });
    }

    public InstantiateResources _InstantiateResources;
    private void InstantiateResourcesCurrentTraceBoard()
    {
        _InstantiateResources.PrefAppName = currentBoardID.ToString();
        _InstantiateResources.InstantiateObj();
        CurrentBoard = _InstantiateResources.IGammeObject;
    }


    void RepeateTrace()
    {
        Debug.Log("You Click Repeate Trace");
        HideOtherLetters();
    }

    void HideOtherLetters()
    {
        try
        {
            foreach (Transform child in CurrentBoard.transform)
            {
                // Children are named ItemTrace plus their letter number, e.g. ItemTrace5 is letter
                // 5. A name that doesn't parse throws, and the catch ends the loop there, leaving
                // later children as they were.
                int childLetterID = int.Parse(child.name.Replace(BoardPerfex_name, ""));
                child.gameObject.SetActive(childLetterID == CurrentLetterID);
                CurrentTraceMe = child.gameObject.GetComponent<TraceMe>();
                // ReStart runs on every child, shown or hidden, which is how the repeat button
                // resets the trace.
                CurrentTraceMe.ReStart();
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Can't hide other");
        }
    }


    public void ChangeCurrentLetter()
    {

        HideOtherLetters();
    }

    public void NextLetter()
    {
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);
        if (CurrentLetterID < CurrentTraceCount)
        {
            CurrentLetterID++;
        }
        else
        {
            // Wraps around: with 26 letters, Next from 26 goes to 1, and Previous from 1 goes to
            // 26.
            CurrentLetterID = 1;
        }
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);
        ChangeCurrentLetter();
    }

    public void PrevLetter()
    {
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);
        if (CurrentLetterID > 1)
        {
            CurrentLetterID--;
        }
        else
        {
            CurrentLetterID = CurrentTraceCount;
        }
        Debug.Log("XXXXXXXXXXXXXFFFFFFFFFFFFF:" + CurrentLetterID + "_" + CurrentTraceCount);
        ChangeCurrentLetter();
    }




    // Update is called once per frame
    void Update()
    {

    }
}
