/// <summary>
/// Spends skill points on a card's skills: addNumber1..4 points on cardSkillId1..4, or one level on
/// cardSkillId. The reply carries the pool state; restSkillNumbers, currentSkillNumbers and
/// totolAddMoney are the board's local tally and are not sent.
/// </summary>
public class CardSkillUpgradeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int cardSkillId;
    [CCAsyncRequest]
    public int cardSkillId1;
    [CCAsyncRequest]
    public int cardSkillId2;
    [CCAsyncRequest]
    public int cardSkillId3;
    [CCAsyncRequest]
    public int cardSkillId4;
    [CCAsyncRequest]
    public int addNumber1;
    [CCAsyncRequest]
    public int addNumber2;
    [CCAsyncRequest]
    public int addNumber3;
    [CCAsyncRequest]
    public int addNumber4;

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

    public int restSkillNumbers;
    public int currentSkillNumbers;
    public int totolAddMoney;

    public CardSkillUpgradeWrapper()
    {
        this.route = "game.cardHandler.cardSkillUpgrade";
    }

    /// <summary>
    /// True while points have been added on the board and not yet sent.
    /// </summary>
    public bool needReset()
    {
        return addNumber1 + addNumber2 + addNumber3 + addNumber4 > 0;
    }
}
