/*
 * Lets the first finger pick up an object on LayerDrag and drag it after a short confirmation.
 * Pressing on a collider calls TouchDown on its IDraggable and starts a 0.25 s radial fill on
 * Indicator. When the fill completes with the finger still over the same collider,
 * TouchDragStarted is called, and later drags forward the finger's world position through
 * TouchDragged. Leaving the collider during the fill, lifting finger 0, or disabling the component
 * all go through OnDisable. OnDisable calls TouchUp(false), calls TouchDragEnded if the drag had
 * started, and fades the indicator out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using System;

using DG.Tweening;
using Lean;

public class InputModeDrag : MonoBehaviour, IInputMode {
    [SerializeField]
    private LayerMask LayerDrag = new LayerMask();

    [SerializeField]
    private Image Indicator = null;
    private RectTransform rectIndicatorInt;
    /// <summary>
    /// Looked up once on first access and cached.
    /// </summary>
    private RectTransform rectIndicator { get {
            if (rectIndicatorInt == null) {
                rectIndicatorInt = Indicator.GetComponent<RectTransform>();
            }
            return rectIndicatorInt;
        } }

    private Camera camInput;

    /// <summary>
    /// Room for one hit, so raycasts keep only the first collider found.
    /// </summary>
    private RaycastHit2D[] hits = new RaycastHit2D[1];

    private Collider2D colliderDragged = null;
    private IDraggable touchDragged = null;
    private Tweener tweenIn;
    private Tweener tweenOut;

    /// <summary>
    /// Magenta marks a color not yet captured. The first ShowIndicator stores the indicator's own
    /// color here, so that color can be restored after the fade-out lowers its alpha.
    /// </summary>
    private Color colorOld = Color.magenta;
    /// <summary>
    /// True from the press until the fill completes; while true, the object is held but not yet
    /// dragged.
    /// </summary>
    private bool waitingForDrag = true;

    public bool On {
        get { return enabled; }
        set { enabled = value; }
    }

    public bool IsDragging { get {
            return colliderDragged != null;
        } }

    private void Start() {

    }

    private void OnEnable() {
        waitingForDrag = true;
    }

    /// <summary>
    /// Also serves as the cancel routine for OnFingerUp, OnFingerDragged and ShowIndicatorEnded.
    /// TouchDragEnded is called only for a drag that started, and InterruptTweenIn stops an
    /// unfinished fill and starts the fade-out.
    /// </summary>
    private void OnDisable() {
        if (touchDragged != null) {
            touchDragged.TouchUp(false);
            if (!waitingForDrag) {
                touchDragged.TouchDragEnded();
            }

            touchDragged = null;

            InterruptTweenIn();
            waitingForDrag = true;
        }
        colliderDragged = null;
    }

    public void Init(PlayerInput input, Camera camGui) {
        camInput = camGui;
    }

    public void OnFingerDown (LeanFinger finger) {
        // ignore rest
        if (finger.Index > 0) return;

        // A second press is ignored while an object is held.
        if (touchDragged != null) return;

        var posWorld = finger.GetWorldPosition(0.0f, camInput);
        bool hit = CheckHit(posWorld);
        var collider2D = (hit ? hits[0].collider : null);

        if (hit) {
            // check if draggable object
            touchDragged = collider2D.GetComponent<IDraggable>();
            touchDragged.TouchDown(false);
            colliderDragged = collider2D;

            ShowIndicator();
        }
    }

    public void OnFingerUp (LeanFinger finger) {
        if (finger.Index == 0 && touchDragged != null) {
            OnDisable();
        }
    }

    public bool CheckHit(Vector3 posWorld) {
        // Zero direction and zero distance make this a point test at posWorld; only hits[0] is
        // filled.
        var hitCount = Physics2D.RaycastNonAlloc(posWorld, Vector2.zero, hits, 0.0f, LayerDrag);
        return (hitCount > 0);
    }

    /// <summary>
    /// Compares the first collider under posWorld with the held one; when nothing is held and
    /// nothing is hit, both are null and the method returns true.
    /// </summary>
    public bool CheckHitSame(Vector3 posWorld) {
        var hit = CheckHit(posWorld);
        var collider2D = (hit ? hits[0].collider : null);

        if (colliderDragged == collider2D) {
            return true;
        }
        return false;
    }

    public void OnFingerHeldDown (LeanFinger finger) {
    }

    public void OnFingerDragged (LeanFinger finger) {
        // ignore rest
        if (finger.Index > 0) return;

        var posWorld = (Vector2)finger.GetWorldPosition(0.0f, camInput);
        if (waitingForDrag) {
            if (!CheckHitSame(posWorld)) {
                OnDisable();
            }
        } else {
            if (touchDragged != null) {
                touchDragged.TouchDragged(posWorld);
            }
        }
    }

    public void OnPinch(float pinchRelative) {

    }

    private void ShowIndicator() {
        Indicator.gameObject.SetActive(true);
        Indicator.fillAmount = 0.0f;
        if (colorOld == Color.magenta) {
            colorOld = Indicator.color;
        }
        // DOTween.Kill removes any tween targeting Indicator, such as a running fade-out, before
        // the color is reset.
        DOTween.Kill(Indicator);
        Indicator.color = colorOld;

        tweenIn = Indicator.DOFillAmount(1.0f, 0.25f).OnComplete(TweenIn_OnComplete).Play();

        UpdateIndicatorPos();
    }

    private void UpdateIndicatorPos() {
        // The indicator sits 10.2 world units above the collider's centre; the x passed to WithX
        // is the negated centre x, and the anchored z is then forced to 0.
        var colPos = colliderDragged.bounds.center + Vector3.up * 10.2f;
        rectIndicator.position = colPos.WithX(-colPos.x);
        rectIndicator.anchoredPosition3D = rectIndicator.anchoredPosition3D.WithZ(0.0f);
    }

    private void ShowIndicatorEnded(bool interrupted) {
        if (tweenOut != null) {
            tweenOut.Kill();
        }

        // Cleared before the hit check, so the OnDisable call below does not reach this method
        // again through InterruptTweenIn.
        tweenIn = null;

        // Fades to transparent after a 0.1 s delay, then TweenOut_OnComplete hides the indicator.
        tweenOut = Indicator.DOFade(0.0f, 0.25f).SetDelay(0.1f).
            OnComplete(TweenOut_OnComplete).Play();

        // Only a completed fill decides the drag: if the finger is still on the same collider the
        // drag starts, otherwise the press is cancelled.
        if (!interrupted) {
            var posWorld = Lean.LeanTouch.Fingers[0].GetWorldPosition(0.0f, camInput);
            if (CheckHitSame(posWorld)) {
                touchDragged.TouchDragStarted();
                waitingForDrag = false;
            } else {
                OnDisable();
            }
        }
    }

    private void InterruptTweenIn() {
        if (tweenIn != null) {
            tweenIn.Kill();
            ShowIndicatorEnded(true);
        }
    }

    private void TweenIn_OnComplete() {
        ShowIndicatorEnded(false);
    }

    private void TweenOut_OnComplete() {
        tweenOut = null;
        Indicator.gameObject.SetActive(false);
    }
}
