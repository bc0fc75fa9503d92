using UnityEngine;
using UnityEngine.UI;

public class GetValueFromInput : MonoBehaviour {

    public InputField InputField;
    public Text text;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies every frame, so an empty input also empties text.
		text.text = InputField.text;
	}
}
