/*
 * Replays the Animator state "fx" from its start, either on a click or, unless ClickOnly is set,
 * after a random delay between delayMin and delayMax that restarts when each play ends. isplaying
 * gates both paths, so a click during playback is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RandomizedAnim : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private Animator animRef = null;

	[SerializeField]
	private bool ClickOnly = false;

	[SerializeField]
	private bool StartsIdle = false;

	[SerializeField]
	private float delayMin = 1f;

	[SerializeField]
	private float delayMax = 10f;

	private float timer = 0;
	private float time;
	private int hash = -1;
	private bool isplaying = true;

	private void OnEnable()
	{
		timer = 0;
		time = UnityEngine.Random.Range(delayMin, delayMax);
	}

	private void Start()
	{
		hash = Animator.StringToHash("fx");

		if(ClickOnly || StartsIdle)
		{
			isplaying = false;
		}
	}

	// IPointerClickHandler
	public void OnPointerClick(PointerEventData eventData)
	{
		if(!isplaying)
		{
			Animate();
		}
	}

	private void Update()
	{
		if(ClickOnly) { return; }

		if (isplaying)
		{
			// A normalizedTime of 1 or more means one full pass of the current state on layer 0
			// has played.
			if(animRef.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
				isplaying = false;
				timer = 0;
				time = UnityEngine.Random.Range(delayMin, delayMax);
			}
		}
		else
		{
			// Unscaled time keeps the idle countdown running even when Time.timeScale is 0.
			timer += Time.unscaledDeltaTime;
			if(timer >= time)
			{
				Animate();
			}
		}
	}

	void Animate()
	{
		isplaying = true;
		animRef.Play(hash, 0, 0);
	}
}
