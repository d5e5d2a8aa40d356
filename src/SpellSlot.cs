using UnityEngine;

/// <summary>
/// One spell on the HUD; its charges live in the profile.
/// </summary>
public class SpellSlot : MonoBehaviour {
    public SpellStats Spell;
    public int SpellId;

    private float cooldownLeft;

    public bool ChargesLeft {
        get { return GlobalBehaviour<ProfileLoader>.Instance.Active.SpellCharges[SpellId].Value > 0; }
    }

    public bool IsOnCooldown {
        get { return cooldownLeft > 0f; }
    }

    public void LockedChanged(bool locked) {
        throw new System.NotImplementedException();
    }

    public void Cooldown() {
        throw new System.NotImplementedException();
    }
}
