/// <summary>
/// Reply entry giving a formation's cost number for a number of hours.
/// </summary>
public class FormationCost : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int formationId;

    [CCAsyncResponse]
    public int hours;

    [CCAsyncResponse]
    public int costNumber;
}
