/*
 * Switches the screen between free drawing and shape drawing. EnableFreeDraw hides the shape
 * plane's RawImage, turns on the free-draw plane's collider and shows the eraser toggle in place
 * of undo; DisapleFreeDraw reverses each step. DrawShape calls one of the two every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class freedrawEnables : MonoBehaviour
{

    public GameObject freeDrawPlane;
    public GameObject OtherDrawPlane;
    public Toggle EraserToogle;
    public GameObject EraserRawImage;
    public GameObject UndoGameObgect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the eraser image exactly while the eraser toggle is on.
    /// </summary>
    public void ShowHideEraserRawImage()
    {
        EraserRawImage.SetActive(EraserToogle.isOn);

    }
    public void EnableFreeDraw()
    {
        OtherDrawPlane.GetComponent<RawImage>().enabled = false;
        freeDrawPlane.GetComponent<BoxCollider2D>().enabled = true;
        EraserToogle.gameObject.SetActive(true);
        UndoGameObgect.gameObject.SetActive(false);
    }
    public void DisapleFreeDraw()
    {
        OtherDrawPlane.GetComponent<RawImage>().enabled = true;
        freeDrawPlane.GetComponent<BoxCollider2D>().enabled = false;
        EraserToogle.gameObject.SetActive(false);
        UndoGameObgect.gameObject.SetActive(true);
    }
}
