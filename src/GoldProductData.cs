using UnityEngine;

/// <summary>
/// A pack of gold sold for money.
/// </summary>
public class GoldProductData : ScriptableObject
{
    public string Id;
    public int Gold;
    public string Dollars;
    public Sprite Icon;
}
