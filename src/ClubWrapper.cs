/*
 * Wrappers for club and secretary clothing calls. Int response fields default to -99 and dates to
 * default_time. The overrides copy those into GM.current.playerClub only when they differ from the
 * sentinel, so an omitted field leaves the stored state alone. Several wrappers only set a route
 * and write nothing back.
 */
using System;
using UnityEngine;
//修改俱乐部衣服ID
public class ReviseClubClothIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int societyIconId;

    [CCAsyncResponse]
    public int clothId = -99;//球服ID
    [CCAsyncResponse]
    public int supportClubId = -99;//支持的俱乐部ID
    public ReviseClubClothIdWrapper()
    {
        route = "game.playerHandler.reviseClubClothId";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // clothId is stored under the name jerseyId; each of the two values is written only when
        // it is not -99.
        if (clothId != -99)
        {
            GM.current.playerClub.jerseyId = clothId;
        }
        if (supportClubId != -99)
        {
            GM.current.playerClub.supportClubId = supportClubId;
        }
    }
}

//修改衣服ID
public class ReviseClothIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clothId;

    public ReviseClothIdWrapper()
    {
        route = "game.playerHandler.reviseClothId";
    }

}

//修改SECERTARY衣服ID

public class ReviseSecretaryClothIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int secretaryClothId;
    public ReviseSecretaryClothIdWrapper()
    {
        route = "game.playerHandler.reviseSecretaryClothId";
    }
}

//修改女秘时装衣服ID
public class ReviseSecretaryFashionClothIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int secretaryFashionClothId;
    public ReviseSecretaryFashionClothIdWrapper()
    {
        route = "game.playerHandler.reviseSecretaryFashionClothId";
    }
}


//拉去秘书服装信息
public class GetSecretaryFashionClothWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;
    public GetSecretaryFashionClothWrapper()
    {
        route = "game.playerHandler.getSecretaryFashionClothInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Only a time the response actually set replaces serverCurrentTime. The red pack activity
        // sync and the golden awards shop sync also write this field, so whichever of them runs
        // last wins.
        if (serverCurrentTime != default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}


//检查实体女秘书更衣室功能开关状态
public class startSecretaryDressRoomdWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public bool secretaryOpenState;
    public startSecretaryDressRoomdWrapper()
    {
        route = "game.itemHandler.startSecretaryDressRoom";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Unlike the sentinel checks elsewhere, the bool is copied every time, so an absent value
        // stores false.
        GM.current.playerClub.secretaryOpenState = secretaryOpenState;
    }
}


//强制修改换装状态
public class ClubClothStateWrapper : SyncToMemoryObject
{
    /// <summary>
    /// Keeps -99 if the caller never assigns one of the listed states.
    /// </summary>
    [CCAsyncRequest]
    public int clothesState = -99;//0:正常状态 1女秘换装后强制自定义换装
    public ClubClothStateWrapper()
    {
        route = "game.playerHandler.clubClothState";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//秘书衣服1实体
public class SecretaryFashionCloth : CCAsyncNetEntity
{ 
    /// <summary>
    /// Sentinel defaults show which fields the response did not fill.
    /// </summary>
    [CCAsyncResponse]
    public int id = -99;
    [CCAsyncResponse]
    public int forever = -99;
    [CCAsyncResponse]
    public DateTime endTime = default_time;
}
