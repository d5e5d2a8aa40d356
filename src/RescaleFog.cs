/*
 * Places the fog layer for a level. It is hidden on the last level; otherwise its bottom anchor
 * moves to pos and the particle count falls linearly as the level rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class RescaleFog : MonoBehaviour
{
	[SerializeField]
	private RectTransform RectSelf = null;

	[SerializeField]
	private RectTransform RectFogParent = null;

	[SerializeField]
	private ParticleSystem FogRef = null;

	[SerializeField]
	private Image FogPlane = null;

	[SerializeField]
	private Image FogGradient = null;

	public void Rescale(float pos, int lvl)
	{
		// Disable at last level
		if(lvl == (LevelMgr.LevelMax))
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		RectSelf.anchorMin = RectSelf.anchorMin.WithY(pos);

		var shape = FogRef.shape;
		shape.box = new Vector3(1280f, RectFogParent.rect.height, 1f);

		float max = LevelMgr.LevelMax - 1;
		// Float division, because max is a float. If LevelMax were 10, max is 9: level 3 gives
		// round(100 × 6/9) = 67 particles, and level 9 gives 0.
		FogRef.maxParticles = Mathf.RoundToInt(100f * (1f - (lvl / max)));

		bool prev = FogPlane.enabled;
		bool current = FogRef.maxParticles > 0;

		// The plane and gradient are shown only while any particles remain, and are touched only
		// when that state changes.
		if (current != prev)
		{
			FogPlane.enabled = current;
			FogGradient.enabled = current;
		}
	}
}
