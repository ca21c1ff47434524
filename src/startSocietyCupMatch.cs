//梦境消息//开始公会杯赛（响应）

public class startSocietyCupMatch : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int insertId = -99; //杯赛插入Id
    [CCAsyncResponse]
    public OpponentSocietyClub opponentClub; //对方的俱乐部
    [CCAsyncResponse]
    public ArenaTeam arenaLineup; //对方阵容
    [CCAsyncResponse]
    public Card[] arenaCards; //对方卡片阵容
    [CCAsyncRequest]
    public int matchId; //杯赛Id
    /// <summary>
    /// Same npc flag as the other challenge requests.
    /// </summary>
    [CCAsyncRequest]
    public int npc; //npc  1： npc   0： 真实玩家
    [CCAsyncRequest]
    public int otherClubAreaId; //对方俱乐部区域Id
    [CCAsyncRequest]
    public int otherClubId; //对方俱乐部Id

    public startSocietyCupMatch()
    {
        route = "game.societyCupMatchHandler.startSocietyCupMatch";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Also saves the opponent club, which the challenge requests do not. The other three
        // values share playerClub fields with them.
        if (opponentClub != null)
        {
            GM.current.playerClub.opponentClub = opponentClub;
        }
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
            // A -99 insertId keeps the id saved by an earlier challenge or start.
            GM.current.playerClub.cupMatchinsertId = insertId;
        }
    }

}
