/*
 * Returns to the scene named Main, calling OrientationModify.LandscapeLeft first and replacing all
 * loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class backtoMain : MonoBehaviour {

	private string MainSeneName  ="Main";
	
	void Start () {
	}
	void Update () {
		
	}
	
	public void load_Main_Scene()
	{
		Debug.Log("Back to main.............");
		OrientationModify.LandscapeLeft();
		SceneManager.LoadScene(MainSeneName,LoadSceneMode.Single);
	}
}
