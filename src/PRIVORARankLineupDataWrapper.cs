/// <summary>
/// Reads the season rank and lineup of the club opponentClubId.
/// </summary>
public class PRIVORARankLineupDataWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int opponentClubId;
    [PRIVORAAsyncResponse]
    public PRIVORAArenaClub matchClub;

    public PRIVORARankLineupDataWrapper()
    {
        route = "game.matchHandler.getRankClubInfo";
    }
}
