/// <summary>
/// Sends careerBigId and fullStarType on the getStarReward route, naming the tier by a string such
/// as fullStar2, which generateFullStarString(2) also builds. After the base sync, syncToMemory
/// notifies the player club's event listeners; baseSyncToMemory skips that notice.
/// </summary>
public class CareerRewardWrapper : SyncToMemoryObject
{
    public const string fullStar1 = "fullStar1";
    public const string fullStar2 = "fullStar2";
    public const string fullStar3 = "fullStar3";

    [CCAsyncRequest]
    public int careerBigId;
    [CCAsyncRequest]
    public string fullStarType;

    public static string generateFullStarString(int i) {
        return "fullStar" + i;
    }

    public CareerRewardWrapper()
        : base()
    {
        this.route = "game.matchHandler.getStarReward";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
    public void baseSyncToMemory() {
        base.syncToMemory();
    }
}
