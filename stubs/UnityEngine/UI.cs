// Stand-in for UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Slider, ScrollRect, RectMask2D, LayoutRebuilder.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public abstract class Graphic : UIBehaviour
{
    public virtual Color color { get; set; } = Color.white;
    public virtual bool raycastTarget { get; set; } = true;
    public RectTransform rectTransform => (RectTransform)transform;
    public Canvas canvas => GetComponentInParent<Canvas>();

    internal static bool Over(Vector2 p) => Hit(p) != null;
    // The object of the topmost (last drawn) raycast target under the point.
    internal static GameObject Hit(Vector2 p)
    {
        GameObject top = null;
        // CanvasGroup and RectMask2D are not consulted, where Unity's raycaster skips graphics
        // under a group that blocks raycasts off or outside a mask.
        foreach (var go in Engine.Scene())
            foreach (var c in go.comps)
                if (c is Graphic g && !g.destroyed && g.raycastTarget && g.isActiveAndEnabled && g.canvas is Canvas cv && cv.isActiveAndEnabled
                    && g.rectTransform.ScreenRect().Contains(p)) top = go;
        return top;
    }
}

public abstract class MaskableGraphic : Graphic { }

public class Image : MaskableGraphic
{
    public enum Type { Filled = 3 }
    Sprite m_Override;
    float m_Fill = 1;
    public Sprite sprite { get; set; }
    public Sprite overrideSprite { get => m_Override ? m_Override : sprite; set => m_Override = value; }
    public Type type { get; set; }
    public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
}

public class Text : MaskableGraphic
{
    public virtual string text { get; set; } = "";
}

public class Selectable : UIBehaviour
{
    public bool interactable { get; set; } = true;
    // Enabled canvas groups on the way up to the root may turn it off.
    public virtual bool IsInteractable()
    {
        for (var t = transform; t != null; t = t.parent)
            foreach (var g in t.GetComponents<CanvasGroup>())
                if (g.enabled && !g.interactable) return false;
        return interactable;
    }
    public virtual void OnPointerEnter(PointerEventData eventData) { }
    public virtual void OnPointerExit(PointerEventData eventData) { }
}

public class Button : Selectable, IPointerClickHandler
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }
    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    /// <summary>
    /// Any pointer button clicks here, where Unity's Button answers only the left one.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
}

public class Slider : Selectable
{
    [Serializable] public class SliderEvent : UnityEvent<float> { }
    float m_Value;
    public SliderEvent onValueChanged { get; set; } = new SliderEvent();
    public float maxValue { get; set; } = 1;
    public bool wholeNumbers { get; set; }
    public float value
    {
        get => m_Value;
        set
        {
            var v = Mathf.Clamp(value, 0, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }
}

// Normalized positions are kept as values; a change moves the content by that share of what
// sticks out of the view.
public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
{
    Vector2 m_Pos = new Vector2(0, 1), m_DragFrom, m_PosFrom;
    public RectTransform content { get; set; }
    public float verticalNormalizedPosition { get => m_Pos.y; set => normalizedPosition = new Vector2(m_Pos.x, value); }
    public Vector2 normalizedPosition
    {
        get => m_Pos;
        set
        {
            var d = value - m_Pos;
            m_Pos = value;
            if (content) content.anchoredPosition -= Vector2.Scale(d, Over);
        }
    }
    Vector2 Over => Vector2.Max(Vector2.zero, content.rect.size - ((RectTransform)transform).rect.size);
    public void OnBeginDrag(PointerEventData e) { m_DragFrom = e.position; m_PosFrom = m_Pos; }
    // The content follows the finger from where the drag began, held within its bounds.
    public void OnDrag(PointerEventData e)
    {
        Vector2 d = e.position - m_DragFrom, over = Over;
        normalizedPosition = new Vector2(Follow(m_PosFrom.x, d.x, over.x), Follow(m_PosFrom.y, d.y, over.y));
    }
    /// <summary>
    /// Clamping stops the content at its bounds, where Unity's default Elastic movement lets it
    /// stretch past and spring back.
    /// </summary>
    static float Follow(float from, float d, float over) => over > 0 ? Mathf.Clamp01(from - d / over) : from;
}

public class RectMask2D : UIBehaviour { }

public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
public interface ILayoutSelfController : ILayoutController { }

// Marked rects have their layout controllers run once, after LateUpdate.
public static class LayoutRebuilder
{
    internal static readonly List<RectTransform> marked = new List<RectTransform>();
    public static void MarkLayoutForRebuild(RectTransform rect) { if (!marked.Contains(rect)) marked.Add(rect); }
    internal static void Run()
    {
        var l = marked.ToArray();
        marked.Clear();
        foreach (var r in l) if (r) Rebuild(r);
    }
    static void Rebuild(RectTransform r)
    {
        foreach (var c in r.GetComponents<ILayoutController>())
            if (c is Behaviour b && b.isActiveAndEnabled) { c.SetLayoutHorizontal(); c.SetLayoutVertical(); }
    }
}
