/// <summary>
/// Reply entry holding one first ten-draw flag, 1 or 0.
/// </summary>
public class DrawTenTimesList : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int drawTenTimesCount; //1或0
}
