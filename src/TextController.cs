using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    public InputField InputField;
    public Text text;
    public Slider Size_slider;

    public FixMyArabic fixMyArabic;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void changeTextSize()
    {
        // The slider value is truncated, e.g. 13.8 gives size 13.
        text.fontSize = (int)Size_slider.value;
    }

    public void ClearText()
    {
        InputField.Select();
        InputField.text = "";
    }

    public void CopyToClipBoard()
    {
        // Copies what was typed in the input field, not the displayed label.
        ClipboardExtension.CopyToClipboard(InputField.text);
    }
}
