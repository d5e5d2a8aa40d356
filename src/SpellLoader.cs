/*
 * Loads the spell book asset from Resources on every read.
 */
using UnityEngine;

public class SpellLoader : GlobalBehaviour<SpellLoader>
{
    public SpellBook SpellBookRef
    {
        get { return Resources.Load<SpellBook>("SpellBook"); }
    }
}
