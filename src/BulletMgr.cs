using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires the basic attack: a bullet from the mage hero of that id flies to its target and deals
/// that attack's damage at the profile's level, doubled on a critical hit.
/// </summary>
public class BulletMgr : GlobalBehaviour<BulletMgr> {
    private class Bullet {
        public Transform Tr;
        public Targetable Target;
        public Vector3 Dest;
        public int MageId;
    }

    // The mage heroes' places and their bullets, by mage id.
    [SerializeField]
    private Transform[] MageRefs;
    [SerializeField]
    private GameObject[] Prefabs;
    [SerializeField]
    private float Speed = 30f;

    private readonly List<Bullet> bullets = new List<Bullet>();
    private RaycastHit2D[] hits = new RaycastHit2D[1];

    public event GameEvent OnShoot;

    private void Awake() {
        InitInstance();
    }

    public void Spawn(Targetable target, int mageId, bool blood) {
        var bullet = new Bullet() { Target = target, MageId = mageId };
        bullet.Tr = Instantiate(Prefabs[mageId], transform).transform;
        bullet.Tr.position = MageRefs[mageId].position;
        bullets.Add(bullet);

        GlobalBehaviour<PlayerScore>.Instance.BulletsShot++;
        if (OnShoot != null) {
            OnShoot();
        }
    }

    private void Update() {
        for (int i = bullets.Count - 1; i >= 0; i--) {
            var bullet = bullets[i];
            // A target that dies on the way is still flown to, at its last place.
            if (!bullet.Target.IsDead) {
                bullet.Dest = bullet.Target.transform.position.WithZ(bullet.Tr.position.z);
            }
            bullet.Tr.position = Vector3.MoveTowards(bullet.Tr.position, bullet.Dest, Speed * Time.deltaTime);
            if (bullet.Tr.position == bullet.Dest) {
                bullets.RemoveAt(i);
                Hit(bullet);
                Destroy(bullet.Tr.gameObject);
            }
        }
    }

    private void Hit(Bullet bullet) {
        var target = bullet.Target;
        var fake = target as FakeTargetShoot;
        if (fake != null) {
            // A point target stands for whatever alien is there when the bullet lands.
            int hitCount = Physics2D.RaycastNonAlloc(bullet.Dest, Vector2.zero, hits, 0.0f, GlobalBehaviour<PlayerAttack>.Instance.LayerShoot);
            fake.PoolMe();
            target = hitCount > 0 ? hits[0].collider.GetComponent<Targetable>() : null;
        }
        if (target == null || target.IsDead) {
            return;
        }

        var data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
        int level = GlobalBehaviour<ProfileLoader>.Instance.Active.BasicAttackLevels[bullet.MageId].Value;
        float dmg = data.GetValue(SkillsData.GetAttackDamageId(bullet.MageId), level);
        if (Random.value < data.GetValue(SkillsData.GetAttackCritId(bullet.MageId), level)) {
            dmg *= 2f;
        }
        target.Damagable.ApplyDamage(dmg, EDamageSource.Bullet);
    }
}
