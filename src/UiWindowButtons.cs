/*
 * Connects a window's back, next and restart click methods to this content's buttons on Bind and
 * disconnects them on Unbind, skipping any button left unset. While the window is neither sliding
 * in nor sliding out, the Escape key triggers the escape button's click.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UiWindowButtons : UiWindowPrefab
{
    [SerializeField]
    private UiWindow windowRef;

    [SerializeField]
    [FormerlySerializedAs("ButtonMap")]
    private Button ButtonBack;

    [SerializeField]
    [FormerlySerializedAs("ButtonClose")]
    private Button ButtonNext;

    [SerializeField]
    [FormerlySerializedAs("ButtonRestart")]
    private Button ButtonRestart;

    [SerializeField]
    private Button ButtonEscape;

    public override void Bind(UiWindow wnd)
    {
        base.Bind(wnd);
        windowRef = wnd;
        if (ButtonBack != null)
        {
            ButtonBack.onClick.AddListener(wnd.BackClicked);
        }
        if (ButtonNext != null)
        {
            ButtonNext.onClick.AddListener(wnd.NextClicked);
        }
        if (ButtonRestart != null)
        {
            ButtonRestart.onClick.AddListener(wnd.RestartClicked);
        }
    }

    /// <summary>
    /// Listeners are removed by matching delegates, so this must receive the same window that was
    /// passed to Bind.
    /// </summary>
    public override void Unbind(UiWindow wnd)
    {
        base.Unbind(wnd);
        if (ButtonBack != null)
        {
            ButtonBack.onClick.RemoveListener(wnd.BackClicked);
        }
        if (ButtonNext != null)
        {
            ButtonNext.onClick.RemoveListener(wnd.NextClicked);
        }
        if (ButtonRestart != null)
        {
            ButtonRestart.onClick.RemoveListener(wnd.RestartClicked);
        }
    }

    private void Update()
    {
        if (ButtonEscape == null)
        {
            return;
        }
        // Escape is ignored while the window is sliding; windowRef is read here and set by Bind.
        if (!windowRef.IsGoingIn && !windowRef.IsGoingOut)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ButtonEscape.onClick.Invoke();
            }
        }
    }
}
