/// <summary>
/// A pattern of units: Units[rail, column] is positive where a unit goes.
/// </summary>
public class UnitSequence
{
    public readonly int[,] Units;

    /// <summary>
    /// Rails split by '|', one character a column, '1' for a unit; e.g. "1.|.1".
    /// </summary>
    public UnitSequence(string pattern)
    {
        string[] rails = pattern.Split('|');
        Units = new int[rails.Length, rails[0].Length];
        for (int j = 0; j < rails.Length; j++)
        {
            for (int i = 0; i < rails[j].Length; i++)
            {
                Units[j, i] = rails[j][i] == '1' ? 1 : 0;
            }
        }
    }
}
