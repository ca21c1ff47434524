/// <summary>
/// Requests the club and world award chat lists for the turntable named by type, which is set
/// before sync().
/// </summary>
public class PRIVORAGetTurntableChatInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORATrintableType type;

    [PRIVORAAsyncResponse]
    public PRIVORATurntableAwardInfo[] turnTableClubChatInfos;

    [PRIVORAAsyncResponse]
    public PRIVORATurntableAwardInfo[] turnTableWorldChatInfos;

    public PRIVORAGetTurntableChatInfo()
    {
        route = "game.festivalHandler.getTurntableChatInfo";
    }
}
