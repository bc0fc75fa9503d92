using UnityEngine;

public class ScreenDim : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// -1 equals SleepTimeout.NeverSleep, which keeps the screen awake while this object
		// exists.
		Screen.sleepTimeout = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
