/*
 * Fetches the team card pool list and server time and stores each in the player club when present.
 * TeamCardInfo describes one pool entry and uses -99 and default_time as unset defaults.
 */
using System;

//*获得队卡池列表
public class GetTeamCardInfoArrayWrapper:SyncToMemoryObject
{
    [CCAsyncResponse]
    public TeamCardInfo[] teamInfoArray; //团队池数据
    [CCAsyncResponse]
    public DateTime currentTime; //服务器当前时间
    
    public GetTeamCardInfoArrayWrapper()
    {
        route = "game.drawCardHandler.getTeamCardInfoArray";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (teamInfoArray!=null)
        {
            GM.current.playerClub.teamInfoArray=teamInfoArray;
        }
        if(currentTime!=CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime=currentTime;
        }
    }
}

public class TeamCardInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int sortId = -99;//排序

    [CCAsyncResponse]
    public int teamId = -99; //球队资源

    [CCAsyncResponse]
    public DateTime expireTime = CCObj.default_time; //过期时间

    /// <summary>
    /// Defaults to 1, so an entry whose reply omits openState counts as enterable.
    /// </summary>
    [CCAsyncResponse]
    public int openState = 1; //[1]进入抽卡，[0]等级或者VIP不够点击后弹出提示

}
