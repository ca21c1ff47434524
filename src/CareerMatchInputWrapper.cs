/// <summary>
/// Starts a career match. The request values are kept only in encrypted form.
/// </summary>
public class CareerMatchInputWrapper : SyncToMemoryObject
{
    private long careerSmallId_;

    [CCEncrypt]
    [CCAsyncRequest]
    public int careerSmallId
    {
        get { return decryptInt(careerSmallId_); }
        set { careerSmallId_ = encryptInt(value); }
    }

    private long matchType_;

    [CCEncrypt]
    [CCAsyncRequest]
    public int matchType
    {
        get { return decryptInt(matchType_); }
        set { matchType_ = encryptInt(value); }
    }

    public CareerMatchInputWrapper()
    {
        route = "game.matchHandler.challengeMatch";
    }
}
