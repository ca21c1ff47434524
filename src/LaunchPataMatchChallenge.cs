/*
 * Starts a pata challenge via LaunchPataMatchChallenge. After the base sync, it stores the
 * returned lineup, the cards and insertId on GM.current.playerClub. The club name, badge, border,
 * cloth and coach fields stay on this object.
 */
using UnityEngine;
/// <summary>
/// 帕塔赛事挑战
/// </summary>
public class LaunchPataMatchChallenge : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ArenaTeam arenaLineup;

    [CCAsyncResponse]
    public Card[] arenaCards;

    [CCAsyncResponse]
    public string clubName;

    [CCAsyncResponse]
    public int badgeId;

    [CCAsyncResponse]
    public int borderId;

    [CCAsyncResponse]
    public int clothId;

    [CCAsyncResponse]
    public int coachId;

    [CCAsyncResponse]
    public int insertId = -99;

    public LaunchPataMatchChallenge()
    {
        route = "game.pataMatchHandler.LaunchPataMatchChallenge";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21833))
        {
            IFix.WrappersManagerImpl.GetPatch(21833).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        //对手阵容中的数据
        if (arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = arenaLineup;
        }
        //演算标记
        if (insertId != -99)
        {
            // insertId starts at -99, so only an assigned value replaces playerClub.insertId. The
            // two reference fields are guarded against null instead, and each guard is
            // independent.
            GM.current.playerClub.insertId = insertId;
        }
        //对手卡牌集合
        if (arenaCards != null)
        {
            GM.current.playerClub.arenaCards = arenaCards;
        }
    }
}
