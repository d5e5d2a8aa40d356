using UnityEngine;

/// <summary>
/// Field edges in world units, read from the main camera: units enter at the left and walk right
/// to the base, whose strip ends the field; the background starts above the top rail.
/// </summary>
public class ScreenHelper : GlobalBehaviour<ScreenHelper> {
    [SerializeField]
    private float BaseWidth = 2f;
    [SerializeField]
    private float BackgroundHeight = 3f;

    private void Awake() {
        InitInstance();
    }

    public float EdgeLeft {
        get { return Camera.main.ViewportToWorldPoint(Vector3.zero).x; }
    }

    public float EdgeRight {
        get { return Camera.main.ViewportToWorldPoint(Vector3.one).x; }
    }

    public float EdgeBase {
        get { return EdgeRight - BaseWidth; }
    }

    public float EdgeBackground {
        get { return Camera.main.ViewportToWorldPoint(Vector3.one).y - BackgroundHeight; }
    }
}
