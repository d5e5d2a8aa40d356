using UnityEngine;

/// <summary>
/// The hero of one spell slot, drawn by HeroSkin and greyed while locked.
/// </summary>
public class Hero : MonoBehaviour {
    [SerializeField]
    private HeroSkin SkinRef;

    private float cooldownLeft;

    public bool IsOnCooldown {
        get { return cooldownLeft > 0f; }
    }

    public void SetLocked(bool locked) {
        SkinRef.SetDisabled(locked);
    }

    public void Attack() {
        throw new System.NotImplementedException();
    }
}
