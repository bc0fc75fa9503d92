/*
 * Picks the tracing board from two text assets and stores the choice in iStaticVars, where
 * TraceBoardControler reads it in its Start. The file named by readPartsInMain.textFilename sets
 * the language. This object's own file picks letters, numbers ("false") or French ("fr").
 */
using UnityEngine;
using UnityEngine.UI;

public class TraceBoardSetLang : MonoBehaviour
{
    public string textFilename;
    public ReadPartsInMain readPartsInMain;

    private string lang = "en";
    private bool is_Alpha = true;


    // Use this for initialization
    void Start()
    {
        ReadLang();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReadLang()
    {
        /////----Read Language
        try
        {
            // If this file reads "false" or fails to load, lang keeps its default "en".
            string langTxt = (Resources.Load("AppData/" + readPartsInMain.textFilename) as TextAsset).ToString();
            if(langTxt.ToLower() != "false")
            {
                // Text that isArabicText.Check finds to be Arabic picks Arabic; anything else counts as
                // English.
                if (isArabicText.Check(langTxt))
                {
                    lang = "ar";
                }
                else
                {
                    lang = "en";
                }
            }
            Debug.Log("TraceBoard lang: " + lang);
        }
        catch (System.Exception)
        {
        }

        ///////----Read isAlpha
        try
        {
            // If this file is missing, the catch leaves iStaticVars unchanged.
            string tempText = (Resources.Load("AppData/" + textFilename) as TextAsset).ToString();
            is_Alpha = tempText.ToLower() != "false";
            
            // Branch order settles overlaps: "fr" also counts as alpha, so Arabic text with "fr"
            // still lands on board 0 with 28 letters, while non-Arabic with "fr" skips the second
            // branch and reaches board 2. Number boards use 10 items.
            if(lang == "ar" && is_Alpha)
            {
                iStaticVars.TraceBoardLangID = "0";
                iStaticVars.CurrentTraceCount = 28;
            }else if(lang != "ar" && is_Alpha && tempText.ToLower() != "fr")
            {
                iStaticVars.TraceBoardLangID = "1";
                iStaticVars.CurrentTraceCount = 26;
            }else if(tempText.ToLower() == "fr")
            {
                iStaticVars.TraceBoardLangID = "2";
                iStaticVars.CurrentTraceCount = 26;
            }
            else if (lang == "ar" && !is_Alpha)
            {
                iStaticVars.TraceBoardLangID = "3";
                iStaticVars.CurrentTraceCount = 10;
            }
            else if (lang != "ar" && !is_Alpha)
            {
                iStaticVars.TraceBoardLangID = "4";
                iStaticVars.CurrentTraceCount = 10;
            }
            Debug.Log("TraceBoard is_Alpha: " + is_Alpha);
            Debug.Log("TraceBoard ID: " + iStaticVars.TraceBoardLangID);
        }
        catch (System.Exception)
        {
        }

        
    }



    


}
