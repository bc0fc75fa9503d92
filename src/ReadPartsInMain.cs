/*
 * Fills a UI label from the text asset Resources/AppData/<textFilename>, or hides this object when
 * the file reads "false" in any letter case.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadPartsInMain : MonoBehaviour
{
    public string textFilename = "name_p1";
    public Text TextToChange;

    // Use this for initialization
    void Start()
    {
        try
        {
            // A missing asset makes the cast yield null and ToString throw; the empty catch then
            // leaves object and label untouched.
            string tempText = (Resources.Load("AppData/" + textFilename) as TextAsset).ToString();
            if (tempText.ToLower() == "false")
            {
                gameObject.SetActive(false);
            }
            else
            {

                Text labelText;
                if (TextToChange == null)
                {
                    // Without an assigned Text, this object needs a child named "Text".
                    labelText = gameObject.transform.Find("Text").GetComponent<Text>();
                }
                else
                {
                    labelText = TextToChange;
                }
                labelText.text = tempText;
            }


        }
        catch (System.Exception)
        {
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
