/// <summary>
/// Keeps static per-slot counts of spells cast and charges bought, which last across scene loads
/// until ResetSpellsUsed zeroes both arrays. Every index must be below PlayerSpells.SlotNum.
/// </summary>
public static class PlayerStats {
    private static int[] ChargesUsed=new int[PlayerSpells.SlotNum];
    private static int[] ChargesBought=new int[PlayerSpells.SlotNum];

    public static int GetCastedCount(int slotId) {
        return ChargesUsed[slotId];
    }

    public static int GetBoughtCount(int slotId) {
        return ChargesBought[slotId];
    }

    public static void SpellBought(int spellId) {
        ChargesBought[spellId]++;
    }

    public static void SpellUsed(int spellId) {
        ChargesUsed[spellId]++;
    }

    public static void ResetSpellsUsed() {
        for(int i=0; i<PlayerSpells.SlotNum; i++) {
            // Bought counts are cleared as well, not only used ones.
            ChargesUsed[i]=0;
            ChargesBought[i]=0;
        }
    }
}
