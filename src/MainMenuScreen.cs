/*
 * Main menu that turns button presses into scene loads. A button's index in StartBton or
 * EBStartBton is stored in iStaticVars as a folder ID, and then the InterActive or EBook scene
 * replaces this one. Start forces landscape, hides the loading sign and wires the buttons; every
 * load hides the button container and shows the loading sign first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuScreen : MonoBehaviour
{
    //---public references
    public GameObject BottonContaner;
    public Button[] StartBton;
    public Button[] EBStartBton;
    public RawImage LoadingSign;

    void Start()
    {
        OrientationModify.LandscapeLeft();
        Debug.Log("With name of the god");
        LoadingSign.gameObject.SetActive(false);
        BottonContaner.gameObject.SetActive(true);
        AddListener();
    }

    void AddListener()
    {
        for (int i = 0; i < StartBton.Length; i++)
        {
            // Each pass takes its own copy so each listener keeps its own index; without it every
            // closure would share i and load index StartBton.Length.
            int currentSceneIndex = i;
            StartBton[i].onClick.AddListener(delegate {
                load_EL_Scene(currentSceneIndex);
            });
        }

        for (int i = 0; i < EBStartBton.Length; i++)
        {
            int currentSceneIndex = i;
            EBStartBton[i].onClick.AddListener(delegate {
                load_EB_Scene(currentSceneIndex);
            });
        }
    }

    void Update()
    {

    }

    public void load_EL_Scene(int SceneID)
    {

        Debug.Log("working.............");
       
        BottonContaner.gameObject.SetActive(false);
        LoadingSign.gameObject.SetActive(true);

        // The zero-based button index becomes the folder ID, e.g. the third button stores "2", and
        // StartApp then reads from AppData/xml2.
        iStaticVars.CurrentXmlFolderID = SceneID.ToString();

       SceneManager.LoadScene("InterActive", LoadSceneMode.Single);
    }

    public void load_EB_Scene(int SceneID)
    {
        Debug.Log("working.............");

        OrientationModify.AutoRotation();

        BottonContaner.gameObject.SetActive(false);
        LoadingSign.gameObject.SetActive(true);

        iStaticVars.CurrenteBookFolderID = SceneID.ToString();

        SceneManager.LoadScene("EBook", LoadSceneMode.Single);
    }

    public void load_Scene_byName(string name)
    {
        Debug.Log("working.............");
        OrientationModify.AutoRotation();

        BottonContaner.gameObject.SetActive(false);
        LoadingSign.gameObject.SetActive(true);

        SceneManager.LoadScene(name, LoadSceneMode.Single);
    }

    public void CloseApp()
    {
        Application.Quit();
    }
}
