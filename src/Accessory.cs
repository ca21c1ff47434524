/// <summary>
/// Mail attachment: item class, id and amount, with -99 meaning not sent.
/// </summary>
public class Accessory : CCAsyncNetEntity
{
    [CCAsyncResponse] public ClassType type;
    [CCAsyncResponse] public int number = -99;
}
