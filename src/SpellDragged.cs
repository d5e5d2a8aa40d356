using UnityEngine;

/// <summary>
/// The spell icon dragged from a slot to aim (PlayerSpells.DragCursor).
/// </summary>
public class SpellDragged : MonoBehaviour {
}
