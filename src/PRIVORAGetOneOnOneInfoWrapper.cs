/*
 * Requests one-on-one match info and copies the current and total times and the pairing list into
 * the player's club. Values marked as unset are skipped. The win and lose rewards stay on this
 * object.
 */
using IFix;

public class PRIVORAGetOneOnOneInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int curOneOnOneTime;

    [PRIVORAAsyncResponse]
    public int totalOneOnOneTime;

    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePKInfo[] oneOnOnePkInfos;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup winReward;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup loseReward;

    public PRIVORAGetOneOnOneInfoWrapper()
    {
        route = "game.matchHandler.getOneOnOneInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // A time overwrites the club's stored value only when it is not -99, so -99 leaves the old
        // value in place. A null pairing array likewise keeps the previous list.
        if (curOneOnOneTime != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.curOneOnOneTime = this.curOneOnOneTime;
        }
        if (totalOneOnOneTime != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.totalOneOnOneTime = this.totalOneOnOneTime;
        }
        if (oneOnOnePkInfos != null)
        {
            DFCGM.current.PRIVORAPlayerClub.oneOnOnePkInfos = this.oneOnOnePkInfos;
        }
    }
}
