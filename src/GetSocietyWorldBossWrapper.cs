/*
 * Fetches guild world boss state from getSocietyWorldBoss. After the base sync, it pushes the
 * server time, the boss buff name and number, and the player's own buff state into
 * GM.current.playerClub. GuildWorldBossInfo carries the per-player attack counts, scores and buff
 * values.
 */
using System;
using UnityEngine;
/// <summary>
/// 获取公会世界BOSS
/// </summary>
public class GetSocietyWorldBossWrapper : SyncToMemoryObject {
    [CCAsyncResponse]
    public GuildWorldBossInfo info;

    [CCAsyncResponse]
    public int state = -99;//1:开启中，0：关闭

    [CCAsyncResponse]
    public DateTime endTime = CCObj.default_time;//最晚可以报名时间

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;//服务器此刻时间

    [CCAsyncResponse]
    public int worldBossEnergy = -99;//世界Boss能量

    public GetSocietyWorldBossWrapper()
    {
        route = "game.societyBossHandler.getSocietyWorldBoss";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21821))
        {
            IFix.WrappersManagerImpl.GetPatch(21821).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        //同步时间
        if(serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        // info may be null, so each check tests it first; the name and bossBuffNumber are copied
        // only when buffName differs from its string.Empty start value.
        if(info != null && info.buffName != string.Empty)
        {
            GM.current.playerClub.worldBosseName = info.buffName;
            GM.current.playerClub.worldBosseNameNumber = info.bossBuffNumber;
        }
        //判断是否自己有挑战次数
        if(info != null && info.failNumber > 0)
        {
            // A failNumber above 0 sets the self-buff flag and copies failBuffNumber. A failNumber
            // of 0 or below, or a null info, clears the flag but leaves worldBossSelfNumber at its
            // last value.
            GM.current.playerClub.isWorldBossSelfBuff = true;
            GM.current.playerClub.worldBossSelfNumber = info.failBuffNumber;
        } else
        {
            GM.current.playerClub.isWorldBossSelfBuff = false;
        }
    }
}

public class GuildWorldBossInfo : CCAsyncNetEntity {
    [CCAsyncResponse]
    public int countryType;

    [CCAsyncResponse]
    public int failNumber;

    [CCAsyncResponse]
    public float failBuffNumber;

    [CCAsyncResponse]
    public float bossBuffNumber;

    /// <summary>
    /// These four counts start at -99, while countryType, failNumber and both buff floats start at
    /// 0.
    /// </summary>
    [CCAsyncResponse]
    public int number = -99;//玩家可攻击的次数

    [CCAsyncResponse]
    public int totalNumber = -99;//玩家可攻击总次数

    [CCAsyncResponse]
    public int clubScore = -99;//俱乐部在公会内的积分

    [CCAsyncResponse]
    public int guildScore = -99;//公会积分（总和）

    [CCAsyncResponse]
    public string buffName = string.Empty;//Boss种类
}
