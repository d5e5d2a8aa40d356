/*
 * Ties each player spell slot to the Hero at the same index in Refs. On game start it subscribes
 * to spell cast and lock events. It then enables one hero per slot, applies each slot's current
 * lock state, and unsubscribes from game start so this setup runs once.
 */
using UnityEngine;

public class Heroes : MonoBehaviour {

    /// <summary>
    /// Must hold at least as many heroes as PlayerSpells has slots, in slot order.
    /// </summary>
    [SerializeField] private Hero[] Refs;

    public bool Inited { get; set; }

    void Start()
    {
        GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted += SequenceSpawner_OnGameStarted;
    }

    void SequenceSpawner_OnGameStarted()
    {
		GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted += PlayerSpells_OnSpellCasted;
		GlobalBehaviour<PlayerSpells>.Instance.OnSpellLockedChanged += PlayerSpells_OnSpellLocked;
        
        for (int i = 0; i < GlobalBehaviour<PlayerSpells>.Instance.Slots.Length; i++)
		{
			Refs[ i ].enabled = true;

			PlayerSpells_OnSpellLocked(
				spellId: i,
				locked: GlobalBehaviour<PlayerSpells>.Instance.IsLockedSlot(i)
			);
		}

		// Removing this handler makes the setup run only on the first game start.
		GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted -= SequenceSpawner_OnGameStarted;
	}

	private void OnDisable() {
		// Unsubscribes only when a PlayerSpells instance exists.
		if (GlobalBehaviour<PlayerSpells>.HasInstance)
		{
			GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted -= PlayerSpells_OnSpellCasted;
			GlobalBehaviour<PlayerSpells>.Instance.OnSpellLockedChanged -= PlayerSpells_OnSpellLocked;
		}
	}

	public bool IsOnCooldown(int slotId) {
		return Refs[slotId].IsOnCooldown;
    }

	public void Hide(int i) {
		Refs[i].gameObject.SetActive(false);
    }

	void PlayerSpells_OnSpellLocked(int spellId, bool locked)
	{
		// Heroes hidden through Hide ignore lock changes.
		if (Refs[spellId].gameObject.activeSelf)
		{
			Refs[spellId].SetLocked(locked);
		}
	}

	void PlayerSpells_OnSpellCasted (int spellId)
	{
		// Heroes hidden through Hide ignore casts.
		if (Refs[spellId].gameObject.activeSelf)
		{
			Refs[spellId].Attack();
		}
	}
}
