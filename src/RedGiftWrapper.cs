/*
 * Wrappers for red packet calls: opening a packet, fetching its detail and open records, listing
 * the packets a club received, and the red pack activity with its ranking and reward claim. Every
 * syncToMemory calls the base. Only the activity info sync also writes to the player club, copying
 * serverCurrentTime, so the other results stay on the wrapper fields for the caller to read. Int
 * fields default to -99 and dates to default_time, so unset values can be recognised.
 * AsyncRedPoint, a DiskDataBase holding RedPoint rows, is defined last.
 */
using System;
using UnityEngine;
//开红包接口
public class OpenRedPackWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int redPackId = -99;

    /// <summary>
    /// Stays -99 if the response omits it; the state values are not interpreted here.
    /// </summary>
    [CCAsyncResponse]
    public int redPackState = -99;
    [CCAsyncResponse]    
    public RedPackOpenRecord[] redPackOpenRecords;
    [CCAsyncResponse]    
    public RedPack redPack;

    public OpenRedPackWrapper()
    {
        route = "game.redPackHandler.openRedPack";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//获取红包详细

public class GetRedPackDeatilByIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int redPackId = -99;
    [CCAsyncResponse]
    public RedPackOpenRecord[] redPackOpenRecords;
    [CCAsyncResponse]
    public RedPack redPack;
    public GetRedPackDeatilByIdWrapper()
    {
        route = "game.redPackHandler.getRedPackDetailById";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// One entry of who opened a packet and how many diamonds they got; the int fields keep -99 when
/// absent.
/// </summary>
public class RedPackOpenRecord : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
    public int diamond = -99;
    [CCAsyncResponse]
    public int isBest = -99;
}

//获取收到记录
public class GetRecordsByClubIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clubId = -99;
    [CCAsyncResponse]
    public RedPackRecord[] redPackRecords;
    [CCAsyncResponse]
    public RedPackExtra extra;
    public GetRecordsByClubIdWrapper()
    {
        route = "game.redPackHandler.getRecordsByClubId";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Totals that come alongside a club's list of received packets.
/// </summary>
public class RedPackExtra : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int totalDiamond;
    [CCAsyncResponse]
    public int redPackCount;
    [CCAsyncResponse]
    public int bestCount;

}

/// <summary>
/// The int fields keep -99 and createTime keeps default_time when the response leaves them out.
/// </summary>
public class RedPackRecord : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int redPackId = -99;
    [CCAsyncResponse]
    public int type = -99;
    [CCAsyncResponse]
    public string sendClubName;
    [CCAsyncResponse]
    public string content;
    [CCAsyncResponse]
    public DateTime createTime = default_time;
    [CCAsyncResponse]
    public int totalDiamond = -99;
    [CCAsyncResponse]
    public int packetNumber = -99;
}

//获取红包领取记录
public class GetRecordsByRedPackIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int redPackId = -99;
    [CCAsyncResponse]
    public RedPackOpenRecord[] redPackOpenRecords;
    public GetRecordsByRedPackIdWrapper()
    {
        route = "game.redPackHandler.getRecordsByRedPackId";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class GetRedPackActivityInfoWrapper : SyncToMemoryObject
{  
    /// <summary>
    /// Despite its name, this array holds RedPackActivityRecord ranking entries, not
    /// RedPackOpenRecord.
    /// </summary>
    [CCAsyncResponse]
    public RedPackActivityRecord[] redPackOpenRecords;
    [CCAsyncResponse]
    public DateTime redPackBeginDate = default_time;    
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;
    [CCAsyncResponse]
    public int state = -99;
    [CCAsyncResponse]
    public int gotState = -99;

    public GetRedPackActivityInfoWrapper()
    {
        route = "game.redPackHandler.getRedPackActivityInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // Only a set time overwrites the shared serverCurrentTime; state, gotState and the begin
        // date stay on the wrapper.
        if (default_time != serverCurrentTime)
        {            
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }

    }
}

public class RedPackActivityRecord : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
    public int amount = -99;
    [CCAsyncResponse]
    public int rank = -99;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int clubId = -99;
    [CCAsyncResponse]
    public ItemGroup reward;

}

//领取奖励
public class OpenRedPackActivityWrapper : SyncToMemoryObject
{
    /// <summary>
    /// The claimed reward comes back as an ItemGroup, and nothing is written to the club here.
    /// </summary>
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;
    public OpenRedPackActivityWrapper()
    {
        route = "game.redPackHandler.openRedPackActivity";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//红点

public class AsyncRedPoint : DiskDataBase
{
    [CCAsyncRequest]
    public RedPoint[] redPoints;
}
[Serializable]
public class RedPoint : CCTableEnity
{
    public RedPoint()
    {
    }
}
