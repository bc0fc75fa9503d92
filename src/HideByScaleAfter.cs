/*
 * Shows a target UI object at scale 1, then hides it by scaling it to zero after a number of
 * frames and shows OtherButtonToShow in its place. Show and Hide always switch the two objects in
 * opposite directions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class HideByScaleAfter : MonoBehaviour
{
    public bool notFiredYet = true;
    private int _hideafterFrame;


    public GameObject target; //The AndroidMSG
    public GameObject OtherButtonToShow; // The Label

    //-----------------
    // UI-PANEL will be set on inspector
    //------------------

    void Start()
    {
        if (target == null)
        {
            target = gameObject;
        }

        
        ShowAndHideAfter();

    }
        

    /// <summary>
    /// The count is in frames, not seconds: the default of 3000 is about 50 seconds at 60 frames
    /// per second.
    /// </summary>
    public void ShowAndHideAfter(int hideafterFrame = 3000)
    {
        _hideafterFrame = hideafterFrame;

        notFiredYet = true;
        Show();
    }

    void Hide()
    {

        target.GetComponent<RectTransform>().localScale = new Vector3(0, 0);
        if (OtherButtonToShow != null)
        {
            OtherButtonToShow.SetActive(true);
        }
    }

    void Show()
    {
        target.GetComponent<RectTransform>().localScale = new Vector3(1, 1);
        if (OtherButtonToShow != null)
        {
            OtherButtonToShow.SetActive(false);
        }

    }

    void Update()
    {
        if (notFiredYet == true)
        { 
        // Frames count down only while the target is at full scale, so a hidden target pauses the
        // timer. The target hides on the frame where the count reaches exactly zero.
        if (IsGameObgetShowen())
        {
            _hideafterFrame--;
        }

        if (IsGameObgetShowen() == true && _hideafterFrame == 0)
        {
            notFiredYet = false;
            Hide();
        }
    }

    }
    bool IsGameObgetShowen()
    {
        return (target.GetComponent<RectTransform>().localScale.x == 1);
    }




}
