using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spell icon dragged from a slot to aim (PlayerSpells.DragCursor); active only while a slot
/// is dragged.
/// </summary>
public class SpellDragged : MonoBehaviour {
    [SerializeField]
    private Image IconRef;

    public void Show(Sprite icon, Vector2 screenPos) {
        IconRef.sprite = icon;
        Move(screenPos);
        gameObject.SetActive(true);
    }

    public void Move(Vector2 screenPos) {
        transform.position = screenPos;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
