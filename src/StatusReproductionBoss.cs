using UnityEngine;

/// <summary>
/// The mega boss spawns aliens beside it now and then, from the wave's table: Count of them, on
/// the rails below and above by turns; none once the game is over.
/// </summary>
public class StatusReproductionBoss : StatusEffect {
    [SerializeField]
    private float Interval = 6f;
    [SerializeField]
    private int Count = 2;

    private void Update() {
        timer += Time.deltaTime;
        if (timer < Interval || !owner.OnScreen || GlobalBehaviour<SequenceSpawner>.Instance.Over) {
            return;
        }
        timer = 0f;
        int rails = GlobalBehaviour<RailsMgr>.Instance.Rails.Length;
        for (int i = 0; i < Count; i++) {
            int rail = owner.RailRef.Rail + (i % 2 == 0 ? 1 : -1);
            if (rail < 0 || rail >= rails) {
                continue;
            }
            UnitStats stats = GlobalBehaviour<SequenceSpawner>.Instance.Wave.TableRandom.Get();
            UnitRefs unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(stats, EUnitType.Normal, rail, -1);
            unit.tr.position = new Vector3(owner.tr.position.x, unit.tr.position.y);
            unit.CtrlRef.StartMoving();
        }
    }
}
