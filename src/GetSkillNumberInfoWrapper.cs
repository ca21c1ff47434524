/// <summary>
/// Reads the skill point pool: points held, the cap, milliseconds to the next point, and the price
/// and count of point purchases.
/// </summary>
public class GetSkillNumberInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int skillNumbers;
    [CCAsyncResponse]
    public int maxSkillNumbers;
    [CCAsyncResponse]
    public int skillSurplusTime;
    [CCAsyncResponse]
    public int nextDiamond;
    [CCAsyncResponse]
    public int everyBuySkillTimes;
    [CCAsyncResponse]
    public int skillBuyTimes;

    public GetSkillNumberInfoWrapper()
    {
        this.route = "game.cardHandler.getSkillNumberInfo";
    }
}
