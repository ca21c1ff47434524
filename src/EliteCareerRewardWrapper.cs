/// <summary>
/// Same flow as CareerRewardWrapper on the getEliteStarReward route, keyed by eliteCareerBigId:
/// fullStarType names the tier, e.g. generateFullStarString(3) gives fullStar3, and syncToMemory
/// notifies the player club's listeners after the base sync while baseSyncToMemory does not.
/// </summary>
public class EliteCareerRewardWrapper : SyncToMemoryObject
{
    public const string fullStar1 = "fullStar1";
    public const string fullStar2 = "fullStar2";
    public const string fullStar3 = "fullStar3";

    [CCAsyncRequest]
    public int eliteCareerBigId;
    [CCAsyncRequest]
    public string fullStarType;

    public static string generateFullStarString(int i) {
        return "fullStar" + i;
    }

    public EliteCareerRewardWrapper()
        : base()
    {
        this.route = "game.matchHandler.getEliteStarReward";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
