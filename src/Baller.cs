/*
 * Match-time state and helpers for one player (Baller), one part of a partial Character subclass.
 * The fields hold several layers of card stats, health, AI and dribbling flags, skill cooldowns
 * and body anchors for effects. refreshCoefficient rebuilds the derived stats in data from
 * baseData, active buffs and energyCoefficient, then calls syncRealData. pvp_showSkillEffect reads
 * a "fx#position" message, spawns pooled effects on body anchors and records the anchor in
 * lastFXPosition for the next call. changeSkinnedMeshMaterial and recoverySkinnedMeshMaterial
 * share skinSwapPending_ and skinSwapId_, so overlapping material swaps restore the original only
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public partial class Baller : Character
{
    //球员身上的装备信息
    [SerializeField] public CardData data;
    /// <summary>
    /// Unmodified source values: getDataValue reads from here, and refreshCoefficient writes the
    /// scaled results into data.
    /// </summary>
    [SerializeField] public CardData baseData;

    //用于赛前喊话的数据任意百分比优化
    [SerializeField] public CardDataRevise dataRevise;

    ///球员临时数据，只保留一场比赛有效，不保存到本地
    [SerializeField] public CardData dataTemp;

    //球员临时属性数据百分比，只保留一场比赛有效，不保存到本地
    [SerializeField] public CardDataTempRevise dataTempRevise;

    //装备属性数值加成过上限后的真实数值
    [SerializeField] public BallerLimitData realData;

    //用阶级加成后的属性显示界面属性
    [SerializeField] public BallerGradeData gradeData;

    [SerializeField] public ShootData shootData;

    public AttackScope attackScope;

    public bool pvp_canTap = false;

    [SerializeField] public MatchStatisticsData statisticData;

    //活动范围
    [SerializeField] public ScopeOfBaller scopeOfActivities;

    //光效
    public FlowLight flowLight;

    /// <summary>
    /// Compared against CoreGameManager's teamA in theOtherTeam, and gives attackDistance its
    /// direction.
    /// </summary>
    public Team team;

    //上一个防拖住球员的防守者
    [SerializeField] public Baller lastDefenseBaller;

    //上一个防拖住球员的标记者
    [SerializeField] public Baller lastMarkingBaller;

    //标记的对象
    //防拖拽，上一个被上一个球员的拖离出防守范围的球员
    [SerializeField] public Baller lastGrabOrSlideBaller;

    //被强制放球断开防守确认的那个防守球员
    public bool isForceBreak;

    //上上一个防拖住球员的防守者
    [SerializeField] public Baller lastLastDefenseBaller;

    //用于判断第一次短传反击传中，要出快速传中的球，反击传中的标记
    public bool isDribblingThinkOK = false;

    //是否第一次判断传球回去，因为会阻挡下次判断盘带绕人。
    public int blockTackleNum = 0;

    //用于判断第一次短传反击传中，要拍刀的球，反击传中的标记
    public bool isDribblingThinkPassOK = false;

    //OnlyForLvYinJingLing
    public bool isDribblingThinkPassOKOnlyForLvYinJingLing = false;

    //用于判断第一次短传反击传中，要射门，反击传中的标记
    public bool isDribblingThinkShootOK = false;

    //正在普通带球 (set by the dribbling AIs while the holder runs with the ball)
    public bool isNormalDribbling = false;

    //训练赛时是否由AI控制 (the drills switch it off for the selected baller when they close)
    public bool useAI = false;

    //禁止躲避传球的AI
    public bool lockAntiChestingReceiveAI = false;

    //防止累计接球到禁忌时间
    [SerializeField] private float lastReceiveBallTime_ = 0;

    //射手下射门页面
    [SerializeField] public GameObject SkillFXBigObj;

    //下停射门
    [SerializeField] public GameObject DaShiFXObj;

    //阵型大师上
    public bool isShowFormationFXObj = false;

    public bool isChangeBaller = false;

    ///换人时，是否需要重置球员上次的血量
    public bool isNeedResetBallerHP = false;


    [SerializeField] public GameObject FormationFXObj;

    //神卡上光效
    public bool isShowShenKaFXObj;

    [SerializeField] public GameObject ShenKaFXObj;

    //换材质
    [SerializeField] public SkinnedMeshRenderer bodySkinnedMeshRenderer;

    [SerializeField] public SkinnedMeshRenderer headSkinnedMeshRenderer;

    /// <summary>
    /// Captured only while no swap is pending, so it keeps the body's own material rather than an
    /// effect material.
    /// </summary>
    [SerializeField] private Material oldSkinnedMeshMaterial_; //老的
    /// <summary>
    /// Created on the first successful load and then cached; later swaps reuse it whatever material
    /// name they pass.
    /// </summary>
    [SerializeField] private Material newSkinnedMeshMaterial_; //新的
    /// <summary>
    /// True from a successful swap until the newest recovery coroutine runs, which blocks a second
    /// swap from saving the effect material as the original.
    /// </summary>
    private bool skinSwapPending_ = false;
    /// <summary>
    /// Incremented on every successful swap; each recovery coroutine restores only if this still
    /// equals the value it saw when it started.
    /// </summary>
    private int skinSwapId_ = 0;

    //保底铲球
    public bool isForceSnatch;

    public bool isFollowDefense;

    //球衣号
    public int index;
    public CardPostionMini positionType;

    public CardAttackDir attackDir;


    /// <summary>
    /// 控球的持续时间
    /// </summary>
    public float dribllingTime = 0;


    /// <summary>
    /// 控球中的射球的固定时间，用于Dribbling状态的计时
    /// </summary>
    public float dribblingBallTurnIntervalTime = 0f;


    /// <summary>
    /// 控球中的开始射球的位置
    /// </summary>
    public SelectingPosition lastDribblingBallSelectingPosition = SelectingPosition.Undefined;


    /// <summary>
    /// 控球中的射球目标位置剩余的时间
    /// </summary>
    public float lastDribblingRemainTime = 1f;


    //球员技能触发的随机数
    [SerializeField] public int randomSkillRate = 0;

    //球员识字后技能触发的随机数
    [SerializeField] public int randomShiZiHouRate = 0;

    /// <summary>
    /// Written by the hpValue setter with the value from before the latest change.
    /// </summary>
    [SerializeField] private float lastHpValue_ = 0;

    [SerializeField] private float hpValue_ = 0;

    //归位初始的位置
    public Vector3 kickOffPostion;

    /// <summary>
    /// Divisor in hpProgress; a value of zero gives no usable ratio.
    /// </summary>
    [SerializeField] public float hpMaxValue;

    [SerializeField] public Baller lastCorePersionBaller;


    [SerializeField] public int myDefenseScopeID;


    [SerializeField] public int inDefenseScopeID;

    /// <summary>
    /// Window in seconds that isCanPass compares against time since the last reception;
    /// getRadomHeart supplies values between 1.2 and 1.5.
    /// </summary>
    public float heartTime_;
    /// <summary>
    /// hardTimeFinish is true once this reaches zero or below.
    /// </summary>
    public float hardTime;

    //门将正式阶段发球后，冲刺时间增加(只为了阻挡掉所有对门将的传球)
    public float gkKickOffAddTimes = 0;

    //扑救成功后，冲刺时间增加
    public float gkCatchSavesAddTimes = 0;

    public bool needWaitAnimationFinish;
    public bool needWait;

    public bool isLastHoldingBallerStealed = false; //被防守的最后一个持有球的球员是否被铲走

    ///已经停止了
    //已经停止了,只是控制器停止工作，不需要改成AIBusy
    public bool stopAI_ = false;

    //不需要展示显示头顶文字
    public bool needHideHeadText;


    //射手押注用到
    public bool isUsingHighBallSkill = false;


    //是否出现过定位球或传球判断，进入前场范围，或防守范围
    public bool frontConstration = false;

    //技能CD
    public float lastTapSkillTime;
    public float lastTapShootTime;
    public float lastTapSideTackleTime;
    public float lastTapStealTime;

    /// <summary>
    /// foundSkill only ever sets this to true, so after one skill with a positive fxId it reports
    /// true for later skills as well.
    /// </summary>
    private bool foundSkill_;

    //隔三差五buff数组
    private int buffIndex = 0;

    public FootballAvatar footballAvatar_;

    private bool showball_again = false;
    private float showball_time = 0;

    //AI
    public bool AIBusy;
    private SingleAI currentExeAI_;
    public string currentExeAIString;
    public bool ShootAIWaitOnceFrame = false;

    //阵型的站位
    public Vector3 formationPosition;
    public Vector3 tableFormationPosition;

    ///动态阵型位置坐标点
    public Vector3 dynamicFormationPosition;

    internal float tmpSqrMagnitude;

    public Transform ballInstelLTranform;
    public Transform ballInstelRTranform;
    public Transform ballShoulderRTranform;
    public Transform ballChestTranform;
    public Transform ballHeadTranform;
    public Transform ballMouthranform;

    private float useVelocity_ = 0.05f;
    public Transform footsteps;

    private bool bodyColliderEnable_;
    private Collider[] allColliders_;
    public FormationPosInfo formationPosInfo;


    //=====================防守守门员过人===============================
    public float daiqiuT = 0;


    private float shootDecHpValue = 0;

    private float shootExtraDecHpValue = 0f;

    private Baller[] backBlockBallers_;

    private Baller backBlockBaller1_;


    //区域内事业部本来是门将射点球时播放门将射的音效，现在要求中锋射点球的音效要门将中锋都是射门
    public bool isUseOtherSHootAudio;


    private float shootAngle;

    //门将守起球的防守型球员锁
    private bool isOnlyGKDefense_;


    //射门进守门员手的球超时后，不管逻辑判断出什么，都抢
    private float holdingTime_;

    //血量减少闪烁
    [SerializeField] protected Renderer flashRender;

    [SerializeField] protected Material defenseFlashMaterial;
    [SerializeField] protected Material corePersonFlashMaterial;
    [SerializeField] protected Material oneoneoneFlashMaterial;
    [SerializeField] protected Material idleFlashMaterial;


    [SerializeField] private bool isExeActiveSkill_ = false;
    public bool isRealExeActiveSkill = false;
    public bool isCloseExeActiveSkill = false;


    private bool isGrabOrSlide_ = false;
    private BallerController controller_;
    private PassiveFlyingText passiveFlyingText;
    private SpotFlyingText spotFlyingText;
    private BuffFlyingText buffFlyingText;

    private const float jump_power_adder = 2f;

    //是否需要强制轻微推开自己的队伍内的每一个小伙伴
    public bool isGKBallerCutBlood;

    public bool stopTickMoveTo;

    private bool isFootIKEnabled;
    private float footIKElpasedTime;
    private bool reverseFoot;

    private bool isGrabSuccess_;
    private float lastHoldingBallerHP_;
    private float defenderBallerHP_;
    private Baller lastHoldingBaller_;
    private bool isL_;

    public float lastExitBlockTackleTimeLimit;
    [SerializeField] private float lastExitBlockTackleTimeWithLowBlood_;
    [SerializeField] private bool inLowBloodFlag_;
    [SerializeField] private float lastExitDribblingAITime_;
    [SerializeField] private float lastPassBallTime_;
    [SerializeField] private bool inLastPassBallFlag_;


    public void useMeshRender(bool enable)
    {
        // Returns before touching isShowMeshRender when either renderer is missing, so the flag
        // always matches what was last applied to both renderers.
        if (!this.bodySkinnedMeshRenderer || !this.headSkinnedMeshRenderer) return;
        this.isShowMeshRender = enable;
        this.headSkinnedMeshRenderer.enabled = enable;
        this.bodySkinnedMeshRenderer.enabled = enable;
    }

    public void usingAnimator(bool enable)
    {
        // Gravity and the animator are switched together, so a player that is switched off neither
        // animates nor drops under physics.
        rigidbody_.useGravity = enable;
        animator.enabled = enable;
    }


    public bool isUnLock(int skillIndex)
    {
        bool isUnlock = false;
        // Skill 1 unlocks once the card has at least one star; each higher skill N needs a
        // positive "skillLevelN" value, e.g. index 3 reads "skillLevel3". An index of 0 or below
        // stays locked.
        if (skillIndex == 1)
        {
            isUnlock = data.star <= 0 ? false : true;
        }
        else if (skillIndex > 1)
        {
            isUnlock = data.getValue<int>("skillLevel" + skillIndex) <= 0 ? false : true;
        }

        return isUnlock;
    }

    public float lastReceiveBallTime
    {
        get { return lastReceiveBallTime_; }
        set { lastReceiveBallTime_ = value; }
    }

    public bool isCanPass
    {
        get
        {
            // When the print3 switch is on, logs the name and the seconds since the last
            // reception.
            if (print3)
            {
                Debug.Log(data.name + (Time.time - lastReceiveBallTime));
            }

            // Passing is allowed only after more than heartTime seconds: received at 10.0 with
            // heartTime 1.3, it is false at 11.2 and true at 11.4.
            return (Time.time - lastReceiveBallTime) > heartTime;
        }
    }

    public Team theOtherTeam
    {
        get
        {
            // Any team other than teamA, including an unset team, maps to teamA.
            if (team == CoreGameManager.current.teamA)
                return CoreGameManager.current.teamB;
            else return CoreGameManager.current.teamA;
        }
    }


    public float attackDistance
    {
        // Projects the z position onto the team's attack axis so values compare across teams: with
        // attackForward.z = -1, a player at z = -20 gives 20.
        get { return transform.position.z * team.attackForward.z; }
    }

    public void resetDribblingBallTargetPosition()
    {
        lastDribblingBallSelectingPosition = SelectingPosition.Undefined;
        // The -999 vector marks "no target", paired with the Undefined selection above.
        lastDribblingBallTargetPosition = new Vector3(-999f, -999f, -999f);
    }

    public void resetRandomSkillRate()
    {
        // The integer Random.Range excludes its upper bound, so the roll is 0 to 100 inclusive,
        // used as a percentage.
        randomSkillRate = UnityEngine.Random.Range(0, 101);
    }

    public void resetRandomShiZiHouRate()
    {
        randomShiZiHouRate = UnityEngine.Random.Range(0, 101);
    }

    [SerializeField]
    public float lastHpValue
    {
        get { return lastHpValue_; }
        set { lastHpValue_ = value; }
    }

    [SerializeField]
    public float hpValue
    {
        get { return hpValue_; }
        set
        {
            // The previous value goes through the lastHpValue property before the overwrite, so
            // lastHpValue always holds the value before the latest change.
            lastHpValue = hpValue_;
            hpValue_ = value;

            // Fires on every assignment, including heals and assigning the same value.
            CoreGameManager.current.playCutBloodAnimation();
        }
    }

    public float heartTime
    {
        get { return heartTime_; }
        set { heartTime_ = value; }
    }

    public float getRadomHeart()
    {
        // The float Random.Range includes both ends, so the result lies in 1.2–1.5 seconds.
        return UnityEngine.Random.Range(1.2f, (1.5f));
    }

    public bool hardTimeFinish
    {
        get { return (hardTime <= 0); }
    }

    public void resetSkillDribblingAIForbitStealTime()
    {
        // Restarts the steal-forbidden window at 1.5 seconds.
        skillDribblingAIForbitStealTime = 1.5f;
    }

    public float hpProgress
    {
        // Clamped at zero for negative health but not capped above, so health over the maximum
        // gives a value above 1; for example 30 of 120 gives 0.25.
        get { return Mathf.Max(0, hpValue / hpMaxValue); }
    }

    public bool stopAI
    {
        get { return stopAI_; }
        set { stopAI_ = value; }
    }

    public float chaseBallDurtion
    {
        get
        {
            // Straight-line distance to the ball divided by this player's top run factor: 12 units
            // at a maximum of 6 gives 2; a maximum of zero gives no finite time.
            var duration = Vector3.Distance(this.transform.position, CoreGameManager.current.football.transform.position) /
                           realData.runVelecityFactorRange.max;
            return duration;
        }
    }


    /// <summary>
    /// 刷新所有派生属性
    /// </summary>
    public void refreshCoefficient()
    {
        // Every energy-coefficient entry names one card property that is recomputed from baseData
        // below.
        var coefficientProps = CCEntityFactory.createBySource<CardMatchPropertyEnergyCoefficient>();

        for (int i = 0; i < coefficientProps.Length; i++)
        {
            data.setValue(coefficientProps[i].name, getDataValue(coefficientProps[i].name));
        }

        // Runs after all properties are written, so realData is derived from the new values.
        syncRealData();
    }


    private float getDataValue(string propName)
    {
        // A buffed property adds its buff before scaling, so energy scales the buff too: base 80,
        // buff 10, coefficient 0.9 gives (80 + 10) × 0.9 = 81; unbuffed it gives 72.
        float realValueConsider = 1f;
        if (buffDic_.ContainsKey(propName))
        {
            float buffValue = getBuffValue(propName);
            realValueConsider = (baseData.getValue<float>(propName) + buffValue) * energyCoefficient;
        }
        else
        {
            realValueConsider = baseData.getValue<float>(propName) * energyCoefficient;
        }

        return realValueConsider;
    }

    public bool foundSkill(CardSkill cardSkill)
    {
        int fxId = 0;
        // fxId is turned into text and parsed, so a missing, non-numeric, zero or negative fxId
        // leaves the flag unchanged.
        if (int.TryParse("" + cardSkill.fxId, out fxId) && fxId > 0)
        {
            foundSkill_ = true;
        }

        return foundSkill_;
    }

    public void addSkillEffect(Baller currentBaller, CardSkill cardSkill)
    {
        // Nothing is scheduled while skill display is off in GM; showSkillEffect itself only
        // yields a zero-second wait.
        if (GM.current.showSkill)
        {
            StartCoroutine(showSkillEffect(currentBaller, cardSkill));
        }
    }

    private IEnumerator showSkillEffect(Baller currentBaller, CardSkill cardSkill)
    {
        yield return new WaitForSeconds(0);
    }

    public void pvp_showSkillEffect(string msg)
    {
        // Expects "effectName#positionNumber"; a message with no '#' or with a non-numeric second
        // part throws here before any effect is spawned.
        string[] msgParts = msg.Split('#');
        string skillFx = msgParts[0];
        FXPositionType fxPosition = (FXPositionType)int.Parse(msgParts[1]);

        Transform fxParent = transform;
        Transform secondFxParent = null;
        // The loaded prefab is also kept in SkillFXBigObj.
        SkillFXBigObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Active_Skill/" + skillFx);

        GameObject fx = SkillFXBigObj;

        // The streamer type continues even when no prefab loads, because it swaps a material
        // instead of spawning an object.
        if (null != fx || fxPosition == FXPositionType.streamerEffects)
        {
            // lastFXPosition is the anchor the previous effect on this player used; NONO means
            // there is none yet.
            if (lastFXPosition != FXPositionType.NONO)
            {
                Transform playerLastTrans = null;
                Transform playerLastTrans2 = null;
                if (lastFXPosition == FXPositionType.bodyTranform)
                {
                    playerLastTrans = bodyTranform;
                }
                else if (lastFXPosition == FXPositionType.currentPosition)
                {
                    playerLastTrans = transform;
                }
                else if (lastFXPosition == FXPositionType.headTranform)
                {
                    playerLastTrans = headTranform;
                }
                else if (lastFXPosition == FXPositionType.leftFootTransform)
                {
                    playerLastTrans = leftFootTransform;
                }
                else if (lastFXPosition == FXPositionType.leftHandTransform)
                {
                    playerLastTrans = leftHandTransform;
                }
                else if (lastFXPosition == FXPositionType.leftLowLegTranform)
                {
                    playerLastTrans = leftLowLegTranform;
                }
                else if (lastFXPosition == FXPositionType.pelvis)
                {
                    playerLastTrans = pelvis;
                }
                else if (lastFXPosition == FXPositionType.rightFootTransform)
                {
                    playerLastTrans = rightFootTransform;
                }
                else if (lastFXPosition == FXPositionType.rightHandTransform)
                {
                    playerLastTrans = rightHandTransform;
                }
                else if (lastFXPosition == FXPositionType.rightLowLegTranform)
                {
                    playerLastTrans = rightLowLegTranform;
                }
                else if (lastFXPosition == FXPositionType.bothHandTransform)
                {
                    playerLastTrans = leftHandTransform;
                    playerLastTrans2 = rightHandTransform;
                }
                else if (lastFXPosition == FXPositionType.bothFootTransform)
                {
                    playerLastTrans = leftFootTransform;
                    playerLastTrans2 = rightFootTransform;
                }
                else if (lastFXPosition == FXPositionType.bothLowLegTransform)
                {
                    playerLastTrans = leftLowLegTranform;
                    playerLastTrans2 = rightLowLegTranform;
                }
                else if(lastFXPosition == FXPositionType.streamerEffects)
                {
                    playerLastTrans = null;
                    playerLastTrans2 = null;
                }
                else
                {
                    playerLastTrans = transform;
                }

                if (playerLastTrans != null)
                {
                    for (int i = 0,j = playerLastTrans.childCount; i < j; i++)
                    {
                        Transform childTrans = playerLastTrans.GetChild(i);
                        if (childTrans != null)
                        {
                            childTrans.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }

                if (playerLastTrans2 != null)
                {
                    for (int i = 0, j = playerLastTrans2.childCount; i < j; i++)
                    {
                        Transform childTrans2 = playerLastTrans2.GetChild(i);
                        if (childTrans2 != null)
                        {
                            childTrans2.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }
            }

            // The "both" anchor types set a second parent, so those effects spawn twice, once per
            // hand, foot or lower leg; unknown types fall back to the root transform.
            if (fxPosition == FXPositionType.bodyTranform)
            {
                fxParent = bodyTranform;
            }
            else if (fxPosition == FXPositionType.currentPosition)
            {
                fxParent = transform;
            }
            else if (fxPosition == FXPositionType.headTranform)
            {
                fxParent = headTranform;
            }
            else if (fxPosition == FXPositionType.leftFootTransform)
            {
                fxParent = leftFootTransform;
            }
            else if (fxPosition == FXPositionType.leftHandTransform)
            {
                fxParent = leftHandTransform;
            }
            else if (fxPosition == FXPositionType.leftLowLegTranform)
            {
                fxParent = leftLowLegTranform;
            }
            else if (fxPosition == FXPositionType.pelvis)
            {
                fxParent = pelvis;
            }
            else if (fxPosition == FXPositionType.rightFootTransform)
            {
                fxParent = rightFootTransform;
            }
            else if (fxPosition == FXPositionType.rightHandTransform)
            {
                fxParent = rightHandTransform;
            }
            else if (fxPosition == FXPositionType.rightLowLegTranform)
            {
                fxParent = rightLowLegTranform;
            }
            else if (fxPosition == FXPositionType.bothHandTransform)
            {
                fxParent = leftHandTransform;
                secondFxParent = rightHandTransform;
            }
            else if (fxPosition == FXPositionType.bothFootTransform)
            {
                fxParent = leftFootTransform;
                secondFxParent = rightFootTransform;
            }
            else if (fxPosition == FXPositionType.bothLowLegTransform)
            {
                fxParent = leftLowLegTranform;
                secondFxParent = rightLowLegTranform;
            }
            else if (fxPosition == FXPositionType.streamerEffects)
            {
                fxParent = null;
                secondFxParent = null;
                string changeMateriaName = skillFx;
                // The streamer effect swaps the body material for 5 seconds; fxParent stays null so no
                // pooled object is spawned.
                changeSkinnedMeshMaterial(changeMateriaName, 5);
            }
            else
            {
                fxParent = transform;
            }

            // Recorded even for the streamer type, for the next call's previous-anchor step.
            lastFXPosition = fxPosition;

            if (fxParent != null)
            {
                // The pool key is the effect name plus "(Clone)", and the object is parented to
                // the anchor; Init_Start restarts the timed effect on reused instances.
                CCFXAutoTime anim = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool
                    .pop(skillFx + "(Clone)", fx, fxParent).transform);

                if (anim != null)
                {
                    anim.Init_Start();
                }
            }

            if (secondFxParent != null)
            {
                CCFXAutoTime anim = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool
                    .pop(skillFx + "(Clone)", fx, secondFxParent).transform);

                if (anim != null)
                {
                    anim.Init_Start();
                }
            }
        }
    }

    public bool changeSkinnedMeshMaterial(string materialName, float t = 1)
    {
        // Returns false when there is no body renderer or the material cannot be created; t
        // defaults to one second before recovery.
        if (bodySkinnedMeshRenderer != null)
        {
            // While a swap is pending, the renderer shows the effect material, so reading it now
            // would lose the original.
            if (!skinSwapPending_ && bodySkinnedMeshRenderer.materials != null && bodySkinnedMeshRenderer.materials.Length > 0)
            {
                oldSkinnedMeshMaterial_ = bodySkinnedMeshRenderer.materials[0];
                oldBodyTexture = oldSkinnedMeshMaterial_.mainTexture;
            }

            if (newSkinnedMeshMaterial_ == null)
            {
                newSkinnedMeshMaterial_ = CMM.current.ui.createMaterial(materialName);
            }


            if (null != newSkinnedMeshMaterial_)
            {
                // Copies the original body texture into the effect material's texture slot, so the
                // effect material keeps the player's own body texture.
                newSkinnedMeshMaterial_.SetTexture("_node_1481", oldBodyTexture);

                var materials = new Material[1];
                materials[0] = newSkinnedMeshMaterial_;
                bodySkinnedMeshRenderer.GetComponent<Renderer>().materials = materials;

                // Each successful swap starts its own recovery; only the latest swap's recovery
                // restores.
                skinSwapPending_ = true;
                // Because the coroutine runs up to its first yield right away, it saves this new
                // id before any later swap can change it.
                skinSwapId_++;
                StartCoroutine(recoverySkinnedMeshMaterial(t));

                return true;
            }
        }

        return false;
    }

    private IEnumerator recoverySkinnedMeshMaterial(float t)
    {
        // Example: swap A at 0 s takes id 1 for 5 s, swap B at 2 s takes id 2 for 5 s; A wakes at
        // 5 s, sees 2 and exits, and B restores at 7 s.
        int swapId = skinSwapId_;
        yield return new WaitForSeconds(t);
        if (swapId != skinSwapId_)
        {
            yield break;
        }
        if (bodySkinnedMeshRenderer != null)
        {
            if (bodySkinnedMeshRenderer.materials != null && bodySkinnedMeshRenderer.materials.Length > 0)
            {
                var materials = new Material[1];
                materials[0] = oldSkinnedMeshMaterial_;
                bodySkinnedMeshRenderer.GetComponent<Renderer>().materials = materials;
            }
        }
        // Cleared even when the renderer is gone, so later swaps can save a fresh original again.
        skinSwapPending_ = false;
    }

    public void addBuffEffect(Baller giveBaller, Baller getBaller, BUFFWrapper buff, bool preInit = false)
    {
        // Like addSkillEffect, this does nothing while skill display is off, and showBuffEffect
        // only yields a zero-second wait.
        if (GM.current.showSkill)
        {
            StartCoroutine(showBuffEffect(giveBaller, getBaller, buff, preInit));
        }
    }

    private IEnumerator showBuffEffect(Baller giveBaller, Baller getBaller, BUFFWrapper buff, bool preInit)
    {
        yield return new WaitForSeconds(0);
    }

    public void showBuffFX(string fxid, float duration)
    {
        // Buff prefabs load from their own folder by id; nothing happens when the load fails.
        var fx = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Buff/" + fxid);
        if (null != fx)
        {
            Transform fxParent = transform;
            // Overwrites the same field that pvp_showSkillEffect fills, so it holds whichever
            // effect was loaded last.
            SkillFXBigObj = fx;

            if (fxParent != null)
            {
                CCFXAutoTime anim = UIExtend.GetAnyComponent<CCFXAutoTime>(GM.current.objectPool
                    .pop(fxid + "(Clone)", fx, fxParent).transform);

                if (anim != null)
                {
                    // fxid must be a whole number here, or Convert.ToInt32 throws after the pooled
                    // object has already been taken.
                    anim.fxId = Convert.ToInt32(fxid);
                    // The timer is reset and the object reactivated, because a pooled instance may
                    // come back finished or inactive.
                    anim.exeTime = duration;
                    anim.currentElapsedTime = 0;
                    if (!anim.gameObject.activeSelf)
                    {
                        anim.gameObject.SetActive(true);
                    }
                    anim.Init_Start();
                }
            }
        }
    }

    public void dosyncbuffeffect(string msg)
    {
    }
}
