using System;

/// <summary>
/// One qualifying match record. resultId 0 means only the pairing exists and no score yet.
/// </summary>
public class PRIVORAPataMeterClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 1主队胜利，2主队失败。 3客队胜利，
    /// 4客队失败，0没有结果表示只返回对阵信息，未生成比分。
    /// </summary>
    [PRIVORAAsyncResponse]
    public int resultId;

    /// <summary>
    /// 对战id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int matchingFlag;

    /// <summary>
    /// ranking，肯定不为NULL。
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rankId;

    /// <summary>
    /// Record time as sent by the server.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime ctime;

    /// <summary>
    /// 主队clubId
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubId;

    /// <summary>
    /// 主队区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubAreaId;

    /// <summary>
    /// 0主队，1客队
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemy;

    /// <summary>
    /// 客队区域
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubAreaId;

    /// <summary>
    /// 客队npcId,如果是对战NPC，则改字段表示NPC员。
    /// </summary>
    [PRIVORAAsyncResponse]
    public int NpcId;

    /// <summary>
    /// 主队区域名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string homeClubAreaName;

    /// <summary>
    /// 主队名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string homeClubName;

    /// <summary>
    /// 客队名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string enemyClubName;

    /// <summary>
    /// 主队球头ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubBadgeId;

    /// <summary>
    /// 主队领子样式
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubBorderId;

    /// <summary>
    /// 用不到
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubCupIconId;

    /// <summary>
    /// 主队战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubStrength;

    /// <summary>
    /// 客队球头ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubBadgeId;

    /// <summary>
    /// 客队领子样式
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubBorderId;

    /// <summary>
    /// Away-team counterpart of homeClubCupIconId.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubCupIconId;

    /// <summary>
    /// 客队战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyClubStrength;

    /// <summary>
    /// 主客场
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeOrAway;

    /// <summary>
    /// Row id of this match record.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int insertId;

    /// <summary>
    /// 主队进球数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeGoal = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 客队进球数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyGoal = ClientConst.INIT_INT_FIELD;
}
