/*
 * Defines one message class per society operation. Each constructor sets a route string, and the
 * fields are tagged as request fields, response fields or both. Each `syncToMemory` override calls
 * the base implementation first and then copies returned values into the shared
 * `GM.current.playerClub` state. Most int and date fields start at `CCObj.default_intValue` or
 * `CCObj.default_time`, and those values act as "not supplied" markers, so only differing values
 * overwrite what is stored. Several overrides end by calling `invokeEventListeners` on
 * `playerClub` so listeners see the new data. `GetClubSociety` also merges the society's item
 * array into `playerClub.societyitems`.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using DG.Tweening;


/// <summary>
/// 申请工会
/// </summary>
public class ApplyForSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public ApplySocietyInfo[] applySocietyInfos;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest, CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    /// <summary>
    /// Response-only field that starts at the sentinel; this class's `syncToMemory` never reads it,
    /// so any returned value stays on the wrapper.
    /// </summary>
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public ApplyForSocietyWrapper()
    {
        // Route string naming the server handler this wrapper targets; every class here sets its
        // own in the constructor, and nothing else changes it in this file.
        route = "game.societyHandler.applyForSociety";
    }
    

    public override void syncToMemory()
    {

        // The base call runs before any `playerClub` field is written here.
        base.syncToMemory();

        // Only a non-null list replaces `playerClub.applySocietyInfos`, so a response without it
        // keeps the previous list; listeners are notified either way.
        if (applySocietyInfos != null)
        {
            GM.current.playerClub.applySocietyInfos = applySocietyInfos;
        }


        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 获取工会批准设置
/// </summary>
public class getSocietyIsApprovalWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public int isApproval;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest, CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    public getSocietyIsApprovalWrapper()
    {
        // `societyId` is both sent and returned; `isApproval` comes back as a plain int.
        route = "game.societyHandler.getSocietyIsApproval";
    }
    

    public override void syncToMemory()
    {

        // Nothing is copied into `playerClub`; the returned `isApproval` is left on this wrapper
        // for whoever made the call to read.
        base.syncToMemory();

    }
}



/// <summary>
/// 搜索工会
/// </summary>
public class SearchSocietyByIdWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society[] returnSocietys;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public string societyName;

    /// <summary>
    /// `societyName` is the only request field here; `returnSocietys`, `societyId` and
    /// `societyPrivilegeId` come back but are not copied anywhere by `syncToMemory`.
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public SearchSocietyByIdWrapper()
    {
        route = "game.societyHandler.searchSocietyById";
    }
    

    public override void syncToMemory()
    {

        // Results stay on the wrapper; shared player state is not modified by a search.
        base.syncToMemory();

    }
}



/// <summary>
/// 工会加入工会列表
/// </summary>
public class JoinSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    /// <summary>
    /// Declared as an int although other classes use an array type for apply info; `syncToMemory`
    /// does not read it.
    /// </summary>
    [CCAsyncResponse]
    public int applySocietyInfo;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest, CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public JoinSocietyWrapper()
    {
        route = "game.societyHandler.joinSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        // Each value is copied only when it differs from its sentinel, so fields the response
        // leaves out keep their current `playerClub` values.
        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        // A returned society object replaces the stored one as a whole rather than being merged
        // field by field.
        if (society != null)
        {
            GM.current.playerClub.society = society;
        }

    }
}



/// <summary>
/// 获得工会信息
/// </summary>
public class GetClubSociety : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    /// <summary>
    /// All fields here are response-only; the request carries no parameters of its own.
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int leagueWorshipTimes = CCObj.default_intValue;
    [CCAsyncResponse]
    public int freeExitLevel = CCObj.default_intValue;

    /// <summary>
    /// Starts at `CCObj.default_time`, the date sentinel checked before copying into
    /// `playerClub.serverCurrentTime`.
    /// </summary>
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public GetClubSociety()
    {
        route = "game.societyHandler.getClubSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        if (societyId != CCObj.default_intValue)
        {
            // A stored `societyId` of -1 is treated as "no society". Moving from -1 to any other
            // id triggers `im.gtImLogin` once. This check must run before the assignment below,
            // because afterwards the old value is gone.
            if (GM.current.playerClub.societyId == -1 && societyId != -1)
            {
                //说明是创建或加入工会成功
                GM.current.im.gtImLogin();
            }
            // Stored whenever it differs from the sentinel, including when the new id is -1.
            GM.current.playerClub.societyId = societyId;
        }

        if (society != null)
        {
            // The whole society is stored first; the item merge below works on
            // `playerClub.societyitems`, a separate array kept alongside it.
            GM.current.playerClub.society = society;

            // Items are only touched when the response includes an items array; a null array
            // leaves `societyitems` unchanged.
            if(society.items != null)
            {
                //当前具有道具则叠加，没有则新加
                if (GM.current.playerClub.societyitems != null)
                {
                    // Collects entities built for incoming items that have no matching held item;
                    // this list is placed ahead of the existing items when the result is
                    // assembled.
                    var societyitems = new List<Item>();
                    // A new list over the same `Item` objects, so the number updates below change
                    // the held items in place.
                    var societyitems1 = GM.current.playerClub.societyitems.ToList();

                    for (var i = 0; i < society.items.Length; i++)
                    {
                        // Sentinel meaning the count was not sent; a matched item keeps its
                        // current number when the incoming number equals it.
                        const int minValue = CCObj.default_intValue;

                        var newItem = society.items[i];
                        var newItemStr = newItem.type.ToString();
                        // Candidates must match on both id and type; `FirstOrDefault` takes the
                        // first such held item if several exist.
                        var curItem = societyitems1.FirstOrDefault(a => a.id == newItem.id && a.type == newItem.type);

                        // A match also needs `Type.GetType` on the type's string form to equal the
                        // held item's runtime class. If there is no candidate or the types differ,
                        // the else branch creates a fresh entity instead.
                        if(curItem != null && Type.GetType(newItemStr) == curItem.GetType())
                        {
                            if(newItem.number != minValue)
                            {
                                curItem.number = newItem.number;
                            }
                        }
                        else
                        {
                            // `CCEntityFactory.create` builds the concrete entity from type and
                            // id; the number is copied as received, even when it is the sentinel.
                            var entityitem = CCEntityFactory.create(newItem.type, newItem.id) as Item;
                            entityitem.number = newItem.number;
                            societyitems.Add(entityitem);
                        }

                       
                    }

                    // Result order is newly created entities first, then every previously held
                    // item. Example: held [A id 1 n 5], incoming [A id 1 n 7, B id 2 n 3]; A is
                    // updated to 7 in place, B is created, and the stored array becomes [B, A].
                    societyitems.AddRange(societyitems1);

                    GM.current.playerClub.societyitems = societyitems.ToArray();
                }

                //数据不存在，则新加
                else
                {
                    // No items held yet, so every incoming item becomes a new entity, kept in the
                    // order received.
                    var societyitems = new List<Item>();

                    for (var i = 0; i < society.items.Length; i++)
                    {
                        var newItem = society.items[i];
                        var entityitem = CCEntityFactory.create(newItem.type, newItem.id) as Item;
                        entityitem.number = newItem.number;
                        societyitems.Add(entityitem);
                    }

                    GM.current.playerClub.societyitems = societyitems.ToArray();

                }
            }

        }


        // The remaining fields follow the same sentinel rule: each is written only when the
        // response supplied a non-sentinel value.
        if (leagueWorshipTimes != CCObj.default_intValue)
        {
            GM.current.playerClub.leagueWorshipTimes = leagueWorshipTimes;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        if (freeExitLevel != CCObj.default_intValue)
        {
            GM.current.playerClub.freeExitLevel = freeExitLevel;
        }

        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }

}



/// <summary>
/// 获得工会信息
/// </summary>
public class GetOtherClubSociety : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest, CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    [CCAsyncResponse]
    public int leagueWorshipTimes = CCObj.default_intValue;

    /// <summary>
    /// Looks up a society by the `societyId` request field; the response shares field names with
    /// `GetClubSociety` but is handled differently.
    /// </summary>
    public GetOtherClubSociety()
    {
        route = "game.societyHandler.getSocietyById";
    }
    

    public override void syncToMemory()
    {

        // Nothing is written into `playerClub`, so looking at another society leaves the player's
        // own society data as it was.
        base.syncToMemory();

    }
}



/// <summary>
/// 通过societyId获取俱乐部的societyId
/// </summary>
public class getClubSocietyIdWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    public getClubSocietyIdWrapper()
    {
        // Only `societyId` is returned; there are no request fields on this wrapper.
        route = "game.societyHandler.getClubSocietyId";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        if (societyId != CCObj.default_intValue)
        {
            // Same -1-to-other check as in `GetClubSociety`: the IM login call is made before the
            // new id overwrites the old one.
            if (GM.current.playerClub.societyId == -1 && societyId != -1)
            {
                //说明是创建或加入工会成功
                GM.current.im.gtImLogin();
            }

            GM.current.playerClub.societyId = societyId;
        }
    }
}



/// <summary>
/// 修改工会宣言
/// </summary>
public class ChangeDeclarationWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse, CCAsyncRequest]
    public string declaration;
    /// <summary>
    /// The request sends `declaration`; the two ids below are response-only.
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public ChangeDeclarationWrapper()
    {
        route = "game.societyHandler.changeDeclaration";
    }
    

    public override void syncToMemory()
    {

        // The returned declaration is not copied into the stored society here; only the two ids
        // are synced.
        base.syncToMemory();


        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}



/// <summary>
/// 降为普通会员
/// </summary>
public class DownToNormalWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int playerId;

    public DownToNormalWrapper()
    {
        // `playerId` is the request field; the society and ids come back in the response.
        route = "game.societyHandler.downToNormal";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        // Clubs are copied only when the returned list is non-empty, so an empty list keeps the
        // stored membership. They are written into the existing `playerClub.society` rather than
        // replacing that object.
        if (society.clubs.Length != 0)
        {
            GM.current.playerClub.society.clubs = society.clubs;
        }

        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}



/// <summary>
/// 升为副会长
/// </summary>
public class UpToViceMasterWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int playerId;

    public UpToViceMasterWrapper()
    {
        // Same request and response shape as `DownToNormalWrapper`, with a different route.
        route = "game.societyHandler.upToViceMaster";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        // Same rule as in `DownToNormalWrapper`: only a non-empty club list overwrites the stored
        // one.
        if (society.clubs.Length != 0)
        {
            GM.current.playerClub.society.clubs = society.clubs;
        }

        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}



/// <summary>
/// 转让工会
/// </summary>
public class TransferableSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int playerId;

    public TransferableSocietyWrapper()
    {
        // Same request and response shape as the two wrappers above; this one also notifies
        // listeners at the end.
        route = "game.societyHandler.transferableSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        // A non-empty club list overwrites the stored one; the ids follow the usual sentinel rule.
        if (society.clubs.Length != 0)
        {
            GM.current.playerClub.society.clubs = society.clubs;
        }

        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 踢出俱乐部
/// </summary>
public class KickClubWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int playerId;

    public KickClubWrapper()
    {
        route = "game.societyHandler.kickClub";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        // Both society and its clubs are null-checked here, and the clubs are copied even when the
        // array is empty. An empty returned list therefore clears the stored membership.
        if (society != null)
        {
            if (society.clubs != null)
            {
                GM.current.playerClub.society.clubs = society.clubs;
            }
            // Player counts are copied individually into the existing society object, each guarded
            // by the int sentinel.
            if (society.curPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.curPlayersCount = society.curPlayersCount;
            }
            if (society.maxPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.maxPlayersCount = society.maxPlayersCount;
            }
            // `leagueClubsPoints` is tested against 0, not the sentinel, so a returned zero is
            // never stored by this path.
            if (society.leagueClubsPoints != 0)
            {
                GM.current.playerClub.society.leagueClubsPoints = society.leagueClubsPoints;
            }
        }

        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 退出工会
/// </summary>
public class QuitSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;
    /// <summary>
    /// `societySum` is returned but `syncToMemory` does not copy it.
    /// </summary>
    [CCAsyncResponse]
    public int societySum = CCObj.default_intValue;

    public QuitSocietyWrapper()
    {
        route = "game.societyHandler.quitSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();


        // Only the two ids are synced; a stored society object is left as it was.
        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}



/// <summary>
/// 解散工会
/// </summary>
public class DissolveSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;

    public DissolveSocietyWrapper()
    {
        route = "game.societyHandler.dissolveSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();
        // Only the `state` field is taken from the returned society; the stored society object is
        // kept and its other fields are untouched.
        if (society != null)
        {
            GM.current.playerClub.society.state = society.state;
        }
        

    }
}



/// <summary>
/// 取消解散工会
/// </summary>
public class CanelDissolveSocietyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;

    public CanelDissolveSocietyWrapper()
    {
        route = "game.societyHandler.canelDissolveSociety";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();
        if (society != null)
        {
            // Mirrors `DissolveSocietyWrapper`: only `state` is copied from the returned society.
            GM.current.playerClub.society.state = society.state;
        }

    }
}



/// <summary>
/// 修改QQ群归属
/// </summary>
public class UpdateQQGroupWrapper : SyncToMemoryObject
{
    
    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int societyId = CCObj.default_intValue;
    /// <summary>
    /// Both fields are request-only; `qqGroup` starts as an empty string.
    /// </summary>
    [CCAsyncRequest]
    public string qqGroup = string.Empty;

    public UpdateQQGroupWrapper()
    {
        route = "game.societyHandler.updateQQGroup";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        // `qqGroup` is not a response field, so this writes back the value that was sent rather
        // than one read from the response.
        GM.current.playerClub.society.qqGroup = qqGroup;
    }
}



/// <summary>
/// 获取工会所有日志
/// </summary>
public class GetSocietyAllLogsWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public GetSocietyAllLogsWrapper()
    {
        route = "game.societyHandler.getSocietyAllLogs";
    }
    

    public override void syncToMemory()
    {

        // The returned society stays on the wrapper; only `societyId` and `societyPrivilegeId` are
        // synced into `playerClub`.
        base.syncToMemory();
        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}



/// <summary>
/// 获取申请工会列表
/// </summary>
public class GetApplyInfoList : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public ApplySocietyInfo[] applyInfos;

    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public GetApplyInfoList()
    {
        route = "game.societyHandler.getApplyInfoList";
    }
    
    public override void syncToMemory()
    {

        base.syncToMemory();
        // Copied without a null check, so whatever `applyInfos` holds, null included, replaces the
        // stored list.
        GM.current.playerClub.society.applyInfos = applyInfos;

        // The server time is stored only when it differs from the date sentinel.
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}



/// <summary>
/// 一键同意/拒绝俱乐部的工会申请
/// </summary>
public class OneKeyCheckSocietyApplyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int applyState;

    /// <summary>
    /// `applyState` is the only request field; the society and ids come back in the response.
    /// </summary>
    public OneKeyCheckSocietyApplyWrapper()
    {
        route = "game.societyHandler.oneKeyCheckSocietyApply";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        if (society != null)
        {
            // The club list is copied only when non-empty.
            if (society.clubs.Length != 0)
            {
                GM.current.playerClub.society.clubs = society.clubs;
            }
            // `applyInfos` is copied unconditionally whenever society is present, so the returned
            // list, null included, replaces the stored one.
            GM.current.playerClub.society.applyInfos = society.applyInfos;
            if (society.curPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.curPlayersCount = society.curPlayersCount;
            }
            if (society.maxPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.maxPlayersCount = society.maxPlayersCount;
            }
        }


        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();

    }
}



/// <summary>
/// 同意/拒绝工会的某个俱乐部申请
/// </summary>
public class CheckSocietyApplyWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int applyState;
    [CCAsyncRequest]
    public int playerClubId;

    public CheckSocietyApplyWrapper()
    {
        // `applyState` and `playerClubId` select the application and the decision; the response
        // mirrors `KickClubWrapper`.
        route = "game.societyHandler.checkSocietyApply";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        if (society != null)
        {
            // Unlike `KickClubWrapper`, an empty club list is not copied here, so the stored clubs
            // stay.
            if (society.clubs.Length != 0)
            {
                GM.current.playerClub.society.clubs = society.clubs;
            }
            if (society.curPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.curPlayersCount = society.curPlayersCount;
            }
            if (society.maxPlayersCount != CCObj.default_intValue)
            {
                GM.current.playerClub.society.maxPlayersCount = society.maxPlayersCount;
            }
            // As in `KickClubWrapper`, zero league points are treated as "not sent" and are
            // skipped.
            if (society.leagueClubsPoints != 0)
            {
                GM.current.playerClub.society.leagueClubsPoints = society.leagueClubsPoints;
            }
        }


        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 保存工会批准设置
/// </summary>
public class SaveSocietyIsApprovalWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncRequest, CCAsyncResponse]
    public int isApproval;

    public SaveSocietyIsApprovalWrapper()
    {
        // `isApproval` is both sent and returned.
        route = "game.societyHandler.saveSocietyIsApproval";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();
        // Written unconditionally into the stored society; `isApproval` has no sentinel
        // initializer, so it starts at 0.
        GM.current.playerClub.society.isApproval = isApproval;
    }
}



/// <summary>
/// 获取工会当前推荐列表
/// </summary>
public class GetCurrentRecommendListWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public RecommendClub[] recommendClubs;
    [CCAsyncResponse]
    public int maxRefreshCount = CCObj.default_intValue;
    [CCAsyncResponse]
    public int refreshCount = CCObj.default_intValue;

    [CCAsyncResponse]
    public DateTime nextRefreshTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int societyId = CCObj.default_intValue;

    public GetCurrentRecommendListWrapper()
    {
        // This route uses a different handler prefix from the others in the file; `societyId` is
        // the request parameter.
        route = "game.societyInviteHandler.getCurrentRecommendList";
    }
    

    public override void syncToMemory()
    {

        // `recommendClubs` is not copied into `playerClub`; the list stays on the wrapper, and
        // only the refresh counters and times are stored.
        base.syncToMemory();


        // Each counter or time is stored only when it differs from its sentinel.
        if (nextRefreshTime != CCObj.default_time)
        {
            GM.current.playerClub.nextRefreshTime = nextRefreshTime;
        }

        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }

        if (maxRefreshCount != CCObj.default_intValue)
        {
            GM.current.playerClub.maxRefreshCount = maxRefreshCount;
        }

        if (refreshCount != CCObj.default_intValue)
        {
            GM.current.playerClub.refreshCount = refreshCount;
        }
    }
}



/// <summary>
/// 刷新工会推荐列表
/// </summary>
public class GetRefreshRecommendListWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public RecommendClub[] recommendClubs;
    [CCAsyncResponse]
    public int maxRefreshCount = CCObj.default_intValue;
    [CCAsyncResponse]
    public int refreshCount = CCObj.default_intValue;

    [CCAsyncResponse]
    public DateTime nextRefreshTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int societyId = CCObj.default_intValue;

    public GetRefreshRecommendListWrapper()
    {
        // Same response shape as `GetCurrentRecommendListWrapper`, with a different route.
        route = "game.societyInviteHandler.getRefreshRecommendList";
    }
    

    public override void syncToMemory()
    {

        // As with the current list, only timing and refresh counters are synced; the returned
        // clubs stay on the wrapper.
        base.syncToMemory();


        if (nextRefreshTime != CCObj.default_time)
        {
            GM.current.playerClub.nextRefreshTime = nextRefreshTime;
        }

        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }

        if (maxRefreshCount != CCObj.default_intValue)
        {
            GM.current.playerClub.maxRefreshCount = maxRefreshCount;
        }

        if (refreshCount != CCObj.default_intValue)
        {
            GM.current.playerClub.refreshCount = refreshCount;
        }
    }
}



/// <summary>
/// 推荐列表中邀请指定的一批俱乐部加入工会
/// </summary>
public class InviteClubWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int[] clubIds;
    [CCAsyncRequest]
    public int societyId = CCObj.default_intValue;

    public InviteClubWrapper()
    {
        // Request-only: the `clubIds` array and `societyId` are sent, and no response fields are
        // declared.
        route = "game.societyInviteHandler.inviteClub";
    }
    

    public override void syncToMemory()
    {

        // Nothing is stored after the base call.
        base.syncToMemory();
    }
}



/// <summary>
/// 获取工会当前活动期的工会日常及后续任务列表
/// </summary>
public class GetSocietyTasksWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public SocietyTask[] societyTasks;
    [CCAsyncResponse]
    public TaskSocietyDaily[] taskSocietyDaily;
    /// <summary>
    /// `maxTaskCount` and `completedCount` have no initializer, so they start at 0 rather than the
    /// sentinel; `maxTaskCount` is not copied anywhere.
    /// </summary>
    [CCAsyncResponse]
    public int maxTaskCount;
    [CCAsyncResponse]
    public int leaguePoints = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyMoney = CCObj.default_intValue;
    [CCAsyncResponse]
    public int completedCount;

    public GetSocietyTasksWrapper()
    {
        route = "game.societyHandler.getSocietyTasks";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

      
        // `leaguePoints` and `societyMoney` go into the stored society object, each guarded by the
        // int sentinel.
        if (leaguePoints != CCObj.default_intValue)
        {
            GM.current.playerClub.society.leaguePoints = leaguePoints;
        }
        if (societyMoney != CCObj.default_intValue)
        {
            GM.current.playerClub.society.societyMoney = societyMoney;
        }

        // `completedCount` is kept on `playerClub` itself, not on the society.
        if (completedCount != CCObj.default_intValue)
        {
            GM.current.playerClub.completedCount = completedCount;
        }

        // Both task arrays are replaced unconditionally, so a response without them leaves
        // whatever the fields hold, null included, in `playerClub`. No listeners are notified
        // here.
        GM.current.playerClub.society.societyTasks = societyTasks;
        GM.current.playerClub.taskSocietyDailys = taskSocietyDaily;
    }
}



/// <summary>
/// 根据任务Id获取任务进度
/// </summary>
public class GetOneSocietyTaskWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public TaskSocietyDaily[] taskSocietyDaily;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int taskId;

    public GetOneSocietyTaskWrapper()
    {
        route = "game.societyHandler.getOneSocietyTask";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();
        // The whole daily-task array is replaced by what the response returned for this `taskId`.
        GM.current.playerClub.taskSocietyDailys = taskSocietyDaily;

        // Listeners are notified after the replacement so they read the new array.
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 领取工会任务奖励
/// </summary>
public class GetRewardSocietyTaskWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public SocietyTask[] societyTasks;
    [CCAsyncResponse]
    public TaskSocietyDaily[] taskSocietyDaily;
    /// <summary>
    /// `itemGroupStr` is returned but not copied into `playerClub` by this method.
    /// </summary>
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;
    [CCAsyncResponse]
    public int leaguePoints = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyMoney = CCObj.default_intValue;
    [CCAsyncResponse]
    public int reputationPoints = CCObj.default_intValue;

    [CCAsyncResponse]
    public int completedCount;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int taskId;

    public GetRewardSocietyTaskWrapper()
    {
        route = "game.societyHandler.getRewardSocietyTask";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        // Point and money totals are written into the stored society only when they differ from
        // the sentinel.
        if (leaguePoints != CCObj.default_intValue)
        {
            GM.current.playerClub.society.leaguePoints = leaguePoints;
        }
        if (societyMoney != CCObj.default_intValue)
        {
            GM.current.playerClub.society.societyMoney = societyMoney;
        }

        // `reputationPoints` follows the same sentinel rule.
        if (reputationPoints != CCObj.default_intValue)
        {
            GM.current.playerClub.society.reputationPoints = reputationPoints;
        }

        if (completedCount != CCObj.default_intValue)
        {
            GM.current.playerClub.completedCount = completedCount;
        }

        // Both task arrays are replaced unconditionally before listeners are notified.
        GM.current.playerClub.society.societyTasks = societyTasks;
        GM.current.playerClub.taskSocietyDailys = taskSocietyDaily;

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 放弃工会任务
/// </summary>
public class GiveupSocietyTaskWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 返回参数
    /// </summary>
    [CCAsyncResponse]
    public TaskSocietyDaily[] taskSocietyDaily;

    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncRequest]
    public int taskId;

    public GiveupSocietyTaskWrapper()
    {
        route = "game.societyHandler.giveupSocietyTask";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();
        // The returned daily-task array replaces the stored one unconditionally, then listeners
        // are notified.
        GM.current.playerClub.taskSocietyDailys = taskSocietyDaily;

        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 拒绝用户申请
/// </summary>
public class RejectApplyFromClubWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncResponse, CCAsyncRequest]
    public int societyId = CCObj.default_intValue;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    public RejectApplyFromClubWrapper()
    {
        // `societyId` is sent and also read back; `societyPrivilegeId` is response-only.
        route = "game.societyHandler.rejectApplyFromClub";
    }
    

    public override void syncToMemory()
    {

        base.syncToMemory();

        // The ids follow the usual sentinel rule before listeners are notified.
        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }

        //通知监听的界面更新数据
        GM.current.playerClub.invokeEventListeners();
    }
}



/// <summary>
/// 维护societyId
/// </summary>
public class UpdateClubSocietyIdWrapper : SyncToMemoryObject
{
    /// <summary>
    /// 请求参数
    /// </summary>
    [CCAsyncResponse]
    public int societyId = CCObj.default_intValue;

    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_intValue;

    /// <summary>
    /// `societySum` is returned but not stored by `syncToMemory`.
    /// </summary>
    [CCAsyncResponse]
    public int societySum  = CCObj.default_intValue;

    public UpdateClubSocietyIdWrapper()
    {
        route = "game.societyHandler.updateClubSocietyId";
    }
    

    public override void syncToMemory()
    {

        // Only the two ids are synced, each guarded by the int sentinel; no listeners are
        // notified.
        base.syncToMemory();
        if (societyId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyId = societyId;
        }

        if (societyPrivilegeId != CCObj.default_intValue)
        {
            GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
        }
    }
}
