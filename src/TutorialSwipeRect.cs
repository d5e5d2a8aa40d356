/*
 * Selectable image area that re-raises pointer enter and exit as events. The overrides skip the
 * base Selectable handling, so hovering does not change its selection state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialSwipeRect : Selectable {
    public RectTransform Rect;
    public Image ImageRef;

    public event GameEvent<PointerEventData> PointerEnter;
    public event GameEvent<PointerEventData> PointerExit;

    public override void OnPointerEnter(PointerEventData eventData) {
        if (PointerEnter != null) {
            PointerEnter(eventData);
        }
    }

    public override void OnPointerExit(PointerEventData eventData) {
        if (PointerExit != null) {
            PointerExit(eventData);
        }
    }
}
