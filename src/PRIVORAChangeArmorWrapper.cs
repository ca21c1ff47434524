/// <summary>
/// Moves the armor of each card of cardId2 to the card at the same index of cardId1 when one replaces
/// the other in the lineup; isResult non-zero means the server refused.
/// </summary>
public class PRIVORAChangeArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int isTeamMateLineup;
    [PRIVORAAsyncRequest]
    public int[] cardId1;
    [PRIVORAAsyncRequest]
    public int[] cardId2;
    [PRIVORAAsyncResponse]
    public int isResult;

    public PRIVORAChangeArmorWrapper()
    {
        route = "game.matchHandler.changeArmor";
    }
}
