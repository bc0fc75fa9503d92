/*
 * Shows or hides a UI object by setting its scale to 1 or 0, using its own object when no target
 * is set. ShowOrHide treats a scale x of exactly 0 as hidden.
 */
using UnityEngine;


public class ShowHideBySize : MonoBehaviour {

	public GameObject _target;

	// Use this for initialization
	void Start () 
	{
		if (_target == null)
		{
			_target=gameObject;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void Show()
	{
		        _target.GetComponent<RectTransform>().localScale=new Vector3( 1,1,1);
	}

	public void Hide()
	{
		        _target.GetComponent<RectTransform>().localScale=new Vector3( 0,0);
	}

	public void ShowOrHide()
	{

		if (_target.GetComponent<RectTransform>().localScale.x==0)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
}
