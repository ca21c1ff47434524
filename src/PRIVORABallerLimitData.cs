using UnityEngine;

/// <summary>
/// Movement and action limits. Fields hold per-player current values. Ranges give the allowed
/// minimum and maximum factors.
/// </summary>
[System.Serializable]
public sealed class PRIVORABallerLimitData
{
    /// <summary>
    /// 最小传球距离
    /// </summary>
    public const float MIN_PASS_DISTANCE = 4f;

    /// <summary>
    /// 最低强制传球距离
    /// </summary>
    public const float MUST_PASS_DISTANCE = 3f;

    /// <summary>
    /// 带球转向距离
    /// </summary>
    public const float DRIBBLING_TURN_DISTANCE = 4f;
    /// <summary>
    /// 玩家长形态下最大速度
    /// </summary>
    public const float HUMAN_MAX_VELOCITY = 11f;
    /// <summary>
    /// 电脑长形态下最大速度
    /// </summary>
    public const float COMMUNITY_MAX_VELOCITY = 9f;
    /// <summary>
    /// 电脑长形态下射门者最大距离
    /// </summary>
    public const float COMMUNITY_MAX_SHOOTTER_MAX_DISTANCE = 28f;
    /// <summary>
    /// 电脑长形态下传球者最大距离
    /// </summary>
    public const float COMMUNITY_MAX_PASSER_MAX_DISTANCE = 35f;
    /// <summary>
    /// 电脑长形态下强跑比例
    /// </summary>
    public const float COMMUNITY_RUN_VALUE = 0.8f;
    /// <summary>
    /// 每米特殊速度掉血移速
    /// </summary>
    public const float EVERY_METRE_RATIO = 0.00005f;

    /// <summary>
    /// 当前最大速度
    /// </summary>
    public float currentMaxVelocity;
    /// <summary>
    /// 当前射门距离
    /// </summary>
    public float currentMaxShooterDistance;
    /// <summary>
    /// 当前传球距离
    /// </summary>
    public float currentMaxPasserDistance;
    /// <summary>
    /// 高速变形每米掉血比
    /// </summary>
    public float everyMetreLoseHPRatio;
    /// <summary>
    /// 除正常变形之外的速度变化掉血比
    /// </summary>
    public float loseHPExtRatio;

    /// <summary>
    /// 人物的前进速度
    /// </summary>
    public readonly PRIVORARangeData forwardVelecityFactorRange = new PRIVORARangeData(0,4);
    /// <summary>
    /// 速度随技能状态的变化只影响前进速度
    /// </summary>
    public PRIVORARangeData runVelecityFactorRange = new PRIVORARangeData(2, 4);
    /// <summary>
    /// 带球速度限制范围
    /// </summary>
    public PRIVORARangeData dribblingBallVelocityFactor = new PRIVORARangeData(3.13f, 6);
    /// <summary>
    /// 突破速度限制范围
    /// </summary>
    public PRIVORARangeData breakBallVelocityFactor = new PRIVORARangeData(3, 4.5f);
    /// <summary>
    /// 突破起跳速度限制范围
    /// </summary>
    public PRIVORARangeData breakBallJumpVelocityFactor = new PRIVORARangeData(2.5f, 7);
    /// <summary>
    /// 攻防系数变化的最大距离
    /// </summary>
    public float attackRange = 15;
    /// <summary>
    /// 防守系数变化的最大距离
    /// </summary>
    public float defenseRange = 20;
    /// <summary>
    /// 防守者与球的距离超过此距离时获取抢断机会
    /// </summary>
    public float scopeRange = 10;
    /// <summary>
    /// 速度变化的最大距离的平方
    /// </summary>
    public float sqrVelocityFactorRange = 900;
    /// <summary>
    /// 传球距离
    /// </summary>
    public PRIVORARangeData passDistance = new PRIVORARangeData(20,50);
    /// <summary>
    /// 射门力量
    /// </summary>
    public PRIVORARangeData shootPower = new PRIVORARangeData(25, 50);
    /// <summary>
    /// 射门距离
    /// </summary>
    public PRIVORARangeData shootDistance = new PRIVORARangeData(23, 43);
    /// <summary>
    /// 任意球射门距离
    /// </summary>
    public float freeKickDistance = 26.5f;
    /// <summary>
    /// 铲球的判定时间
    /// </summary>
    public float slideTrackleDuration = 0.2f;
    /// <summary>
    /// 铲球的控球时间等级
    /// </summary>
    [UnityEngine.Range(1, 1000)]
    public float slideTrackleHandleAbility = 1;
    /// <summary>
    /// 达成度(0-1)全面转向达成度,达到此值时运动分量与带球分量的和为行为设计的总值
    /// </summary>
    [UnityEngine.Range(0, 1)]
    public float fullTurn = 1;
    /// <summary>
    /// 躲防守的跑位动画强度
    /// </summary>
    public float runValue = 1;
}
