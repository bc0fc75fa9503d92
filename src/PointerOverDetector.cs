/*
 * Tracks in IsMousOver whether the pointer is inside this UI element, set true on enter and false
 * on exit by the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerOverDetector : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool IsMousOver;
    public void OnPointerEnter(PointerEventData eventData)
    {
        IsMousOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsMousOver = false;
    }
}
