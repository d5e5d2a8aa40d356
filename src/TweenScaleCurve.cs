using UnityEngine;

/// <summary>
/// Turned on, it plays its scale pulse once: the rest scale times the curve over the duration,
/// then it turns itself off at rest.
/// </summary>
public class TweenScaleCurve : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.2f), new Keyframe(1f, 1f));

    [SerializeField]
    private float duration = 0.3f;

    private Vector3 scaleRest;

    private float time;

    private void Awake()
    {
        scaleRest = transform.localScale;
    }

    private void OnEnable()
    {
        time = 0f;
    }

    private void Update()
    {
        // Unscaled, so a pulse on a menu or a paused game still plays.
        time += Time.unscaledDeltaTime;
        if (time >= duration)
        {
            enabled = false;
            return;
        }
        transform.localScale = scaleRest * curve.Evaluate(time / duration);
    }

    private void OnDisable()
    {
        transform.localScale = scaleRest;
    }
}
