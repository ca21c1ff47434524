/// <summary>
/// Buys skill points with diamonds; the reply carries the new pool state.
/// </summary>
public class BuySkillTimesWrapper : SyncToMemoryObject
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

    public BuySkillTimesWrapper()
    {
        this.route = "game.cardHandler.buySkillTimes";
    }
}
