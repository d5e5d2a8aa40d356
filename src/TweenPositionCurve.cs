using UnityEngine;

/// <summary>
/// While on, it bobs along Dir by the curve over each period, on top of wherever its owner puts
/// it.
/// </summary>
public class TweenPositionCurve : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical
    }

    public Direction Dir = Direction.Vertical;

    [SerializeField]
    private AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));

    [SerializeField]
    private float distance = 20f;

    [SerializeField]
    private float period = 1f;

    private float time;

    private Vector3 offset;

    public RectTransform Rect => transform as RectTransform;

    private void OnEnable()
    {
        time = 0f;
        offset = Vector3.zero;
    }

    private void Update()
    {
        time = (time + Time.unscaledDeltaTime) % period;
        Vector3 axis = Dir == Direction.Vertical ? Vector3.up : Vector3.right;
        Vector3 next = axis * (curve.Evaluate(time / period) * distance);
        // Only the change of offset is applied, so positions set by others meanwhile are kept.
        transform.localPosition += next - offset;
        offset = next;
    }

    private void OnDisable()
    {
        transform.localPosition -= offset;
        offset = Vector3.zero;
    }
}
