/*
 * Handles begin-drag, drag, end-drag and scroll events on this object and marks each one as used.
 * The object therefore takes these events itself instead of letting them reach a handler higher in
 * the hierarchy, such as an enclosing scroll view.
 */
using UnityEngine;
using UnityEngine.EventSystems;





public class UiConsumeDragEvents : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
    // Unity Methods

    void Start()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        eventData.Use();
    }

    public void OnDrag(PointerEventData eventData)
    {
        eventData.Use();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        eventData.Use();
    }

    public void OnScroll(PointerEventData eventData)
    {
        eventData.Use();
    }
}
