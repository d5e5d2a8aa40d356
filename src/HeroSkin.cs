/*
 * Shows a hero built from six sprite bones. In the editor it copies each assigned sprite onto its
 * bone renderer. At runtime, SetDisabled fades every bone toward one of two tint colors.
 */
using UnityEngine;
using DG.Tweening;

public class HeroSkin : MonoBehaviour
{
	[Header ("Sprites")]
	[SerializeField] private Sprite SprHead;
	[SerializeField] private Sprite SprArmLeft;
	[SerializeField] private Sprite SprArmRight;
	[SerializeField] private Sprite SprBody;
	[SerializeField] private Sprite SprWeapon;
	[SerializeField] private Sprite SprSign;

	[SerializeField, Header("Bones")] private SpriteRenderer BoneHead;
	[SerializeField] private SpriteRenderer BoneArmLeft;
	[SerializeField] private SpriteRenderer BoneArmRight;
	[SerializeField] private SpriteRenderer BoneBody;
	[SerializeField] private SpriteRenderer BoneWeapon;
	[SerializeField] private SpriteRenderer BoneSign;

	[Header ("Colors")]
	[SerializeField] private Color ColEnabled = Color.white;
	[SerializeField] private Color ColDisabled = Color.gray;

	void Start ()
	{
		
	}

	/// <summary>
	/// Unity calls this in the editor when inspector values change, so sprite edits show on the
	/// bones at once.
	/// </summary>
	private void OnValidate() {

		// A disabled component leaves the bone sprites as they are.
		if (!enabled) {
			return;
		}

		BoneHead.sprite = SprHead;
		BoneArmLeft.sprite = SprArmLeft;
		BoneArmRight.sprite = SprArmRight;
		BoneBody.sprite = SprBody;
		BoneWeapon.sprite = SprWeapon;
		BoneSign.sprite = SprSign;
	}

	public void SetDisabled(bool disabled)
	{
		// For example, SetDisabled(true) tweens all six bones linearly to ColDisabled, gray by
		// default, over one second. SetDisabled(false) tweens them back to ColEnabled.
		Color col = (disabled) ? ColDisabled : ColEnabled;
		float time = 1;
		BoneHead.DOColor(col, time).SetEase(Ease.Linear);
		BoneArmLeft.DOColor(col, time).SetEase(Ease.Linear);
		BoneArmRight.DOColor(col, time).SetEase(Ease.Linear);
		BoneBody.DOColor(col, time).SetEase(Ease.Linear);
		BoneWeapon.DOColor(col, time).SetEase(Ease.Linear);
		BoneSign.DOColor(col, time).SetEase(Ease.Linear);
	}
}
