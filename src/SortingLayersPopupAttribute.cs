/// <summary>
/// Marks an int field that holds a sorting layer id (the editor shows it as a popup).
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class SortingLayersPopupAttribute : System.Attribute
{
}
