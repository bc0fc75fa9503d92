/*
 * Holds the current fill colour and opens or closes the colour picker panels when its label is
 * clicked. Every frame it copies that colour, the alpha slider value and the size slider value
 * onto FreeDraw.Drawable's pen and rebuilds the brush. The pen alpha is 0 while the eraser toggle
 * is on. DrawShape reads the colour only on demand, through UpdateCurrentColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickerHandler : MonoBehaviour
{
    public Color CurrentColer;
    public bool OpenCase;
    public bool RecentClied;
    public bool ShowHexIputColer;

    public GameObject ColorField_GO;
    public GameObject ColorLabel_GO;
    public GameObject InputHexColerField_GO;
    public GameObject HSVField_GO;
    public GameObject Sliders_GO;
    public GameObject Presets_GO;
    public Image ColorPicer_BG;
    public Image FillColoer_IMG;

    public Color CurrentActiveColor;

    public SizeHandeler Size_Slider;
    public SizeHandeler Alpha_Slider;


    public Toggle ToggleEraser;
    // Start is called before the first frame update
    void Start()
    {
        // Set true so the toggle just below flips it to false, leaving the picker closed at start.
        OpenCase = true;
        FillColoer_IMG.color = new Color(1,0,0f,1f);
        OpenCloseColoerPicker();
        InputHexColerField_GO.SetActive(ShowHexIputColer);
        ColorLabel_GO.GetComponent<Button>().onClick.AddListener(() => OpenCloseColoerPicker());
        UpdateCurrentColor();
    }

    void OpenCloseColoerPicker()
    {
        OpenCase = !OpenCase;
        HSVField_GO.SetActive(OpenCase);
        Sliders_GO.SetActive(OpenCase);
        Presets_GO.SetActive(OpenCase);
        if(OpenCase)
        {
           ColorPicer_BG.color = new Color32(255, 255, 225, 100);
        } else
        {
            ColorPicer_BG.color = new Color32(255, 255, 225, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {

        FreeDraw.Drawable.Pen_Colour = FillColoer_IMG.color;
        if(!ToggleEraser.isOn)
        {
            // Size values run 0 to 10, giving alpha 0 to 1; pen width is one less than the size.
            FreeDraw.Drawable.Pen_Colour.a = (float)Alpha_Slider.CurrentSize/10;
        }
        else
        {
            FreeDraw.Drawable.Pen_Colour.a = 0;
        }
        FreeDraw.Drawable.Pen_Width = Size_Slider.CurrentSize -1;
        FreeDraw.Drawable.drawable.SetPenBrush();
    }

    public void UpdateCurrentColor()
    {
        CurrentActiveColor = FillColoer_IMG.color;
        Debug.Log("CurrentActiveColor: " + CurrentActiveColor);
    }
    
}
