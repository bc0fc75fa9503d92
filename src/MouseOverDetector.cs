using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOverDetector : MonoBehaviour , IPointerEnterHandler,IPointerExitHandler
{
    /// <summary>
    /// Follows EventSystem enter and exit; DrawShape starts drawing only while this is true.
    /// </summary>
    public bool isOver;
    // Start is called before the first frame update
    void Start()
    {
        // Project-wide physics setting: from here on every raycast also hits trigger colliders.
        Physics.queriesHitTriggers = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Mouse enter");
        isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("Mouse exit");
        isOver = false;
    }
}
