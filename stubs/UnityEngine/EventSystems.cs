// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (with the touch input module's press, drag and release), pointer data and handler interfaces.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public abstract class UIBehaviour : MonoBehaviour
{
    protected virtual void OnEnable() { }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    public virtual bool IsActive() => isActiveAndEnabled;
}

public class EventSystem : UIBehaviour
{
    static EventSystem m_Current;
    // The scene's event system; one is made when the scene has none.
    public static EventSystem current => m_Current ? m_Current : (m_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>());
    protected override void OnEnable() { if (!m_Current) m_Current = this; }

    // The touch input module's part, run before Update: a finger going down on a UI object
    // presses it, its moves drag it and lifting releases it (handlers found up the hierarchy).
    internal static readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();
    // Where each pressed finger went down, until its first move begins a drag from there.
    internal static readonly Dictionary<int, Vector2> pressedAt = new Dictionary<int, Vector2>();
    internal static void Process()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var t = Input.GetTouch(i);
            var e = new PointerEventData(null) { position = t.position };
            if (t.phase == TouchPhase.Began && UI.Graphic.Hit(t.position) is GameObject go)
            {
                pressed[t.fingerId] = go;
                pressedAt[t.fingerId] = t.position;
                Execute<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            }
            else if (pressed.TryGetValue(t.fingerId, out var p))
            {
                if (t.phase == TouchPhase.Moved)
                {
                    if (pressedAt.Remove(t.fingerId, out var at)) Execute<IBeginDragHandler>(p, h => h.OnBeginDrag(new PointerEventData(null) { position = at }));
                    Execute<IDragHandler>(p, h => h.OnDrag(e));
                }
                else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    pressed.Remove(t.fingerId);
                    Execute<IPointerUpHandler>(p, h => h.OnPointerUp(e));
                    if (!pressedAt.Remove(t.fingerId)) Execute<IEndDragHandler>(p, h => h.OnEndDrag(e));
                }
            }
        }
    }

    static void Execute<T>(GameObject go, Action<T> call) where T : class
    {
        for (var tr = go.transform; tr != null; tr = tr.parent)
            foreach (var c in tr.gameObject.comps.ToArray())
                if (c is T h && c is Behaviour b && b.isActiveAndEnabled)
                {
                    try { call(h); }
                    catch (Exception ex) { Debug.LogException(ex); }
                    return;
                }
    }

    // True when the first finger is over a raycast target of an active canvas.
    public bool IsPointerOverGameObject() => Input.touchCount > 0 && UI.Graphic.Over(Input.GetTouch(0).position);
}

public class PointerEventData
{
    public PointerEventData(EventSystem eventSystem) { }
    public void Use() { }
    public Vector2 position { get; set; }
}

public interface IEventSystemHandler { }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
