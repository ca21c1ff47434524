/// <summary>
/// Sends cardId on the cardPerfectInheritNeedCoupom route and reads normonCoupom and needCoupom
/// back, each starting at -99; both sync methods only run the base sync.
/// </summary>
public class CardPerfectInheritNeedCoupomWrapper : SyncToMemoryObject
{

    [CCAsyncResponse]
    public int normonCoupom = -99;
    [CCAsyncResponse]
    public int needCoupom = -99;
    [CCAsyncRequest]
    public int cardId = -99;
    public CardPerfectInheritNeedCoupomWrapper() :
        base()
    {
        this.route = "game.cardHandler.cardPerfectInheritNeedCoupom";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
