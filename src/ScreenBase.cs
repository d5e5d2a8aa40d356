using System;
using UnityEngine;

/// <summary>
/// A screen on a screen stack. A screen with WindowRef slides its window; one without goes through
/// OpenWindowless and CloseWindowless.
/// </summary>
public class ScreenBase : MonoBehaviour
{
    public UiWindow WindowRef;

    public bool ShowCoins;

    public bool IsPopup;

    public virtual void OnOpen()
    {
        throw new NotImplementedException();
    }

    public virtual void OnClose()
    {
        throw new NotImplementedException();
    }

    protected virtual void OpenWindowless()
    {
        throw new NotImplementedException();
    }

    protected virtual void CloseWindowless()
    {
        throw new NotImplementedException();
    }

    protected virtual void InEnded()
    {
        throw new NotImplementedException();
    }

    protected virtual void OutEnded()
    {
        throw new NotImplementedException();
    }
}
