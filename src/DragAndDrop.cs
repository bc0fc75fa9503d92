/*
 * Lets a UI element be dragged across its canvas while taking the app out of free drawing.
 * Starting a drag hides the free-draw plane through freedrawEnables. Each drag step also moves the
 * element by the pointer delta and selects the straight-line tool in both the toggle group and
 * DrawShape. The remaining pointer callbacks only log.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragAndDrop: MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    , IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private Canvas canvas;
    private RectTransform rectTransform;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform> ();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("Pointer BeginDrag");
        _freedrawEnables.DisapleFreeDraw();
    }

    public void OnDrag (PointerEventData eventData)
    {
        Debug.Log("Pointer Drag");
        // Pointer deltas are in screen pixels; dividing by the canvas scale factor keeps the
        // element under the pointer on a scaled canvas.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
        _freedrawEnables.DisapleFreeDraw();
        SwitchToStarightLine();
    }

    public freedrawEnables _freedrawEnables;
    public DrawShape drawShape;
    public ToggleGroup toggleGroup;
    public Toggle StraighLineToggle;

    public void SwitchToStarightLine()
    {
        toggleGroup.SetAllTogglesOff(true);
        StraighLineToggle.isOn = true;
        drawShape.SetActiveDrawMod(1);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("Pointer EndDrag");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("Pointer Down");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("Pointer Up");
    }

    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log("Pointer OnDrop");
    }
}
