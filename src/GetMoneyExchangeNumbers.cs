/// <summary>
/// Asks how many diamond-to-coin exchanges are left today.
/// </summary>
public class GetMoneyExchangeNumbers : SyncToMemoryObject
{
    /// <summary>
    /// 剩余多少次钻石兑换金币
    /// </summary>
    [CCAsyncResponse]
    public int moneyExchangeTimes;

    public GetMoneyExchangeNumbers()
    {
        route = "game.playerHandler.getMoneyExchangeNumbers";
    }
}
