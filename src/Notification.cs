/*
 * Pooled UI popup that stays fully visible for TimeAlive seconds, then fades its CanvasGroup out
 * and calls PoolMe. OnSpawned restores alpha to 1 and OnPooled resets the timer, so a reused
 * instance starts a fresh cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour, IPoolable
{
	[SerializeField] protected CanvasGroup GroupRef = null;
	[SerializeField] protected Text LabelRef = null;
	[SerializeField] protected Image IconRef = null;

	private float timer = 0;
	[SerializeField] protected float TimeAlive = 3f;

	// IPoolable

	public virtual void PoolMe()
	{
		
	}

	public virtual void OnCreated()
	{
		
	}

	public virtual void OnPooled()
	{
		timer = 0;
	}

	public virtual void OnSpawned()
	{
		GroupRef.alpha = 1;
	}

	public virtual void OnUnpooled()
	{
		
	}

	// MonoBehaviour

	private void Update()
	{
		timer += Time.deltaTime;

		if(timer >= TimeAlive)
		{
			// Alpha drops by 3 per second, so a fade from 1 takes about a third of a second.
			GroupRef.alpha -= Time.deltaTime * 3;

			if(GroupRef.alpha <= 0)
			{
				PoolMe();
			}
		}
	}
}
