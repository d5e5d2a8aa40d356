/// <summary>
/// Fires the basic attack: a bullet from the mage hero of that id flies to its target.
/// </summary>
public class BulletMgr : GlobalBehaviour<BulletMgr> {
    public event GameEvent OnShoot;

    private void Awake() {
        InitInstance();
    }

    public void Spawn(Targetable target, int mageId, bool blood) {
        throw new System.NotImplementedException();
    }
}
