/// <summary>
/// Fetches recommended societies and copies each field the response filled into
/// GM.current.playerClub, with the society list reordered by isRecommend. The values -99 and null
/// mark a field as not sent, so a missing field leaves the club's current value alone.
/// </summary>
public class RecommendSociety : SyncToMemoryObject
{

    [CCAsyncResponse]
    public int societyId = -99;
    [CCAsyncResponse]
    public ApplySocietyInfo[] applySocietyInfos;
    [CCAsyncResponse]
    public int societyPrivilegeId = -99;
    [CCAsyncResponse]
    public Society[] societys;

    public RecommendSociety()
    {
        route = "game.societyHandler.recommendSociety";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (societyId != -99)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != -99)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        if (applySocietyInfos != null)
        {
            GM.current.playerClub.applySocietyInfos = applySocietyInfos;
        }

        if (societys != null)
        {
            GM.current.playerClub.societys = SortByRecommend(societys);
        }
    }

    /// <summary>
    /// Orders by isRecommend with the highest values first and builds a new array, so the order of
    /// the input array itself is not changed.
    /// </summary>
    private Society[] SortByRecommend(Society[] societys)
    {
        return UniLinq.Enumerable.ToArray(UniLinq.Enumerable.OrderByDescending(societys, a => a.isRecommend));

    }
}
