/*
 * When a drag on this object ends, passes the horizontal scrollbar's value and size and the
 * vertical scrollbar's size to Ebook.DragingCase, which decides whether the drag turns a page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnStopDragHorizontal : MonoBehaviour, IEndDragHandler
{
    public Ebook _Ebook;

    public Scrollbar Hscrollbar;
    public Scrollbar Vscrollbar;


    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }




    public void OnEndDrag(PointerEventData data)
    {
        Debug.Log("Stopped dragging " + gameObject.name + " @: " + Hscrollbar.value.ToString() +" :--: "+ Hscrollbar.size.ToString() + " V Displace: " + Vscrollbar.size.ToString());
        _Ebook.DragingCase(Hscrollbar.value,Hscrollbar.size,Vscrollbar.size);
    }



}
