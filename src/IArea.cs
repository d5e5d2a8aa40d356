using UnityEngine;

/// <summary>
/// A trigger area (spell or effect) told when a unit enters or leaves it.
/// </summary>
public interface IArea {
    void OnEnter(GameObject unit);
    void OnExit(GameObject unit);
}
