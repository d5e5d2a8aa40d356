/*
 * Watches the charge counts of the unlocked spells and, once one runs dry, opens a step that lifts
 * that spell's slot above the tutorial overlay. The charge handler records which slot to show.
 * WaitForShow polls until a slot is set and no tutorial screen is open, then calls Open. Opening
 * the shop clears the hint text, and closing the shop ends the step. Cleanup then puts the slot
 * back, saves the seen flag and pops the screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutRunOutOfSpells : TutorialEntry {
    private RectTransform slotRect;
    private Transform slotParentOld;

    /// <summary>
    /// -1 means no empty spell has been found yet, and WaitForShow keeps waiting while it stays
    /// negative.
    /// </summary>
    private int slotId = -1;
    private TutorialContext contextTmp;

    /// <summary>
    /// Valid only once slotId is 0 or more, which holds by the time Open runs.
    /// </summary>
    private SpellSlot Slot {
        get { return GlobalBehaviour<PlayerSpells>.Instance.Slots[slotId]; }
    }

    public override IEnumerator WaitForShow() {
        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;

        if (p.SpellsUnlocked[SpellBook.FireballId].Value) {
            p.SpellCharges[SpellBook.FireballId].OnChanged += SpellCharges_OnChanged;
        }

        if (p.SpellsUnlocked[SpellBook.LightningId].Value) {
            p.SpellCharges[SpellBook.LightningId].OnChanged += SpellCharges_OnChanged;
        }

        if (p.SpellsUnlocked[SpellBook.BlizzardId].Value) {
            p.SpellCharges[SpellBook.BlizzardId].OnChanged += SpellCharges_OnChanged;
        }

        // One step at a time: a spell run out during another step opens this one after it ends.
        ScreenMgrGame screens = GlobalBehaviour<ScreenMgrGame>.Instance;
        while (slotId < 0 || screens.IsOpened(screens.ScrTutorial)) {
            yield return null;
        }
        Open();
    }

    /// <summary>
    /// On the first count at or below zero, all three handlers are removed so that later changes
    /// are ignored. Every spell is then scanned, and slotId ends at the highest index that is
    /// unlocked with exactly 0 charges. For example, with spells 0 and 2 both at 0, slot 2 is
    /// chosen.
    /// </summary>
    private void SpellCharges_OnChanged(int charges) {
        if (charges <= 0) {
            Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;

            p.SpellCharges[SpellBook.FireballId].OnChanged -= SpellCharges_OnChanged;
            p.SpellCharges[SpellBook.LightningId].OnChanged -= SpellCharges_OnChanged;
            p.SpellCharges[SpellBook.BlizzardId].OnChanged -= SpellCharges_OnChanged;

            for (int i = 0; i < SpellBook.Count; i++) {
                if (p.SpellsUnlocked[i].Value && p.SpellCharges[i].Value == 0) {
                    slotId = i;
                }
            }
        }
    }

    protected override void Prepare(TutorialContext context) {
        context.SetText("You ran out of spells\nTap to restore your stock");

        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;

        // The slot moves under the tutorial root with its local layout kept (false), and its old
        // parent is stored for Cleanup.
        slotRect = Slot.GetComponent<RectTransform>();
        slotParentOld = slotRect.parent;

        slotRect.SetParent(context.RootRef, false);

        // Kept so that the shop-open handler can clear the hint text after Prepare returns.
        contextTmp = context;

        GlobalBehaviour<ScreenMgrGame>.Instance.ScrShop.IsPopup = true;
        GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenOpened += ScreenMgrGame_OnScreenOpened;
        GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenClosed += ScreenMgrGame_OnScreenClosed;
    }

    private void ScreenMgrGame_OnScreenOpened(ScreenBase scr) {
        if (scr == GlobalBehaviour<ScreenMgrGame>.Instance.ScrShop) {
            if (contextTmp != null) {
                contextTmp.SetText(string.Empty);
                contextTmp = null;
            }

            GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenOpened -= ScreenMgrGame_OnScreenOpened;
        }
    }

    private void ScreenMgrGame_OnScreenClosed(ScreenBase scr) {
        if (scr == GlobalBehaviour<ScreenMgrGame>.Instance.ScrShop) {
            // Each screen handler removes itself after firing once for the shop.
            GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenClosed -= ScreenMgrGame_OnScreenClosed;

            TutorialClosed();
        }
    }

    protected override void Cleanup(TutorialContext context) {
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;

        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;

        p.SpellCharges[SpellBook.FireballId].OnChanged -= SpellCharges_OnChanged;
        p.SpellCharges[SpellBook.LightningId].OnChanged -= SpellCharges_OnChanged;
        p.SpellCharges[SpellBook.BlizzardId].OnChanged -= SpellCharges_OnChanged;

        p.TutRunOutOfSpells.Value = true;
        p.Save();

        GlobalBehaviour<ScreenMgrGame>.Instance.ScrShop.IsPopup = false;
        GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenOpened -= ScreenMgrGame_OnScreenOpened;
        GlobalBehaviour<ScreenMgrGame>.Instance.OnScreenClosed -= ScreenMgrGame_OnScreenClosed;

        // The slot returns to its old parent as the last child, which may not be its original
        // place among its siblings.
        slotRect.SetParent(slotParentOld, false);
        slotRect.SetAsLastSibling();

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
    }

    protected override void Tick(TutorialContext context) {
    }
}
