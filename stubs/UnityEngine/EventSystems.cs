// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem, pointer data and handler interfaces.

namespace UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public abstract class UIBehaviour : MonoBehaviour
{
    protected virtual void Awake() { }
    protected virtual void OnEnable() { }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }
    public virtual bool IsActive() => isActiveAndEnabled;
}

public class EventSystem : UIBehaviour
{
    static EventSystem m_Current;
    // The scene's event system; one is made when the scene has none.
    public static EventSystem current
    {
        get => m_Current ? m_Current : (m_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>());
        set => m_Current = value;
    }
    protected override void OnEnable() { if (!m_Current) m_Current = this; }

    public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
    // True when the finger (any one for -1) is over a raycast target of an active canvas.
    public bool IsPointerOverGameObject(int pointerId)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var t = Input.GetTouch(i);
            if (pointerId < 0 || t.fingerId == pointerId) return UI.Graphic.Over(t.position);
        }
        return false;
    }
}

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem) { }
    public bool used { get; private set; }
    public void Use() { used = true; }
}

public class PointerEventData : BaseEventData
{
    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    public int pointerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 delta { get; set; }
}

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
