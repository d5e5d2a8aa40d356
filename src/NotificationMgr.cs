/*
 * Global pool of SpellNotification popups. Spawn shows one for a spell id and charge count, and
 * ignores ids outside the SpellBook range.
 */
using UnityEngine;

public class NotificationMgr : PoolBehaviour<NotificationMgr, SpellNotification>, IGlobal
{
    //----------------------------------------------

    #region IGlobal Members

    public bool Inited { get; set; }

    //----------------------------------------------

    #endregion

    public void Spawn(int spellId, int num)
    {
        if(spellId >= SpellBook.Count || spellId < 0)
        {
            return;
        }

        SpellNotification notif = pool.Get();
        // Moving it to the last sibling draws the newest popup above the older ones.
        notif.transform.SetAsLastSibling();
        notif.SetSpell(spellId);
        notif.SetCharges(num);
        notif.OnSpawned();
    }
}
