using UnityEngine;

public class UnitExploded : MonoBehaviour 
{
	[SerializeField]
	private UnitRefs Refs;

	[SerializeField]
	private AnimationCurve HeightCurve;
	private float heightMax;

	[SerializeField]
	private float TimeMax = 3f;
	private float time;

	private float angle;

	[SortingLayersPopup]
	[SerializeField]
	private int layerFlying = -1;

	public void StartMoving(float damage)
	{
		// Being enabled marks the flight as active, so a second explosion during the flight is
		// ignored.
		if (enabled)
		{
			return;
		}
		Refs.AnimRef.enabled = false;
		Refs.DeadRef.DontAutoPool = true; // nie robimy automatycznego poolowania
		Refs.StatusRef.RemoveAll();
	
		Refs.BodyRef.velocity = Vector2.zero; // zatrzymanie
		
		posStart = transform.position;
		angle = Random.Range(-120f, 120f); // RANDOM ROTACJI
		Refs.tr.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

		// Flight distance is capped at 5 units however large the damage; height is 0.75 of the
		// distance, at least 1.
		Vector2 offset = Random.insideUnitCircle * Mathf.Min(damage, 5);
		
		heightMax = Mathf.Max(1f, offset.magnitude * 0.75f);
		posEnd = posStart + (Vector3)offset;

		// Only the upward landing position is limited, to the background edge; the start and the
		// arc are not.
		if(posEnd.y > GlobalBehaviour<ScreenHelper>.Instance.EdgeBackground) // nie wychodzi poza głębokie tło 
		{
			posEnd.y = GlobalBehaviour<ScreenHelper>.Instance.EdgeBackground;
		}
		
		sortingLayerOld = Refs.SpriteRef.sortingLayerID;
		Refs.SpriteRef.sortingLayerID = layerFlying;

		time = 0f;
		enabled = true;
	}

    Vector3 posStart = Vector3.zero;
    Vector3 posEnd = Vector3.zero;

	int sortingLayerOld = -1;

	void LateUpdate()
	{
		// time runs from 0 to 1 over TimeMax seconds; with TimeMax 3 it reaches 1 after 3 seconds.
		time += Time.deltaTime / TimeMax;
		// The shadow keeps zero rotation and stays on the ground line while the sprite rises on
		// the curve.
		Refs.ShadowRef.RenderTr.rotation = Quaternion.identity;

		Refs.tr.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

		// animowanie
		if(time <= 1f)
		{
			Vector3 posXZ = Vector3.Lerp(posStart, posEnd, time);
			Vector3 posY = new Vector3(0f, HeightCurve.Evaluate(time) * heightMax, 0f);
		
			Refs.tr.position = posXZ + posY;
			Refs.ShadowRef.RenderTr.position = posXZ;
		}

		if(time >= 1f)
		{
			Refs.SpriteRef.sortingLayerID = sortingLayerOld;
			Refs.DeadRef.DontAutoPool = false;
			Refs.AnimRef.enabled = true;
			enabled = false;

			// The sorting layer, auto pooling and animator are restored and the flight is ended
			// before Die, so the dead unit renders and pools normally and can be thrown again.
			Refs.CtrlRef.Die();
		}
	}
}
