using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gold mine's button on the map: it shows the mine's gold, and a click collects it.
/// </summary>
public class UiButtonCollectGold : MonoBehaviour
{
    [SerializeField]
    private int mineId;

    [SerializeField]
    private Button buttonRef;

    [SerializeField]
    private TextMeshProUGUI labelGold;

    private bool paused;

    public event GameEvent OnClicked;

    public RectTransform Rect => transform as RectTransform;

    /// <summary>
    /// A paused button shows the amount given instead of its mine's gold, and a click collects
    /// nothing.
    /// </summary>
    public void ChangePaused(bool paused, int amount)
    {
        this.paused = paused;
        labelGold.text = string.Format(GoldOverlay.Format, amount);
    }

    private void OnEnable()
    {
        buttonRef.onClick.AddListener(Button_OnClicked);
    }

    private void OnDisable()
    {
        buttonRef.onClick.RemoveListener(Button_OnClicked);
    }

    private void Update()
    {
        if (!paused)
        {
            labelGold.text = string.Format(GoldOverlay.Format, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(mineId).AccumulatedGold);
        }
    }

    private void Button_OnClicked()
    {
        if (!paused)
        {
            GlobalBehaviour<CollectGoldMgr>.Instance.Collect(mineId);
        }
        if (OnClicked != null)
        {
            OnClicked();
        }
    }
}
