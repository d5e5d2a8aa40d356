/*
 * Gives the shadow renderer's transform for placing it and lets its sprite be swapped.
 */
using UnityEngine;

public class UnitShadow : MonoBehaviour {
    [SerializeField]
    private SpriteRenderer RenderRef;

    public Transform RenderTr {
        get { return RenderRef.transform; }
    }

    public void SetSprite(Sprite sprite) {
        RenderRef.sprite = sprite;
    }
}
