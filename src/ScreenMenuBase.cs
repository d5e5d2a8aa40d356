/*
 * Base for menu screens that fades a CanvasGroup in or out over 0.5 s of unscaled time and
 * forwards open and close to an optional SyncEnabled. Each fade is kept in a field until its
 * completion handler clears it and passes on to ScreenBase.
 */
using DG.Tweening;
using UnityEngine;

public class ScreenMenuBase : ScreenBase
{
  [SerializeField]
  private CanvasGroup GroupRef;

  [SerializeField]
  private SyncEnabled syncRef;

  public bool ShowBack = true;

  private Tweener tweenOpen;

  private Tweener tweenClose;

  public override void OnOpen()
  {
    base.OnOpen();
    if (!(syncRef != null))
    {
      return;
    }
    syncRef.OnOpen();
  }

  public override void OnClose()
  {
    base.OnClose();
    if (!(syncRef != null))
    {
      return;
    }
    syncRef.OnClose();
  }

  protected override void OpenWindowless()
  {
    // Kill(true) finishes an earlier open fade first, so its InEnded still runs before the new
    // fade starts.
    if (tweenOpen != null)
    {
      tweenOpen.Kill(true);
      tweenOpen = null;
    }
    // Opening always starts from fully transparent, while closing fades from whatever alpha is
    // current.
    GroupRef.alpha = 0f;
    tweenOpen = GroupRef.DOFade(1f, 0.5f).SetUpdate(true).OnComplete(InEnded).Play();
  }

  protected override void CloseWindowless()
  {
    if (tweenClose != null)
    {
      tweenClose.Kill(true);
      tweenClose = null;
    }
    tweenClose = GroupRef.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(OutEnded).Play();
  }

  protected override void InEnded()
  {
    tweenOpen = null;
    base.InEnded();
  }

  protected override void OutEnded()
  {
    tweenClose = null;
    base.OutEnded();
  }
}
