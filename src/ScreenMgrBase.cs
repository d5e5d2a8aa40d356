using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen stack that the menu and the gameplay screen managers share. A pushed screen closes
/// the one below unless it is a popup; popping it opens that one again.
/// </summary>
public abstract class ScreenMgrBase<T, TScreen> : GlobalBehaviour<T>
    where T : MonoBehaviour
    where TScreen : ScreenBase
{
    protected readonly List<TScreen> opened = new List<TScreen>();

    public event GameEvent<TScreen> OnScreenOpened;

    public event GameEvent<TScreen> OnScreenClosed;

    public int OpenedCount => opened.Count;

    public TScreen GetTop()
    {
        return opened.Count > 0 ? opened[opened.Count - 1] : null;
    }

    public bool IsOnTop(TScreen scr)
    {
        return opened.Count > 0 && opened[opened.Count - 1] == scr;
    }

    public bool IsOpened(TScreen scr)
    {
        return opened.Contains(scr);
    }

    public virtual void Push(TScreen scr)
    {
        TScreen below = GetTop();
        opened.Add(scr);
        if (below != null && !scr.IsPopup)
        {
            below.OnClose();
        }
        // Active before OnOpen, so that a screen's OnOpen may start its coroutines first.
        scr.gameObject.SetActive(true);
        scr.OnOpen();
        if (OnScreenOpened != null)
        {
            OnScreenOpened(scr);
        }
    }

    public virtual void Pop()
    {
        TScreen scr = GetTop();
        if (scr == null)
        {
            return;
        }
        opened.RemoveAt(opened.Count - 1);
        scr.OnClose();
        TScreen below = GetTop();
        if (below != null && !scr.IsPopup)
        {
            below.gameObject.SetActive(true);
            below.OnOpen();
        }
        if (OnScreenClosed != null)
        {
            OnScreenClosed(scr);
        }
    }
}
