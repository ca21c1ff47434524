/// <summary>
/// Reads the milliseconds until the next energy point; -99 means no countdown.
/// </summary>
public class GetEnergyTimeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int surplusTime = -99;

    public GetEnergyTimeWrapper()
    {
        this.route = "game.playerHandler.getEnergy";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (surplusTime != -99)
        {
            GM.current.playerClub.surplusTime = surplusTime;
        }
    }
}
