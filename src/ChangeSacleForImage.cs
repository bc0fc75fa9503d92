/*
 * Scales the attached UI element uniformly to the screen at start and on each later updateScale
 * call: portrait screens by height against 768 pixels, others by width against 1366, both times
 * 0.77.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSacleForImage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        updateScale();
    }

    public void updateScale()
    {
        RectTransform rt = GetComponent<RectTransform>();
        if (rt == null)
        {
            return;
        }
        
        if (Screen.height > Screen.width)
        {
            Debug.Log("Screen Screen.width : "+ Screen.height);
            // A 1536-pixel-tall portrait screen gives 1536 * 0.77 / 768 = 1.54.
            float y_Scal = Screen.height * 0.77f / 768;
            Debug.Log("Screen y_Scal : " + y_Scal);
            transform.localScale = new Vector3(y_Scal, y_Scal, 1);
        }
        else
        {
            Debug.Log("Screen Screen.width : " + Screen.width);
            float x_Scal = Screen.width * 0.77f / 1366;
            Debug.Log("Screen X_Scal : " + x_Scal);
            transform.localScale = new Vector3(x_Scal, x_Scal, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
      
    }
}
