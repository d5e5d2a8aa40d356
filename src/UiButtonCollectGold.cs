using System;
using UnityEngine;

/// <summary>
/// A gold mine's button on the map; a click collects its gold.
/// </summary>
public class UiButtonCollectGold : MonoBehaviour
{
    public event GameEvent OnClicked;

    public RectTransform Rect => transform as RectTransform;

    public void ChangePaused(bool paused, int amount)
    {
        throw new NotImplementedException();
    }
}
