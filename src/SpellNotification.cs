/*
 * Notification that shows a spell icon and a "+N" charges label. When its fade ends it hands
 * itself back to the NotificationMgr pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellNotification : Notification
{
	[SerializeField] Sprite[] SpellIcons;

	#region IPoolable

	public override void PoolMe ()
	{
		base.PoolMe ();
		GlobalBehaviour<NotificationMgr>.Instance.Recycle(this);
	}

	#endregion

	public void SetSpell(int spellId)
	{
		// spellId indexes SpellIcons directly, so the icons must follow the SpellBook id order.
		IconRef.sprite = SpellIcons[spellId];
	}

	public void SetCharges(int charges)
	{
		LabelRef.text = string.Format("+{0}", charges);
	}

}
