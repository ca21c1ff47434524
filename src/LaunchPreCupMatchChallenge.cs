//梦境消息//发起预选赛挑战（请求）

public class LaunchPreCupMatchChallenge : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int insertId = -99; //插入Id
    [CCAsyncResponse]
    public ArenaTeam arenaLineup; //对方阵容
    [CCAsyncResponse]
    public Card[] arenaCards; //对方卡片阵容
    [CCAsyncRequest]
    public int ranking; //排名
    [CCAsyncRequest]
    public int otherClubId; //对方俱乐部Id
    [CCAsyncRequest]
    public int npc; //npc值
    [CCAsyncRequest]
    public int otherClubAreaId; //对方俱乐部区域Id
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public LaunchPreCupMatchChallenge()
    {
        // Goes to cupMatchHandler, while the society variant of this request uses
        // societyCupMatchHandler.
        route = "game.cupMatchHandler.LaunchPreCupMatchChallenge";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each value is copied only when present. A null lineup, null cards or an insertId of -99
        // leaves the values saved by an earlier challenge in place.
        if (arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = arenaLineup;
        }
        if (arenaCards != null)
        {
            GM.current.playerClub.arenaCards = arenaCards;
        }
        if (insertId != -99)
        {
            // The same playerClub field is written by the society challenge and by
            // startSocietyCupMatch.
            GM.current.playerClub.cupMatchinsertId = insertId;
        }
    }

}
