/*
 * On Start, multiplies the object's current scale once by a random factor between min and max.
 */
using UnityEngine;

public class RandomSize : MonoBehaviour
{
	[SerializeField]
	private float min = 0.75f;

	[SerializeField]
	private float max = 1.25f;

	private void Start()
	{
		transform.localScale = transform.localScale * UnityEngine.Random.Range(min, max);
	}
}
