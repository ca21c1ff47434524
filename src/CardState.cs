/// <summary>
/// Networked entity read from a table: id, rate, color and memo columns.
/// </summary>
public class CardState : CCAsyncNetEntity
{
    [CCTableCol]
    public int id;
    [CCTableCol]
    public int rate;
    [CCTableCol]
    public string color;
    [CCTableCol]
    public string memo;

}
