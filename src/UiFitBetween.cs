/*
 * Layout self-controller that stretches this rect horizontally to fill the gap between two other
 * rects. Margins are given in pixels and as a fraction of each control's width. SetDirty marks the
 * anchored X position and the width as driven through the tracker, then computes the left and
 * right offsets in the parent's space. It runs on enable, on each horizontal layout pass and once
 * more at the end of the first frame; on disable it releases the tracker and requests a rebuild.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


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
        // Waiting until the end of the frame lets other layout settle before the rect is queued
        // for rebuild and its edges are recomputed.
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
        m_tracker.Add(this, RectSelf, DrivenTransformProperties.AnchoredPositionX);
        m_tracker.Add(this, RectSelf, DrivenTransformProperties.SizeDeltaX);

        // Left edge is the left control's right edge, taken into the parent's space and measured
        // from this rect's left anchor, plus MarginLeftRelative of its width plus MarginLeftPx;
        // with no control it is 0.
        RectTransform parent = (RectTransform)RectSelf.parent;
        float marginLeft = ControlLeft != null ? parent.InverseTransformPoint(ControlLeft.TransformPoint(new Vector3(ControlLeft.rect.xMax, 0f))).x - (parent.rect.xMin + RectSelf.anchorMin.x * parent.rect.width) + MarginLeftRelative * ControlLeft.rect.width + MarginLeftPx : 0;
        // offsetMin.x is measured from the left anchor. For example, a control edge 40 right of
        // the anchor, with MarginLeftPx 10 and no relative margin, gives 50.
        RectSelf.offsetMin = RectSelf.offsetMin.WithX(marginLeft);

        // Right edge mirrors this from the right control's left edge and this rect's right anchor,
        // so margins are subtracted.
        float marginRight = ControlRight != null ? parent.InverseTransformPoint(ControlRight.TransformPoint(new Vector3(ControlRight.rect.xMin, 0f))).x - (parent.rect.xMin + RectSelf.anchorMax.x * parent.rect.width) - MarginRightRelative * ControlRight.rect.width - MarginRightPx : 0;
        // offsetMax.x is negative when the right control sits left of the right anchor. For
        // example, an edge 30 left of the anchor with MarginRightPx 10 gives -40.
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
