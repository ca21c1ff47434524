/// <summary>
/// 删除玩家
/// </summary>
public class PRIVORADeleteUserWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Only clubId is request data. The login type, user name and phone number come back in the
    /// response.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int clubId;
    [PRIVORAAsyncResponse]
    public CMLoginType type;
    [PRIVORAAsyncResponse]
    public string userName = string.Empty;
    [PRIVORAAsyncResponse]
    public string phoneNumber = string.Empty;

    public PRIVORADeleteUserWrapper()
    {
        route = "game.playerHandler.deleteAccount";
    }
}
