// Stands in for Lean Touch's LeanTouch component: reads the touches each frame and raises the finger events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanTouch : MonoBehaviour
    {
        // The fingers on the screen; a lifted one stays until its frame's events are raised.
        public static List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerDrag;
        public static event Action<LeanFinger> OnFingerHeldDown;
        // The change of the fingers' spread since the last frame (above 1 = apart).
        public static event Action<float> OnPinch;

        public float HeldThreshold = 0.5f;

        // Scaled values are pixels at 200 dpi.
        public static float ScalingFactor => Screen.dpi > 0 ? 200f / Screen.dpi : 1f;

        void Update()
        {
            foreach (LeanFinger f in Fingers)
            {
                f.LastSet = f.Set;
                f.LastScreenPosition = f.ScreenPosition;
                f.Set = false;
            }
            // Only screen touches become fingers in this stub, whereas Lean Touch also turns mouse
            // input into a finger, so on a desktop or in the editor with no touch screen no finger
            // or pinch events are raised here.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                LeanFinger f = Fingers.Find(x => x.Index == touch.fingerId);
                if (f == null)
                {
                    f = new LeanFinger { Index = touch.fingerId, ScreenPosition = touch.position };
                    f.StartScreenPosition = f.LastScreenPosition = touch.position;
                    Fingers.Add(f);
                }
                f.ScreenPosition = touch.position;
                f.Set = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            }
            foreach (LeanFinger f in Fingers.ToArray())
            {
                if (f.LastSet) f.Age += Time.unscaledDeltaTime;
                if (f.Down) Raise(OnFingerDown, f);
                if (f.Set && !f.HeldSet && f.Age >= HeldThreshold)
                {
                    f.HeldSet = true;
                    Raise(OnFingerHeldDown, f);
                }
                if (f.Set && f.LastSet && f.ScreenPosition != f.LastScreenPosition) Raise(OnFingerDrag, f);
                if (f.Up) Raise(OnFingerUp, f);
            }
            float pinch = PinchScale;
            if (pinch != 1f && OnPinch != null) OnPinch(pinch);
            Fingers.RemoveAll(f => !f.Set);
        }

        // How much farther the fingers held since the last frame are from their centre than they were.
        public static float PinchScale
        {
            get
            {
                List<LeanFinger> held = Fingers.FindAll(f => f.Set && f.LastSet);
                if (held.Count < 2) return 1f;
                Vector2 center = Vector2.zero, lastCenter = Vector2.zero;
                foreach (LeanFinger f in held)
                {
                    center += f.ScreenPosition;
                    lastCenter += f.LastScreenPosition;
                }
                center /= held.Count;
                lastCenter /= held.Count;
                float dist = 0f, lastDist = 0f;
                foreach (LeanFinger f in held)
                {
                    dist += (f.ScreenPosition - center).magnitude;
                    lastDist += (f.LastScreenPosition - lastCenter).magnitude;
                }
                return lastDist > 0f ? dist / lastDist : 1f;
            }
        }

        void OnDisable()
        {
            Fingers.Clear();
        }

        static void Raise(Action<LeanFinger> e, LeanFinger f)
        {
            if (e != null) e(f);
        }
    }
}
