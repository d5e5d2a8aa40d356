/*
 * Queues targets and fires at them one at a time from a coroutine. Attack adds each target only
 * once, and only while PlayerState allows shooting. StartAttacking picks a spell id from a table
 * built from profile attack levels and enabled slots, and StopAttacking sets MageId to -1, which
 * parks the loop. Each pass drops dead targets, spawns a bullet at the oldest queued target, draws
 * the next spell id and then waits AttackDelay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : GlobalBehaviour<PlayerAttack>, IGlobal {
    [SerializeField]
    private LayerMask layerShoot=-1;

    private List<Targetable> targetList;
    private WaitForSecondsUnscaled WaitForDelay;
    private RandomTable<int> MageTable;

    private float attackDelay=0.025f;
    private int mageId=-1;

    private bool shooting=true;
    public event GameEvent<int> OnMageIdChanged;

    public LayerMask LayerShoot {
        get {
            return layerShoot;
        }
    }

    public int MageId {
        get {
            return mageId;
        }
        set {
            mageId=value;
            if(OnMageIdChanged!=null) {
                OnMageIdChanged(mageId);
            }
        }
    }

    public float AttackDelay {
        get {
            return attackDelay;
        }
        set {
            attackDelay=value;
            // The loop yields this cached object, so rebuilding it here makes the new delay apply
            // from the next shot.
            WaitForDelay=new WaitForSecondsUnscaled(AttackDelay);
        }
    }

    public bool CanShoot {
        get {
            // onCooldown returns false, so this comes down to whether a spell id is currently
            // chosen.
            return !onCooldown && MageId>-1;
        }
    }

    private bool onCooldown {
        get {
            return false;
        }
    }

    public bool Inited {
        get;
        set;
    }

    private void Awake() {
        InitInstance();
    }

    protected override void InitSelf() {
        base.InitSelf();
        this.targetList=new List<Targetable>();
        this.WaitForDelay=new WaitForSecondsUnscaled(AttackDelay);
        StartCoroutine(AttackLoop());
    }

    public void Attack(Targetable target) {
        if(!GlobalBehaviour<PlayerState>.Instance.ShootingAllowed) {
            return;
        }

        if(targetList.Contains(target)) {
            return;
        }
        targetList.Add(target);
    }

    private void CreateMageTable() {
        var profile=GlobalBehaviour<ProfileLoader>.Instance.Active;
        // The table is built once, on the first StartAttacking, so slots disabled afterwards do
        // not change it. Fireball is always added with its level plus 2, and the other spells with
        // their level plus 1, so at level 0 the values are 2, 1 and 1.
        MageTable=new RandomTable<int>(0);
        MageTable.Add(SpellBook.FireballId,  profile.BasicAttackLevels[SpellBook.FireballId].Value+2);
        if(!GlobalBehaviour<PlayerSpells>.Instance.IsDisabledSlot(SpellBook.LightningId)) {
            MageTable.Add(SpellBook.LightningId, profile.BasicAttackLevels[SpellBook.LightningId].Value+1);
        }
        if(!GlobalBehaviour<PlayerSpells>.Instance.IsDisabledSlot(SpellBook.BlizzardId)) {
            MageTable.Add(SpellBook.BlizzardId,  profile.BasicAttackLevels[SpellBook.BlizzardId].Value+1);
        }
    }

    public void StartAttacking() {
        if(MageTable==null) {
            CreateMageTable();
        }
        MageId=MageTable.Get(0);
    }

    public void StopAttacking() {
        MageId=-1;
    }

    private IEnumerator AttackLoop() {
        shooting=true;
        while(shooting) {
            //wait unti we can attack
            while(MageId<=-1) {
                yield return null;
            }

            // Walking backwards means RemoveAt never shifts an entry that has not been checked
            // yet.
            int i = targetList.Count-1;
            while(i>=0) {
                if(targetList[i].IsDead) {
                    targetList.RemoveAt(i);
                }
                i--;
            }

            if(targetList.Count>0) {
                int targetId=0;

                Targetable target=targetList[targetId];

                // Fake targets get bullets without blood.
                bool blood=!(target is FakeTargetShoot);

                GlobalBehaviour<BulletMgr>.Instance.Spawn(target, MageId, blood);
                targetList.RemoveAt(targetId);

                // The spell id is drawn again after every shot, and each draw also raises
                // OnMageIdChanged.
                MageId=MageTable.Get(0);
                yield return WaitForDelay;
            } else {
                yield return null;
            }
        }
    }

}
