using System;
using System.Linq;

#region 移植LineUp
/// <summary>
/// Reward row that can come from a table or a server reply. A group the server sends wins over one
/// built from the award ids.
/// </summary>
public class PRIVORASocietyMatchReward : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Lower bound of the rank range for this reward.
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol]
    public int rankMin;

    [PRIVORATableCol, PRIVORAAsyncResponse]
    public int rankMax;

    [PRIVORATableCol]
    public int societyAward;

    [PRIVORATableCol]
    public int clubAward;

    [PRIVORATableCol]
    public int curSocietyAward;

    [PRIVORATableCol]
    public int curClubAward;

    /// <summary>
    /// Public so the response can fill it. When it is left null, itemGroup builds it from
    /// societyAward.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup_;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup curItemGroup_;

    /// <summary>
    /// Built lazily from societyAward only when the server did not send a group.
    /// </summary>
    [PRIVORAIgnore]
    public virtual PRIVORAItemGroup itemGroup
    {
        get
        {
            if (itemGroup_ == null) itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(societyAward);
            return itemGroup_;
        }
    }

    /// <summary>
    /// Same fallback as itemGroup, using curSocietyAward.
    /// </summary>
    [PRIVORAIgnore]
    public virtual PRIVORAItemGroup curItemGroup
    {
        get
        {
            if (curItemGroup_ == null) curItemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(curSocietyAward);
            return curItemGroup_;
        }
    }
}

/// <summary>
/// Reward that uses only the server-sent group and never falls back to the table, so it may return
/// null.
/// </summary>
public class PRIVORATacticianReward : PRIVORASocietyMatchReward
{
    [PRIVORAIgnore]
    public override PRIVORAItemGroup itemGroup
    {
        get
        {
            return itemGroup_;
        }
    }
}

/// <summary>
/// Tactician club info reuses the common attribute fields unchanged.
/// </summary>
public class PRIVORATacticianClub : PRIVORACommonAttribute { }

/// <summary>
/// Lineup whose starting ids resolve against the qualifying start cards.
/// </summary>
public class PRIVORAQualifyStartTeam : PRIVORALineup
{
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.qualifyStartCards.FirstOrDefault(a => a.id == id);
    }

    /// <summary>
    /// MemberwiseClone shares the array references and cached entities with the source, so changing
    /// elements of cardStartingIds changes both copies.
    /// </summary>
    public PRIVORAQualifyStartTeam ShallowCopy()
    {
        return (PRIVORAQualifyStartTeam)this.MemberwiseClone();
    }
}

/// <summary>
/// Lineup whose ids resolve against the club's match cards. It also carries a jersey id.
/// </summary>
public class PRIVORATacticianTeam : PRIVORALineup
{
    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORATableCol]
    public int jerseyId;
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.matchCards.FirstOrDefault(a => a.id == id);
    }
}

/// <summary>
/// Lineup whose ids resolve against the tactician's own cards.
/// </summary>
public class PRIVORATacticianMyTeam : PRIVORALineup
{
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.tacticianMyCards.FirstOrDefault(a => a.id == id);
    }
}
#endregion

/// <summary>
/// One cup match log row. resultId 0 means a pairing with no score yet.
/// </summary>
public class PRIVORACupMatchLog : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 排名id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rankId;

    /// <summary>
    /// 主队名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string homeClubName;

    /// <summary>
    /// 客队名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string enemyClubName;

    /// <summary>
    /// 主队区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public string homeClubAreaName;

    /// <summary>
    /// 客队区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public string enemyClubAreaName;

    /// <summary>
    /// 主队分数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeGoal = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 客队分数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyGoal = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 插入时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime ctime = PRIVORAObj.default_time;

    /// <summary>
    /// 主客场
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeOrAway = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 对战球会的领子ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubBorderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 对阵球会的球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubBadgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 赛事对战表的Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int matchId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 1主队胜利，2主队失败。 3客队胜利，4客队失败，0没有结果表示只返回对阵信息，未生成比分。
    /// </summary>
    [PRIVORAAsyncResponse]
    public int resultId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 对战id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int matchingFlag = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会Npc是否为0 等于0表示不是NPC。
    /// </summary>
    [PRIVORAAsyncResponse]
    public int otherNpcId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会Npc是否为0 等于0表示不是NPC。 =-9999是NPC
    /// </summary>
    [PRIVORAAsyncResponse]
    public int NpcId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 主队球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 0主队，1客队
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemy = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 主队所在区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubAreaId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 客队所在区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubAreaId = ClientConst.INIT_INT_FIELD;
}

/// <summary>
/// 杯赛查看球队信息
/// </summary>
public class PRIVORACupMatchClubInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 比赛阵容球员
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACard[] cupMatchCards;

    /// <summary>
    /// 球会基础属性
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACommonAttribute commonAttribute;

    /// <summary>
    /// 安装属性重新分析的配置
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORATotalCards[] tmpTotalCardList;

    /// <summary>
    ///右边
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORARankLineUpData lineup;

    /// <summary>
    /// 左边
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORARankLineUpData lineupGuest;

    /// <summary>
    /// 左边上场的卡
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACard[] lineupGuestCards;

    /// <summary>
    /// 右边上场的卡
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACard[] lineupCards;
}

/// <summary>
/// 杯赛 球会信息
/// </summary>
public class PRIVORACupMatchClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 昵称
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;

    /// <summary>
    /// 地区名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubAreaName;

    /// <summary>
    /// 报名消耗的奖励
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup moneyRequires;

    /// <summary>
    /// Entry id of this signup, separate from clubId.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int id = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 是否为NPC
    /// </summary>
    [PRIVORAAsyncResponse]
    public int npc = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣领子样式
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 队服Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clothId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 教练Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int coachId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 区域Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubAreaId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 报名锁定 -1报名不锁定， 1报名锁定
    /// </summary>
    [PRIVORAAsyncResponse]
    public int locking = ClientConst.INIT_INT_FIELD;
}

/// <summary>
/// 杯赛设置
/// </summary>
public class PRIVORACupMatchSetting : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 杯赛名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string cupMatchName;

    /// <summary>
    /// 排名奖励
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup[] winAwards;

    /// <summary>
    /// 杯赛大级别
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cupMatchBigStage;

    /// <summary>
    /// 报名状态
    /// </summary>
    [PRIVORAAsyncResponse]
    public int signUpState;

    /// <summary>
    /// 是否为某一轮的最后一名，即被淘汰
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isOut;

    /// <summary>
    /// 是否仅本区服务器
    /// </summary>
    [PRIVORAAsyncResponse]
    public int localServerOnly;

    /// <summary>
    /// 当前轮
    /// </summary>
    [PRIVORAAsyncResponse]
    public int curRound = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 开始轮
    /// </summary>
    [PRIVORAAsyncResponse]
    public int startRound = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 数目
    /// </summary>
    [PRIVORAAsyncResponse]
    public int numberOfClubs = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 周期开始时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime curRoundBeginTime = PRIVORAObj.default_time;

    /// <summary>
    /// 周期结束时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime curRoundEndTime = PRIVORAObj.default_time;

    /// <summary>
    /// 下一轮准备开始时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime nextRoundPreBeginTime = PRIVORAObj.default_time;

    /// <summary>
    /// 下一轮开始时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime nextRoundBeginTime = PRIVORAObj.default_time;

    /// <summary>
    /// 当前轮次结束时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime curRoundFinishTime = PRIVORAObj.default_time;

    /// <summary>
    /// 服务器现在的时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;
}

/// <summary>
/// 杯赛排行数据
/// </summary>
public class PRIVORACupMatchRankGroupInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 球会名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;

    /// <summary>
    /// 区域名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubAreaName;

    /// <summary>
    /// 战绩
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAHomeGuestResults homeGuestResults;

    /// <summary>
    /// 球会Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 是否是NPC
    /// </summary>
    [PRIVORAAsyncResponse]
    public int npc = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 胜场
    /// </summary>
    [PRIVORAAsyncResponse]
    public int win = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣领子样式
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 战斗
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 区域Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubAreaId = ClientConst.INIT_INT_FIELD;
}

/// <summary>
/// 战绩
/// </summary>
public class PRIVORAHomeGuestResults : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 结果字符串
    /// </summary>
    [PRIVORAAsyncResponse]
    public string ResultLog;

    /// <summary>
    /// 主队进球
    /// </summary>
    [PRIVORAAsyncResponse]
    public int goal0 = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 客队进球
    /// </summary>
    [PRIVORAAsyncResponse]
    public int goal1 = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// Sent by the server and not read by these models.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int discard = ClientConst.INIT_INT_FIELD;
}
