/*
 * Each time the object is enabled, it jumps to its rest position plus offset and eases back to
 * rest over the duration, in unscaled time, then raises OnComplete. Update does nothing once
 * playing is cleared, and OnDisable clears it too.
 */
using UnityEngine;
using UnityEngine.Events;

namespace WelnoRio
{
    /// <summary>
    /// Turned on, it slides from its rest position plus offset back to rest, then raises
    /// OnComplete.
    /// </summary>
    public class TweenPosition : MonoBehaviour
    {
        [SerializeField]
        private Vector3 offset = new Vector3(0f, -200f, 0f);

        [SerializeField]
        private float duration = 0.5f;

        public UnityEvent OnComplete = new UnityEvent();

        private Vector3 posRest;

        private float time;

        private bool playing;

        private void Awake()
        {
            // Captured once, so every later play ends where the object stood at start-up rather
            // than where some other code moved it since.
            posRest = transform.localPosition;
        }

        private void OnEnable()
        {
            time = 0f;
            playing = true;
            transform.localPosition = posRest + offset;
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            time += Time.unscaledDeltaTime;
            // With the default 0.5 s duration, after 0.25 s k is 0.5, so the object sits (1 -
            // 0.5)² = a quarter of offset from rest, y -50 for the default offset.
            float k = Mathf.Clamp01(time / duration);
            // Eases out: fast at first, settling at rest.
            transform.localPosition = posRest + offset * ((1f - k) * (1f - k));
            if (k >= 1f)
            {
                playing = false;
                OnComplete.Invoke();
            }
        }

        private void OnDisable()
        {
            if (playing)
            {
                playing = false;
                // Turned off mid-slide, it snaps to rest and OnComplete is not raised.
                transform.localPosition = posRest;
            }
        }
    }
}
