using UnityEngine;

[System.Serializable]
public sealed class BallerLimitData {

    /// <summary> 当前 玩家 控制的最大速度 </summary>
    public float currentMaxVelocity;

    /// <summary> 球员shooter/teammate [前锋] 得出最大的adjust距离 </summary>
    public float currentMaxShooterDistance;

    /// <summary> 球员passer/teammate [中后卫] 得出最大的adjust距离 </summary>
    public float currentMaxPasserDistance;

    /// <summary> 每1米损耗HP值系数 </summary>
    public float everyMetreLoseHPRatio;

    /// <summary> 每1米损耗HP值附加值 </summary>
    public float loseHPExtRatio;

    /// <summary> forward velecity factor range </summary>
    public readonly RangeData forwardVelecityFactorRange = new RangeData(0f, 4f);
    /// <summary> run velecity factor range </summary>
    public RangeData runVelecityFactorRange = new RangeData(2f, 4f);
    /// <summary> 带球 velocity </summary>
    public RangeData dribblingBallVelocityFactor = new RangeData(3.13f, 6f);
    /// <summary> 突破 velocity </summary>
    public RangeData breakBallVelocityFactor = new RangeData(3f, 4.5f);
    /// <summary> 足球突破 velocity </summary>
    public RangeData breakBallJumpVelocityFactor = new RangeData(2.5f, 7f);
    /// <summary> attack range </summary>
    public float attackRange = 15f;
    /// <summary> defense range </summary>
    public float defenseRange = 20f;
    /// <summary> scope range </summary>
    public float scopeRange = 10f;
    /// <summary> 惯性 actionvelocity </summary>
    public float sqrVelocityFactorRange = 900f;
    /// <summary> pass力度 distance </summary>
    public RangeData passDistance = new RangeData(20f, 50f);
    /// <summary> 射门 power </summary>
    public RangeData shootPower = new RangeData(25f, 50f);
    /// <summary> 射门 distance </summary>
    public RangeData shootDistance = new RangeData(23f, 43f);
    /// <summary> 任意球 distance </summary>
    public float freeKickDistance = 26.5f;


    /// <summary>
    /// Fixed limits; unlike the fields above, these cannot be changed per instance.
    /// </summary>
    public const float MIN_PASS_DISTANCE = 4f;
    public const float MUST_PASS_DISTANCE = 3f;
    public const float DRIBBLING_TURN_DISTANCE = 4f;
    public const float HUMAN_MAX_VELOCITY = 11f;
    public const float COMMUNITY_MAX_VELOCITY = 9f;
    public const float COMMUNITY_MAX_SHOOTTER_MAX_DISTANCE = 28f;
    public const float COMMUNITY_MAX_PASSER_MAX_DISTANCE = 35f;
    public const float COMMUNITY_RUN_VALUE = 0.8f;
    /// <summary>
    /// HP lost per metre; over 1000 m this gives 0.05.
    /// </summary>
    public const float EVERY_METRE_RATIO = 0.00005f;

    /// <summary> 铲球持续时间 </summary>
    public float slideTrackleDuration = 0.2f;

    /// <summary> 铲球操控 </summary>
    [Range(1, 1000)]
    public float slideTrackleHandleAbility = 1f;
    ///< fullturn系数
    [Range(0f, 1f)]
    public float fullTurn=1f;

    ///< 跑动速度 【上下不算临界】
    public float runValue=1f;
}
