/*
 * Layout self-controller that drives this rect's width delta to minus twice X. For example, X = 20
 * gives sizeDelta.x = -40, making a stretched rect 40 narrower than its anchor span. It applies on
 * enable, on each horizontal layout pass and once at the end of the first frame, and it releases
 * the tracker on disable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[ExecuteInEditMode]
public class UiSetSizeDelta : UIBehaviour, ILayoutSelfController
{
    #region Fields

    [SerializeField]
    private float X;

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

        // This uses the rectSelf field directly, which is filled only after RectSelf has been
        // read; the tracker call just above does that read first.
        rectSelf.sizeDelta = rectSelf.sizeDelta.WithX(X * -2);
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
