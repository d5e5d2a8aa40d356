using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen stack that the menu and the gameplay screen managers share.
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
        throw new NotImplementedException();
    }

    public virtual void Pop()
    {
        throw new NotImplementedException();
    }
}
