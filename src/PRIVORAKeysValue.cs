/// <summary>
/// Plain holder for a column name, its description and an integer value.
/// </summary>
public sealed class PRIVORAKeysValue
{
    public string col;
    public string colDescription;
    public int value;
}
