/*
 * Holds the references of one pooled obstacle; the pool hooks are empty, and OnSpawned prepares it
 * each time ObstacleMgr spawns it.
 */
using UnityEngine;

[SelectionBase]
public class ObstaclePoolable : MonoBehaviour, IPoolable
{
    public ObstacleDamagable DamagableRef;
    public ObstacleTouch TouchRef;
    public RandomSprite RandomSpriteRef;
    public SpriteRenderer RenderRef;
    public SpriteRenderer ShadowRef;
    public SpriteRenderer DragRef;
    public AnimBump BumpRef;

    [SerializeField]
    Transform HeadRef;

    public void OnCreated()
    {
        
    }

    public void PoolMe()
    {
        
    }

    public void OnPooled()
    {

    }

    public void OnUnpooled()
    {
       
    }

    public void OnSpawned()
    {
        // Re-enables the touch object that Die switches off, then attaches a health bar at the
        // head transform.
        TouchRef.gameObject.SetActive(true);
        DamagableRef.GetHpBar(HeadRef);

        if (DamagableRef.Explode)
        {
            DamagableRef.HealthMax = 1;
            DamagableRef.Health = 1;
        }
    }
}
