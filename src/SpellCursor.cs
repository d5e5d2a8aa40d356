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
}
