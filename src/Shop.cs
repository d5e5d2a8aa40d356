using UnityEngine;

/// <summary>
/// The spell shop screen (ScrShop of both screen stacks): the spell slots sell charges, and in the
/// menu each spell's upgrade buttons open its confirmation.
/// </summary>
public class Shop : ScreenMenuBase
{
    /// <summary>
    /// Indexed by spell id.
    /// </summary>
    [SerializeField]
    private UiButtonUpgradeSpell[] buttonsSpell = new UiButtonUpgradeSpell[0];

    [SerializeField]
    private UiButtonUpgradeAttack[] buttonsAttack = new UiButtonUpgradeAttack[0];

    /// <summary>
    /// The screen that sells gold.
    /// </summary>
    public ScreenMenuBase ScrGold;

    private GameEvent[] spellClicked;

    private GameEvent[] attackClicked;

    /// <summary>
    /// Opens the screen that sells gold on the stack of the loaded scene.
    /// </summary>
    public static void NotEnoughGold()
    {
        if (Scenes.IsLoaded(Scenes.Menu))
        {
            ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
            mgr.Push(mgr.ScrShop.ScrGold);
        }
        else
        {
            ScreenMgrGame mgr = GlobalBehaviour<ScreenMgrGame>.Instance;
            mgr.Push(mgr.ScrShop.ScrGold);
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        WindowRef.OnBackClicked += WindowRef_OnBackClicked;
        if (spellClicked == null)
        {
            // One handler a button, each knowing its spell.
            spellClicked = new GameEvent[buttonsSpell.Length];
            attackClicked = new GameEvent[buttonsAttack.Length];
            for (int i = 0; i < buttonsSpell.Length; i++)
            {
                int id = i;
                spellClicked[i] = () => UpgradeSpell_OnClicked(id);
                attackClicked[i] = () => UpgradeAttack_OnClicked(id);
            }
        }
        for (int i = 0; i < buttonsSpell.Length; i++)
        {
            buttonsSpell[i].SpellId = i;
            buttonsSpell[i].OnUpgradeClicked += spellClicked[i];
            buttonsAttack[i].SpellId = i;
            buttonsAttack[i].OnUpgradeClicked += attackClicked[i];
        }
    }

    public override void OnClose()
    {
        WindowRef.OnBackClicked -= WindowRef_OnBackClicked;
        for (int i = 0; i < buttonsSpell.Length; i++)
        {
            buttonsSpell[i].OnUpgradeClicked -= spellClicked[i];
            buttonsAttack[i].OnUpgradeClicked -= attackClicked[i];
        }
        base.OnClose();
    }

    private void WindowRef_OnBackClicked()
    {
        if (Scenes.IsLoaded(Scenes.Menu))
        {
            GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
        }
        else
        {
            GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
        }
    }

    /// <summary>
    /// SpellId is set before Push, because the confirmation screen reads it in OnOpen.
    /// </summary>
    private static void UpgradeSpell_OnClicked(int spellId)
    {
        ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
        mgr.ScrConfirmSpell.SpellId = spellId;
        mgr.Push(mgr.ScrConfirmSpell);
    }

    private static void UpgradeAttack_OnClicked(int spellId)
    {
        ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
        mgr.ScrConfirmAttack.SpellId = spellId;
        mgr.Push(mgr.ScrConfirmAttack);
    }
}
