/*
 * Moves a UI element to the left edge, right edge or centre of its parent by rewriting its
 * RectTransform anchors and pivot, keeping it stretched to full height. Start caches the
 * RectTransform, so the three methods work only after Start has run.
 */
using UnityEngine;

public class FloatLeftRightMid : MonoBehaviour
{

    RectTransform  rectTransform;

	void Start () 
	{
        rectTransform=transform.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update () 
	{
		
	}


    public void ToLeft()
    {
        rectTransform.anchorMin = new Vector2(0, 0);
        rectTransform.anchorMax = new Vector2(0, 1);
        rectTransform.pivot = new Vector2(0, 0.5f);
        Debug.Log("ToLeft");
    }
    public void ToRight()
    {
        rectTransform.anchorMin = new Vector2(1, 0);
        rectTransform.anchorMax = new Vector2(1, 1);
        rectTransform.pivot = new Vector2(1, 0.5f);
        Debug.Log("ToRight");
    }
    public void ToCenter()
    {
        rectTransform.anchorMin = new Vector2(0.5f, 0);
        rectTransform.anchorMax = new Vector2(0.5f, 1);
        rectTransform.pivot = new Vector2(0.5f, 0.5f);
        Debug.Log("ToCenter");
    }

}
