using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;


public class FixMyArabic : MonoBehaviour
{
	public bool ShowTashkeel = true;
	public bool UseHinduNumbers = true;
	public bool autoFix = true;
	public bool fixNewLine = true;
	/// <summary>
	/// Used only by FixTextManualNewLine, which inserts a line marker after every this many words.
	/// </summary>
	public int newLineAfterWordsCount = 13;
	//select to make the text fix when orientaion change
	public bool CheckForOrintationChage = true;
	public bool CheckForDimntionChage = true;
	/// <summary>
	/// Source of the raw text. It defaults to textTarget in Start, in which case the fixed output
	/// overwrites the source.
	/// </summary>
	public Text textToGetData;
	public GameObject PlaneToHideInputText;

	public GameObject SizeChanger;

	public Text textTarget;
	public bool CanHide = true;
	/// <summary>
	/// Last seen orientation, true for portrait, compared each frame in Update.
	/// </summary>
	bool prevOrintation;

	string[] FixedText = new string[30];
	string[] Holder = new string[5];
	/// <summary>
	/// Raw text last processed. The autoFix check in Update runs the fix again when the source
	/// differs from it.
	/// </summary>
	string StratedValue;
	string CachedTextForOrintaion;
	public bool iS_Arabic = false;
	/// <summary>
	/// Baseline sizeDelta of the target, reset each time a size change triggers a new fix.
	/// </summary>
	float OriginalTextWidth;
	float OriginalTextHeight;
	RectTransform TextRectTransform;
	float CurrentTextWidth;
	float CurrentTextHeight;

	string TextHolder;

	int startIndex;
	int endIndex;
	int length;
	int j;
    public bool ManualNewLine;
    // Use this for initialization
	void Start () {
		if (textTarget == null) 
		{
			textTarget = this.gameObject.GetComponent<Text>();
		}
		if (textToGetData == null)
		{
			textToGetData = textTarget;
		}
		if (CheckForOrintationChage == true || CheckForDimntionChage == true) 
		{
			autoFix = true;
		}
		TextRectTransform = textTarget.GetComponent<RectTransform>();

		FixMe();
		prevOrintation = CurrentOrintaionIsPortrate();
		GetOriginalTextBoxDim();
	}
	/// <summary>
	/// Checks the source again for Arabic letters and either fixes it into textTarget or, when
	/// CanHide is set, hides the target. With CanHide off, non-Arabic text leaves textTarget as it
	/// was.
	/// </summary>
	public void FixMe()
	{
		iS_Arabic = isArabicText.Check(textToGetData.text);
		if (isArabicText.Check(textToGetData.text))
		{
			textTarget.gameObject.SetActive(true);
			CachedTextForOrintaion = textToGetData.text;
			// Without line fixing the whole text is fixed in one call. Otherwise a coroutine
			// splits it into lines, by Unity's wrapping or, with ManualNewLine, by word count, and
			// does all its work before its first yield.
			if (fixNewLine == false)
			{
				textTarget.text = ArabicSupport.ArabicFixer.Fix(textToGetData.text, ShowTashkeel, UseHinduNumbers);
			} 
			else 
			{
                if (ManualNewLine == false)
                    StartCoroutine(FixText());
                else
                    StartCoroutine(FixTextManualNewLine());
            }
			// Recorded so that the autoFix check in Update treats this text as handled.
			StratedValue = textToGetData.text;
			if (PlaneToHideInputText != null)
			{
				PlaneToHideInputText.SetActive(true);
				// Resets the slider to 30 before hiding it, and throws if SizeChanger has no
				// Slider.
				SizeChanger.GetComponent<Slider>().value = 30;
				SizeChanger.SetActive(false);
			}
		}
		else
		{
			if (CanHide)
			{   
				Debug.Log("NOT Arabic Text.......");
				textTarget.gameObject.SetActive(false);
				if (PlaneToHideInputText != null)
				{
					PlaneToHideInputText.SetActive(false);
					SizeChanger.SetActive(true);
				}
			}
		}
	}
	void Update(){
		if (autoFix && StratedValue != textToGetData.text)
		{
			FixMe();
		}
		if (CheckForOrintationChage && prevOrintation != CurrentOrintaionIsPortrate())
		{
			Debug.Log("Arabic Text Layout has changed");
			prevOrintation = CurrentOrintaionIsPortrate();
			textTarget.text = CachedTextForOrintaion;
			FixMe();
		}
		if (CheckForDimntionChage)
		{
			GetCurrentTextBoxDim();
			// sizeDelta equals the rect's size only when its anchors meet, so with stretched
			// anchors this tracks offsets rather than the visible size.
			if (CurrentTextWidth != OriginalTextWidth || CurrentTextHeight!= OriginalTextHeight)
			{
				GetOriginalTextBoxDim();
				textTarget.text = CachedTextForOrintaion;
				FixMe();
			}
		}
		// Runs last, so an empty source leaves the target empty even after the checks above.
		if (textToGetData.text.Length == 0)
		{
			textTarget.text = "";
		}
	}

	/// <summary>
	/// A square screen counts as landscape.
	/// </summary>
	bool CurrentOrintaionIsPortrate()
	{
		if (UnityEngine.Screen.width < UnityEngine.Screen.height)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	void GetOriginalTextBoxDim()
	{
		OriginalTextWidth = TextRectTransform.sizeDelta.x;
		OriginalTextHeight = TextRectTransform.sizeDelta.y;
	}
	void GetCurrentTextBoxDim()
	{
		CurrentTextWidth = TextRectTransform.sizeDelta.x;
		CurrentTextHeight = TextRectTransform.sizeDelta.y;
	}


    /// <summary>
    /// Splits lines by measurement: the words are reversed across the whole text, written to
    /// textTarget so Unity wraps them at the box width, read back line by line, and each line's
    /// words are reversed again. For words a b c d wrapping two per line, the reversed "d c b a"
    /// wraps to "d c " and "b a", which become " c d" and "a b", joined by newlines.
    /// </summary>
    IEnumerator FixText()
    {
        string[] wordsArr = ArabicSupport.ArabicFixer.Fix(textToGetData.text, ShowTashkeel, UseHinduNumbers).Split(' ');
        EhoText(wordsArr, "Step1");

        Array.Reverse(wordsArr);
        EhoText(wordsArr, "Step2");
        textTarget.text = ArrayToString(wordsArr, " ");
        EhoText(textTarget.text, "Step3");

        //text seperated by words and newlines, make a string[] array where \n is a new index
        string[] linesArr = getArrayWithNewLine(textTarget);

        for (int i = 0; i < linesArr.Length; i++)
        {
            string[] newLinesWords = linesArr[i].Split(' ');
            Array.Reverse(newLinesWords);
            linesArr[i] = ArrayToString(newLinesWords, " ");
        }
        EhoText(linesArr, "Step4");

        string results = ArrayToString(linesArr, "\n");
        EhoText(results, "Step5");
        textTarget.text = results;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Splits lines by count instead of measurement, so the line breaks follow
    /// newLineAfterWordsCount whatever the box width.
    /// </summary>
    IEnumerator FixTextManualNewLine()
    {
        string[] wordsArr = ArabicSupport.ArabicFixer.Fix(textToGetData.text, ShowTashkeel, UseHinduNumbers).Split(' ');
        EhoText(wordsArr, "Step1 Fix Arabic Char");

        Array.Reverse(wordsArr);
        EhoText(wordsArr, "Step2 Reverse words on all string");
        var list = wordsArr.ToList();
        // Inserts "$$" markers, later split into lines; each step passes the marker just inserted.
        for (int i = newLineAfterWordsCount; i < list.Count; i = i + newLineAfterWordsCount + 1)
        {
            // With a count of 2 and five reversed words e d c b a, markers go in at index 2 and
            // then 5, giving e d $$ c b $$ a, and the next index, 8, is past the end. When the
            // word total is a multiple of the count, no marker is added at the end.
            list.Insert(i, "$$");
        }

        EhoText(list.ToArray(), "Step3 Add new lines");
        // The joined string "e d $$ c b $$ a" splits into "e d ", " c b " and " a", each keeping
        // the spaces around the markers.
        string[] linesArr = String.Join(" ", list.ToArray()).Split(new string[] { "$$" }, StringSplitOptions.None);

        for (int i = 0; i < linesArr.Length; i++)
        {
            string[] newLinesWords = linesArr[i].Split(' ');
            Array.Reverse(newLinesWords);
            linesArr[i] = ArrayToString(newLinesWords, " ");
        }
        EhoText(linesArr, "Step4 Reverse words in each line");

        // Lines are joined with a space and CR LF. Regex.Unescape then turns backslash escapes in
        // the text, such as a typed \n, into their characters.
        string results = ArrayToString(linesArr, " \r\n");
        EhoText(results, "Step5 Final results");
        textTarget.text = Regex.Unescape(results);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Canvas.ForceUpdateCanvases makes cachedTextGenerator reflect the text assigned in the same
    /// frame. Each line runs from its startCharIdx to the next line's start, or to the end of the
    /// text for the last line, so the space at a wrap stays with the earlier line.
    /// </summary>
    string[] getArrayWithNewLine(Text myText)
    {
        Canvas.ForceUpdateCanvases();
        string[] text_lines = new string[myText.cachedTextGenerator.lines.Count];
        for (int i = 0; i < myText.cachedTextGenerator.lines.Count; i++)
        {
            int startCharIdx = myText.cachedTextGenerator.lines[i].startCharIdx;
            int endCharIdx = (i == myText.cachedTextGenerator.lines.Count - 1) ? myText.text.Length : myText.cachedTextGenerator.lines[i + 1].startCharIdx;
            int length = endCharIdx - startCharIdx;
            text_lines[i] = myText.text.Substring(startCharIdx, length);
        }
        return text_lines;
    }

    string ArrayToString(string[] arr, string joinChar)
    {
        return string.Join(joinChar, arr);
    }

    /// <summary>
    /// Forwards each element, but the string overload has an empty body, so these labelled step
    /// traces produce no output.
    /// </summary>
    void EhoText(string[] strArr, string Lable)
    {
        for (int i = 0; i < strArr.Length; i++)
        {
            EhoText(strArr[i], Lable);
        }
    }

    void EhoText(string str, string Lable)
    {
    }

}
