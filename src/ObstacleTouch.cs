/*
 * Lets the player lift an obstacle, drag it onto another rail and drop it. TouchDown swaps the
 * normal sprite for a glow copy and shows a drag cursor at zero scale; TouchDragStarted lifts the
 * glow, shrinks the shadow and grows the cursor; TouchDragged moves it to the pointer's x and
 * tweens it to the nearest rail's height; TouchUp scales the glow back, and the completion of that
 * tween swaps the sprites back and, if the drag ended, drops the obstacle with a bounce.
 * TouchDown, TouchDragStarted and TouchUp first kill running tweens, so a new touch interrupts an
 * old animation.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class ObstacleTouch : MonoBehaviour, IDraggable, IPressable
{
    private const float tweenTime = 0.25f;

    [SerializeField, SoundGroup]
    private string SndDrag = "[None]";
    [SoundGroup, SerializeField]
    private string SndDrop = "[None]";

    [SerializeField]
    Transform Target;
    [SerializeField]
    ObstaclePoolable ObstacleRef;
    [SerializeField]
    SpriteRenderer SpriteGlow;
    [SerializeField]
    SpriteRenderer SpriteGlow2;
    [SerializeField]
    TweenScaleCurve ScaleCurve;

    /// <summary>
    /// Off-grid sentinels: the first drag is never skipped as unchanged and always starts a rail
    /// tween; the drop resets both.
    /// </summary>
    Vector3 posOld = new Vector3(-100, -100);
    int railOld = -1;
    Tweener tweenUpIn;
    Tweener tweenUpOut;
    Tweener tweenShadowIn;
    Tweener tweenShadowOut;
    Tweener tweenDragCursorIn;
    Tweener tweenDragCursorOut;
    Tweener tweenRail;
    Tweener tweenScaleOut;
    bool fakeTmp;
    bool dragEnded;

    public SpriteRenderer GetSpriteActive()
    {
        // While the glow copy is showing it is the visible sprite; otherwise the obstacle's normal
        // renderer is.
        if (SpriteGlow.gameObject.activeSelf)
            return SpriteGlow;

        return ObstacleRef.RenderRef;
    }

    public bool IsTouched { get; private set; }

    void KillTweens()
    {
        if (tweenUpIn != null) tweenUpIn.Kill();
        if (tweenUpOut != null) tweenUpOut.Kill();

        if (tweenShadowIn != null) tweenShadowIn.Kill();
        if (tweenShadowOut != null) tweenShadowOut.Kill();
        if (tweenScaleOut != null) tweenScaleOut.Kill();

        // Cursor tweens are completed before being killed, so the cursor jumps to its end scale
        // instead of freezing midway.
        if (tweenDragCursorIn != null) tweenDragCursorIn.Kill(true);
        if (tweenDragCursorOut != null) tweenDragCursorOut.Kill(true);
    }
    public void TouchDown(bool fake = false)
    {
        // A fake touch skips the OnTouchDown event but plays the same visuals.
        if (!fake)
        {
            if (OnTouchDown != null)
            {
                OnTouchDown();
            }
        }

        fakeTmp = false;
        dragEnded = false;

        KillTweens();
        
        // Both glow copies show the current random sprite, so the lifted copy looks like the
        // obstacle it hides.
        SpriteGlow.sprite = ObstacleRef.RenderRef.sprite;
        SpriteGlow2.sprite = ObstacleRef.RenderRef.sprite;

        SpriteGlow.transform.localPosition = Vector3.zero;
        SpriteGlow.gameObject.SetActive(true);

        ObstacleRef.RenderRef.gameObject.SetActive(false);
        ObstacleRef.DragRef.gameObject.SetActive(true);
        ObstacleRef.DragRef.transform.localScale = new Vector3(0, 0, 1);

        MasterAudio.PlaySound(SndDrag);

        IsTouched = true;
    }

    public void TouchDragStarted()
    {
        KillTweens();
        // The target leaves the obstacle layer while dragged; TouchUp puts it back on the obstacle
        // layer.
        Target.gameObject.layer = Layers.ObstacleOff;

        tweenUpIn = SpriteGlow.transform.DOLocalMoveY(1, 0.25f).SetEase(Ease.InQuad);
        tweenUpIn.OnComplete(TweenUpIn_Completed);
        tweenUpIn.Play();

        tweenShadowIn = ObstacleRef.ShadowRef.transform.DOScale(new Vector3 (0, 0, 1), 0.25f).SetEase(Ease.OutQuad);
        tweenShadowIn.OnComplete(TweenShadowIn_Completed);
        tweenShadowIn.Play();

        tweenDragCursorIn = ObstacleRef.DragRef.transform.DOScale(new Vector3(1.9f, 0.95f, 1), 0.25f).SetEase(Ease.InQuad);
        tweenDragCursorIn.OnComplete(TweenDragCursorIn_Completed);
        tweenDragCursorIn.Play();
    }

    private void TweenDragCursorIn_Completed()
    {
        tweenDragCursorIn = null;
    }

    private void TweenUpIn_Completed()
    {
        tweenUpIn = null;
    }

    private void TweenShadowIn_Completed()
    {
        tweenShadowIn = null;
    }

    public void TouchUp(bool fake = false)
    {
        KillTweens();
        // Stored for the drop completion, which fires OnTouchUp only when this is false.
        fakeTmp = fake;

        ScaleCurve.enabled = false;
        Target.gameObject.layer = Layers.Obstacle;

        tweenScaleOut = SpriteGlow.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
        tweenScaleOut.OnComplete(TweenScaleOut_Completed);
        tweenScaleOut.Play();

        ScaleCurve.enabled = true;
        IsTouched = false;
    }

    public void TouchDragEnded()
    {
        dragEnded = true;
    }

    public void TouchDragged(Vector3 posNew)
    {
        if (posNew == posOld) return;
        posOld = posNew;

        int newRail = GlobalBehaviour<RailsMgr>.Instance.GetClosestRailNum(posNew.y);
        float newYPos = GlobalBehaviour<RailsMgr>.Instance.Rails[newRail].Position;

        Target.position = Target.position.WithX(posNew.x);

        if (newRail != railOld)
        {
            // Completing the previous rail tween snaps y to the old rail before the new 0.2 s
            // tween starts from there.
            if (tweenRail != null)
            {
                tweenRail.Kill(true);
            }

            Target.position = Target.position.WithX(posNew.x);
            tweenRail = Target.DOLocalMoveY(newYPos, 0.2f).SetEase(Ease.InOutQuad);
            tweenRail.Play();

            railOld = newRail;
        }
    }

    private void TweenScaleOut_Completed()
    {
        tweenScaleOut = null;

        // The normal sprite takes the glow's lifted y so swapping back shows no jump; when the
        // drag ended it then bounces down to 0.
        ObstacleRef.RenderRef.transform.localPosition = ObstacleRef.RenderRef.transform.localPosition
            .WithY(SpriteGlow.transform.localPosition.y);

        ObstacleRef.RenderRef.gameObject.SetActive(true);
        SpriteGlow.gameObject.SetActive(false);

        // Only a finished drag plays the drop tweens, the sounds and the OnTouchUp event.
        if (dragEnded)
        {
            tweenDragCursorOut = ObstacleRef.DragRef.transform.DOScale(new Vector3(0, 0, 1), 0.25f).SetEase(Ease.OutQuad);
            tweenDragCursorOut.OnComplete(TweenDragCursorOut_Completed);
            tweenDragCursorOut.Play();
  
            tweenUpOut = ObstacleRef.RenderRef.transform.DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBounce);
            tweenUpOut.OnComplete(TweenUpOut_Completed);
            tweenUpOut.Play();

            tweenShadowOut = ObstacleRef.ShadowRef.transform.DOScale(new Vector3(4, 2, 1), 0.375f).SetEase(Ease.OutBounce);
            tweenShadowOut.OnComplete(TweenShadowOut_Completed);
            tweenShadowOut.Play();

            MasterAudio.StopAllOfSound(SndDrag);
            MasterAudio.PlaySound(SndDrop);

            if (!fakeTmp)
            {
                if (OnTouchUp != null)
                {
                    OnTouchUp();
                }
            }
        }


    }

    private void TweenDragCursorOut_Completed()
    {
        tweenDragCursorOut = null;
    }

    private void TweenUpOut_Completed()
    {
        tweenUpOut = null;
        ObstacleRef.DragRef.gameObject.SetActive(false);
        // Clearing the sentinels here makes the next drag start a fresh rail tween.
        posOld = new Vector3(-100, -100);
        railOld = -1;
    }

    private void TweenShadowOut_Completed()
    {
        tweenShadowOut = null;
    }

    public event GameEvent OnTouchDown;
    public event GameEvent OnTouchUp;
}
