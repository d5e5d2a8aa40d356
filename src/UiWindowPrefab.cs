/*
 * Base for window content, with empty virtual Bind and Unbind hooks that subclasses override to
 * attach to and detach from a window.
 */
using UnityEngine;

public class UiWindowPrefab : MonoBehaviour
{
    public virtual void Bind(UiWindow wnd)
    {
    }

    public virtual void Unbind(UiWindow wnd)
    {
    }
}
