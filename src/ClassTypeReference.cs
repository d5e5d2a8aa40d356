using System;

/// <summary>
/// A class picked by name in the data.
/// </summary>
[Serializable]
public class ClassTypeReference
{
    public string Name;

    public Type Type
    {
        get { return Type.GetType(Name); }
    }
}
