/*
 * When OnStart is set, picks one of Sprites at random on Start and applies it as both sprite and
 * overrideSprite; it can also run from the context menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RandomImage : MonoBehaviour
{
	[SerializeField] Image ImageRef = null;
	[SerializeField] Sprite[] Sprites = null;
	[SerializeField] private bool OnStart = true;

	[ContextMenu("Randomize")]
	private void Randomize()
	{
		// The int overload excludes the upper bound, so the index runs from 0 to Length-1.
		ImageRef.sprite = Sprites[UnityEngine.Random.Range(0, Sprites.Length)];
		ImageRef.overrideSprite = ImageRef.sprite;
	}

	private void Start()
	{
		if(OnStart)
		{
			Randomize();
		}
	}
}
