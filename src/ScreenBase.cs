using UnityEngine;

/// <summary>
/// A screen on a screen stack. A screen with WindowRef slides its window; one without goes through
/// OpenWindowless and CloseWindowless. A closed screen ends inactive.
/// </summary>
public class ScreenBase : MonoBehaviour
{
    public UiWindow WindowRef;

    public bool ShowCoins;

    public bool IsPopup;

    private bool open;

    public virtual void OnOpen()
    {
        open = true;
        if (WindowRef != null)
        {
            // A close still sliding out must not end this opening.
            WindowRef.OnOutEnded -= OutEnded;
            WindowRef.OnInEnded += InEnded;
            WindowRef.AnimIn();
        }
        else
        {
            OpenWindowless();
        }
    }

    public virtual void OnClose()
    {
        open = false;
        if (WindowRef != null)
        {
            WindowRef.OnInEnded -= InEnded;
            WindowRef.OnOutEnded += OutEnded;
            WindowRef.AnimOut();
        }
        else
        {
            CloseWindowless();
        }
    }

    protected virtual void OpenWindowless()
    {
        InEnded();
    }

    protected virtual void CloseWindowless()
    {
        OutEnded();
    }

    protected virtual void InEnded()
    {
        if (WindowRef != null)
        {
            WindowRef.OnInEnded -= InEnded;
        }
    }

    protected virtual void OutEnded()
    {
        if (WindowRef != null)
        {
            WindowRef.OnOutEnded -= OutEnded;
        }
        // A fade out may end after the screen was opened again.
        if (!open)
        {
            gameObject.SetActive(false);
        }
    }
}
