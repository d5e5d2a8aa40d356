using UnityEngine;

/// <summary>
/// Aims a spell while enabled; CursorPosWorld is IncorrectPos when off the field. PlayerSpells
/// sets the Select and RoundTo flags from the spell's stats.
/// </summary>
public class SpellCursor : MonoBehaviour {
    public static readonly Vector3 IncorrectPos = new Vector3(-1000f, -1000f, 0f);

    public Vector3 CursorPosWorld = IncorrectPos;

    public bool SelectFireball;
    public bool SelectLightning;
    public bool SelectBlizzard;

    public bool SelectRail;
    public bool SelectColumn;
    public bool RoundToRails;
    public bool RoundToColumns;

    [SerializeField]
    private SpriteRenderer SpriteRef;
    /// <summary>
    /// Fireball, Lightning, Blizzard.
    /// </summary>
    [SerializeField]
    private Sprite[] Sprites;
    /// <summary>
    /// The field reaches this far above and below the rails.
    /// </summary>
    [SerializeField]
    private float RailReach = 1f;

    private void OnEnable() {
        CursorPosWorld = IncorrectPos;
        SpriteRef.sprite = Sprites[SelectFireball ? 0 : SelectLightning ? 1 : 2];
    }

    private void OnDisable() {
        SpriteRef.enabled = false;
    }

    /// <summary>
    /// Follows the middle of the fingers down and keeps its place when none is.
    /// </summary>
    private void Update() {
        if (Input.touchCount > 0) {
            Vector2 screen = Vector2.zero;
            for (int i = 0; i < Input.touchCount; i++) {
                screen += Input.GetTouch(i).position;
            }
            CursorPosWorld = Snap(Camera.main.ScreenToWorldPoint(screen / Input.touchCount));
        }
        SpriteRef.enabled = CursorPosWorld != IncorrectPos;

        // A selected rail or column is marked along its whole length.
        ScreenHelper edges = GlobalBehaviour<ScreenHelper>.Instance;
        Vector3 mark = CursorPosWorld;
        Vector3 scale = Vector3.one;
        if (SelectRail) {
            mark.x = (edges.EdgeLeft + edges.EdgeBase) / 2f;
            scale.x = edges.EdgeBase - edges.EdgeLeft;
        }
        if (SelectColumn) {
            mark.y = Camera.main.transform.position.y;
            scale.y = Camera.main.orthographicSize * 2f;
        }
        transform.position = mark;
        transform.localScale = scale;
    }

    private Vector3 Snap(Vector3 pos) {
        RailsMgr rails = GlobalBehaviour<RailsMgr>.Instance;
        ScreenHelper edges = GlobalBehaviour<ScreenHelper>.Instance;
        float railY = rails.Rails[rails.GetClosestRailNum(pos.y)].Position;
        if (Mathf.Abs(pos.y - railY) > RailReach || pos.x < edges.EdgeLeft || pos.x > edges.EdgeBase) {
            return IncorrectPos;
        }
        pos.z = 0f;
        if (RoundToRails) {
            pos.y = railY;
        }
        if (RoundToColumns) {
            pos.x = rails.GetClosestColumnPos(pos.x);
        }
        return pos;
    }
}
