using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;

/// <summary>
/// Draws the stroke traced over a letter: each pointer position of a drag becomes a point of the
/// UILineRenderer on this item. ReStart clears it, so the letter is traced afresh.
/// </summary>
public class TraceMe : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    private UILineRenderer Stroke;
    private List<Vector2> StrokePoints = new List<Vector2>();

    void Awake()
    {
        Stroke = GetComponent<UILineRenderer>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AddPoint(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        AddPoint(eventData.position);
    }

    void AddPoint(Vector2 ScreenPoint)
    {
        // Points are kept relative to the letter, as the line is drawn in its space.
        StrokePoints.Add(ScreenPoint - (Vector2)transform.position);
        Stroke.Points = StrokePoints.ToArray();
    }

    public void ReStart()
    {
        StrokePoints.Clear();
        Stroke.Points = new Vector2[0];
    }
}
