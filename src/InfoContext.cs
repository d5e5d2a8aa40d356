using UnityEngine;

/// <summary>
/// Scene references that an InfoEntry works on while it shows.
/// </summary>
public class InfoContext : MonoBehaviour
{
}
