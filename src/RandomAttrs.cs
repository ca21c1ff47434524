/// <summary>
/// Random attribute bonuses a free armor received from the server, one value per card attribute.
/// </summary>
public class RandomAttrs : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public float energy;
    [CCAsyncResponse]
    public float speed;
    [CCAsyncResponse]
    public float header;
    [CCAsyncResponse]
    public float shootStrength;
    [CCAsyncResponse]
    public float shoot;
    [CCAsyncResponse]
    public float passBall;
    [CCAsyncResponse]
    public float dribbling;
    [CCAsyncResponse]
    public float spot;
    [CCAsyncResponse]
    public float compete;
    [CCAsyncResponse]
    public float tackle;
    [CCAsyncResponse]
    public float catchSaves;
    [CCAsyncResponse]
    public float kickOff;
}
