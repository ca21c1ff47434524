//梦境消息//发起公会预选赛挑战（请求）

public class LaunchSocietyPreCupMatchChallenge : SyncToMemoryObject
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
    /// <summary>
    /// These two fields, on top of those of LaunchPreCupMatchChallenge, name the opposing guild.
    /// </summary>
    [CCAsyncRequest]
    public int otherSocietyAreaId; //对方公会区
    [CCAsyncRequest]
    public int otherSocietyId; //对方公会Id

    public LaunchSocietyPreCupMatchChallenge()
    {
        route = "game.societyCupMatchHandler.LaunchPreSocietyCupMatchChallenge";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Writes the same playerClub fields as LaunchPreCupMatchChallenge and
        // startSocietyCupMatch, so whichever response syncs last wins. Missing values keep the
        // earlier ones.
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
            GM.current.playerClub.cupMatchinsertId = insertId;
        }
    }

}
