using UnityEngine;

/// <summary>
/// The hero of one spell slot, drawn by HeroSkin and greyed while locked. Heroes enables it once
/// the game starts; a cast plays its attack, which takes AttackTime.
/// </summary>
public class Hero : MonoBehaviour {
    [SerializeField]
    private HeroSkin SkinRef;
    [SerializeField]
    private Animator AnimRef;
    [SerializeField]
    private float AttackTime = 1f;

    private float cooldownLeft;

    public bool IsOnCooldown {
        get { return cooldownLeft > 0f; }
    }

    public void SetLocked(bool locked) {
        SkinRef.SetDisabled(locked);
    }

    public void Attack() {
        AnimRef.Play("Attack", 0, 0f);
        cooldownLeft = AttackTime;
    }

    private void Update() {
        if (cooldownLeft > 0f) {
            cooldownLeft -= Time.deltaTime;
        }
    }
}
