/*
 * Slides a UI window in and out by tweening a vertical offset that is added to the anchor heights
 * recorded in Awake. It also drives the Animator's enabled flag and disables input while moving.
 * AnimIn and AnimOut each stop the opposite tween. Their completion callbacks clear the motion
 * flags and raise OnInEnded or OnOutEnded. The click methods forward button presses as events.
 */
using DG.Tweening;
using UnityEngine;

public class UiWindow : UiWidget
{
    [SerializeField]
    [Header("Refs")]
    private RectTransform rectRef;

    [SerializeField]
    private Animator animRef;

    [SerializeField]
    private CanvasGroup groupRef;

    private bool goingIn;

    private bool goingOut;

    /// <summary>
    /// Recorded once in Awake; the offset is added to both, so the window keeps its height while it
    /// moves.
    /// </summary>
    private float yTop;

    private float yBottom;

    private float yPos;

    private Tweener TweenIn;

    private Tweener TweenOut;

    private int hashEnabled = -1;

    public event GameEvent OnInEnded;

    public event GameEvent OnOutEnded;

    public event GameEvent OnBackClicked;

    public event GameEvent OnRestartClicked;

    public event GameEvent OnNextClicked;

    public bool IsGoingIn => goingIn;

    public bool IsGoingOut => goingOut;

    private float GetYPos()
    {
        return yPos;
    }

    /// <summary>
    /// Anchors are normalized to the parent, so an offset of 1.1 places the window fully above the
    /// parent and -1.1 fully below it.
    /// </summary>
    private void SetYPos(float value)
    {
        yPos = value;
        rectRef.anchorMin = rectRef.anchorMin.WithY(yBottom + yPos);
        rectRef.anchorMax = rectRef.anchorMax.WithY(yTop + yPos);
    }

    public void AnimIn()
    {
        if (TweenIn != null)
        {
            // Completing an unfinished in-slide runs its callback, so OnInEnded fires before the
            // new slide starts.
            TweenIn.Kill(complete: true);
        }
        animRef.enabled = true;
        goingIn = true;
        animRef.SetBool(hashEnabled, true);
        groupRef.interactable = false;
        if (TweenOut != null)
        {
            TweenOut.Kill();
            goingOut = false;
        }
        // The slide starts just above the parent and bounces down to offset 0 over 0.5 seconds.
        SetYPos(1.1f);
        TweenIn = DOTween.To(GetYPos, SetYPos, 0f, 0.5f);
        TweenIn.SetEase(Ease.OutBounce, 0.5f, 0f);
        TweenIn.OnComplete(OnTweenInCompleted);
        TweenIn.Play();
    }

    public void AnimOut()
    {
        if (TweenOut != null)
        {
            TweenOut.Kill(complete: true);
        }
        animRef.enabled = true;
        goingOut = true;
        animRef.SetBool(hashEnabled, false);
        groupRef.interactable = false;
        if (TweenIn != null)
        {
            // The in-slide is stopped without completing, so OnInEnded is not raised, and the
            // out-slide starts from wherever the window stopped.
            TweenIn.Kill(complete: false);
        }
        TweenOut = DOTween.To(GetYPos, SetYPos, -1.1f, 0.33f);
        TweenOut.SetEase(Ease.InCubic);
        TweenOut.OnComplete(OnTweenOutCompleted);
        TweenOut.Play();
    }

    private void OnTweenInCompleted()
    {
        TweenIn = null;
        goingIn = false;
        // Input comes back only after a slide in; after a slide out it stays off.
        groupRef.interactable = true;
        if (this.OnInEnded != null)
        {
            this.OnInEnded();
        }
    }

    private void OnTweenOutCompleted()
    {
        TweenOut = null;
        goingOut = false;
        if (this.OnOutEnded != null)
        {
            this.OnOutEnded();
        }
    }

    private void Awake()
    {
        hashEnabled = Animator.StringToHash("enabled");
        yTop = rectRef.anchorMax.y;
        yBottom = rectRef.anchorMin.y;
    }

    public void BackClicked()
    {
        this.OnBackClicked();
    }

    public void RestartClicked()
    {
        this.OnRestartClicked();
    }

    public void NextClicked()
    {
        this.OnNextClicked();
    }
}
