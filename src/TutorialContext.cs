/*
 * Holds the tutorial overlay's UI parts, which each entry turns on and positions in Prepare, plus
 * helpers for the two text labels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialContext : InfoContext {
    public RectTransform RootRef;

    public Hand Hand1Ref;
    public Hand Hand2Ref;
    public Hand Hand1OppositeRef;

    public TutorialSwipeRect FakeSpriteRef;
    public TutorialSwipeRect FakeSpriteRef2;

    public TextMeshProUGUI LabelRef;
    public TextMeshProUGUI LabelBottomRef;

    public ArrowDirMgr ArrowDirRef;
    public RectTransform TargetRef;

    public Image SpellGlowRef;
    public Image SpellIconRef;

    public Button ContinueRef;

    public TweenPositionCurve ArrowRef;

    public RectTransform ArrowShopRef;
    public RectTransform ArrowDefenseRef;

    public void SetText(string text) {
        LabelRef.text = text;
    }

    /// <summary>
    /// The bottom label is activated before its text is set, so this one call is enough to show it.
    /// </summary>
    public void SetTextBottom(string text) {
        LabelBottomRef.gameObject.SetActive(true);
        LabelBottomRef.text = text;
    }
}
