/*
 * Layout self-controller that sets this rect's width between DefaultSize and MaxSize from the main
 * camera's aspect ratio. An aspect of about 1.78 or wider gives DefaultSize, and 1.25 or narrower
 * gives MaxSize. Because Mathf.Lerp clamps its factor, values between these are interpolated
 * linearly. The width is recomputed on enable, on each horizontal layout pass and at the end of
 * the first frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[ExecuteInEditMode]
public class UiMaxSize : UIBehaviour, ILayoutSelfController
{
    #region Fields

    [SerializeField]
    private float DefaultSize;
    [SerializeField]
    private float MaxSize;

    private RectTransform rectSelf;
    private DrivenRectTransformTracker m_tracker;
    #endregion Fields



    #region Properties

    private RectTransform RectSelf
    {
        get
        {
            if (rectSelf == null)
            {
                rectSelf = GetComponent<RectTransform>();
            }

            return rectSelf;
        }
    }
    #endregion Properties



    #region Methods

    protected override void OnEnable()
    {
        base.OnEnable();
        SetDirty();
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(DirtyDelayed());
    }

    private IEnumerator DirtyDelayed()
    {
        yield return new WaitForEndOfFrame();
        LayoutRebuilder.MarkLayoutForRebuild(RectSelf);
        SetDirty();
    }

    protected override void OnDisable()
    {
        m_tracker.Clear();
        LayoutRebuilder.MarkLayoutForRebuild(RectSelf);
        base.OnDisable();
    }

    protected void SetDirty()
    {
        m_tracker.Add(this, RectSelf, DrivenTransformProperties.SizeDeltaX);

        const float DefaultWidth = 1.777777778f;
        const float DefaultHeight = 1.25f;
        // A main camera is required here. The ratio is width over height, so 1920 by 1080 gives
        // about 1.78.
        float ScreenRatio = (float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight;
        float rest = 0;
        float delta = DefaultWidth - DefaultHeight;
        if (delta >= 0)
        {
            rest = (ScreenRatio - DefaultHeight) / delta;
        }

        // For example, an aspect of 1.5 gives rest ≈ 0.47 and a factor of ≈ 0.53, so the width
        // lands just past halfway from DefaultSize to MaxSize.
        float value = Mathf.Lerp(DefaultSize, MaxSize, 1 - rest);

        RectSelf.sizeDelta = RectSelf.sizeDelta.WithX(value);
    }

    public void SetLayoutHorizontal()
    {
        SetDirty();
    }

    public void SetLayoutVertical()
    {
    }
    #endregion Methods
}
