using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Stretches this rect horizontally to fill the gap between two controls, with pixel and relative
/// margins.
/// </summary>
[ExecuteInEditMode]
public class UiFitBetween : UIBehaviour, ILayoutSelfController
{
    #region Fields

    [SerializeField]
    private RectTransform ControlLeft;
    [SerializeField]
    private RectTransform ControlRight;

    [SerializeField]
    private float MarginLeftPx;
    [SerializeField]
    private float MarginRightPx;

    [SerializeField]
    private float MarginLeftRelative;
    [SerializeField]
    private float MarginRightRelative;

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
        // Applied on enable and again after the first frame, when the neighbouring rects have
        // their final size.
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
        // Releases the driven properties so the rect is editable again in the inspector.
        m_tracker.Clear();
        LayoutRebuilder.MarkLayoutForRebuild(RectSelf);
        base.OnDisable();
    }

    protected void SetDirty()
    {
        // Registering the driven fields locks them in the inspector while this drives them.
        m_tracker.Add(this, RectSelf, DrivenTransformProperties.AnchoredPositionX);
        m_tracker.Add(this, RectSelf, DrivenTransformProperties.SizeDeltaX);

        // Left edge is the left control's right edge plus MarginLeftRelative of its width plus
        // MarginLeftPx; with no control it is 0.
        float marginLeft = ControlLeft != null ? ControlLeft.rect.xMax + MarginLeftRelative * ControlLeft.rect.width + MarginLeftPx : 0;
        RectSelf.offsetMin = RectSelf.offsetMin.WithX(marginLeft);

        // Right edge mirrors this from the right control's left edge, so margins are subtracted.
        float marginRight = ControlRight != null ? ControlRight.rect.xMin - MarginRightRelative * ControlRight.rect.width - MarginRightPx : 0;
        RectSelf.offsetMax = RectSelf.offsetMax.WithX(marginRight);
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
