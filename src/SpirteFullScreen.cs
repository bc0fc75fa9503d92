using UnityEngine;

public class SpirteFullScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        Debug.Log("Screen Width : " + Screen.width);

        // Integer halves of the screen size at near-clip-plane depth centre the sprite, e.g. width
        // 1081 gives 540.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
        // Queue 5000 draws after the standard queues; .material gives this renderer its own copy.
        GetComponent<SpriteRenderer>().material.renderQueue = 5000;

    }

    public void ResizeSpriteToScreen()
    {
       
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
