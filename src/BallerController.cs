/*
 * Gives one player object its match behaviour by attaching a prioritised set of AI components and
 * ticking them each step. Start, or resetAI later, picks one AI set from the club's game-mode
 * flags, stores it in aiArray sorted by AIOrderComparer, and registers the controller as a
 * fixed-update source. CCFixedUpdate then runs the step in order: effect visibility, pausing and
 * resuming the rigidbody, running the first AI that accepts the tick, goalkeeper bleed, skill
 * cooldown, the automatic active skill, the goalkeeper passive skill, and stamina recovery.
 * FixedUpdate and LateUpdate do the smaller hardTime countdown and grade update, and every update
 * path returns early under the same two PVP state checks.
 */
using UnityEngine;
using System.Collections;
using System;
using UniLinq;

/// <summary>
/// Unity adds a Baller when this controller is added, because Start and resetAI fetch it with
/// GetComponent and almost every tick reads it.
/// </summary>
[RequireComponent(typeof(Baller))]

public class BallerController : MonoBehaviour, ICCFixedUpdateSource
{
    [SerializeField]
    protected Baller baller;
    /// <summary>
    /// Sorted by AIOrderComparer once it is built, so array position is the tick priority:
    /// CCFixedUpdate stops at the first AI whose tick returns true. It stays null until one of the
    /// create methods runs.
    /// </summary>
    public AI<Baller>[] aiArray { get; protected set; }
    protected Transform football;

    /// <summary>
    /// Rigidbody state saved when an AI pause begins and put back when it ends. Only the change
    /// into or out of pause touches these fields, tracked by paused.
    /// </summary>
    Vector3 pausedVelocity;
    Vector3 pausedAngularVelocity;
    bool pausedGraviy;
    bool paused;
    /// <summary>
    /// Cooldown gate for the automatic active skill. Firing clears it and loads cdDetalTime with
    /// the skill's cdTime, and CCFixedUpdate sets it again once that countdown reaches zero.
    /// </summary>
    public bool isExeSkill = true;

    /// <summary>
    /// Seconds left on the active-skill cooldown. It only counts down while isExeSkill is false and
    /// the match is in Normal state with time running.
    /// </summary>
    float cdDetalTime = 0;
    /// <summary>
    /// Time gathered toward the next one-second goalkeeper bleed step. It is reset to 0 on each
    /// step, not reduced by 1, so any fraction past one second is dropped.
    /// </summary>
    float cutbooldDetalTime = 0;
    /// <summary>
    /// Set while resetLessThanZeroParamater is waiting, so a player at or below zero hp starts only
    /// one such coroutine at a time.
    /// </summary>
    protected bool hpLessThanZero_ = false;
    /// <summary>
    /// Despite the name, true means stamina recovery may run this tick. The tackle checks clear it
    /// for a single tick, and the next tick sets it back to true.
    /// </summary>
    protected bool isLoseBlood = true;
    /// <summary>
    /// Full type name of the AI that last accepted a tick, or "null" when none did and the baller
    /// is not AIBusy. It is shown in the inspector for debugging.
    /// </summary>
    [SerializeField]
    public string lastTickAI;

    /// <summary>
    /// Colon-joined trail of earlier lastTickAI values. It is cleared once it splits into more than
    /// 1000 pieces, so it cannot grow forever.
    /// </summary>
    [SerializeField]
    public string lastlastTickAI;

    /// <summary>
    /// Copy of the rigidbody velocity taken each FixedUpdate so it can be watched in the inspector.
    /// Nothing else in this class reads it.
    /// </summary>
    [SerializeField]
    public Vector3 velocity = Vector3.zero;

    /// <summary>
    /// The mode checks run in a fixed order, so if several flags are set the training game wins,
    /// then the down-pass-center game, then the long-pass game, and the full match set is used only
    /// when none is set.
    /// </summary>
    void Start()
    {
        paused = CoreGameManager.current.pauseAI;
        football = CoreGameManager.current.football.transform;
        baller = GetComponent<Baller>();
        if (GM.current.playerClub.isTrainGame)
        {
            this.createTrainAis();
        }
        else if (GM.current.playerClub.isDownPassCenterGame)
        {
            this.createDownPassCenterTrainAis();
        }
        else if(GM.current.playerClub.isLongPassBallGame)
        {
            this.createLongPassBallTrainAis();
        }
        else
        {
            this.creatAIs();
        }
        // Registers this controller through ICCFixedUpdateSource. The AI loop and skills live in
        // CCFixedUpdate, not in Unity's FixedUpdate.
        CoreGameManager.current.AddFixedUpdateSource(this);

        // Each last-tap time is set one full cooldown before zero. On a clock that starts at 0, a
        // whole cooldown has then already passed since the last tap, e.g. a 5-second skill
        // countdown gives lastTapSkillTime = -5.
        baller.lastTapSkillTime = -baller.SkillCountDownTime;
        baller.lastTapShootTime = -CoreGameManager.current.ShootCountDownTime;
        baller.lastTapSideTackleTime = -CoreGameManager.current.SideTackleCountDownTime;
        baller.lastTapStealTime = -CoreGameManager.current.StealCountDownTime;
    }

    /// <summary>
    /// Rebuilds the AI set on a controller that may already have one. Both branches end up in
    /// creatAIs, the full match set, whatever training-mode flag is set, and the component is then
    /// enabled again.
    /// </summary>
    public void resetAI()
    {
        paused = CoreGameManager.current.pauseAI;
        football = CoreGameManager.current.football.transform;
        baller = GetComponent<Baller>();
        if (aiArray != null)
        {
            this.refreshAI();
        }
        else
        {
            this.creatAIs();
        }
        CoreGameManager.current.AddFixedUpdateSource(this);
        // Turns the MonoBehaviour back on, because resetAI may be called on a disabled controller.
        this.enabled = true;
    }

    /// <summary>
    /// Expects aiArray to be non-null; resetAI checks this before calling. The old components are
    /// removed first so the rebuilt set does not sit beside them.
    /// </summary>
    public void refreshAI()
    {
        foreach (AI<Baller> item in aiArray)
        {
            // DestroyImmediate removes the component in this call rather than at the end of the
            // frame, so it is gone before creatAIs adds fresh ones. GetComponent by type returns
            // the first component of that exact or derived type on the object.
            DestroyImmediate(gameObject.GetComponent(item.GetType()));
        }
        this.creatAIs();
    }

    /// <summary>
    /// Matches the exact runtime type only, so asking for a base class finds nothing even if a
    /// subclass is present. It returns the first match, or null when aiArray is not yet built or
    /// has no such type.
    /// </summary>
    public T findAI<T>() where T : AI<Baller>
    {
        if (aiArray != null)
        {
            for (int i = 0; i < aiArray.Length; i++)
            {
                AI<Baller> ai = aiArray[i];
                if (ai.GetType() == typeof(T)) return ai as T;
            }
        }
        return default;
    }

    /// <summary>
    /// Compares against Type.Name, the short name with no namespace, and returns the first AI whose
    /// name matches, or null.
    /// </summary>
    public AI<Baller> findAI(string name)
    {
        if (aiArray != null)
        {
            for (int i = 0; i < aiArray.Length; i++)
            {
                AI<Baller> ai = aiArray[i];
                if (ai.GetType().Name == name) return ai;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the AI set for the down-pass-center game. It is the shared ball-handling and
    /// receiving AIs, then either a goalkeeper or an outfield group, then skill AIs merged in from
    /// the player's card, and finally the whole array is sorted. Being virtual, a subclass can
    /// replace it, and Start calls it only when isDownPassCenterGame is set and isTrainGame is not.
    /// </summary>
    protected virtual void createDownPassCenterTrainAis()
    {
        var list = new System.Collections.Generic.List<AI<Baller>>();
        // 继承AI
        AI<Baller>[] ais =
        {
            // 生成带球AI
            gameObject.AddComponent<DribblingAIForDownPassCenter>(),
            // 生成长传助攻AI
            gameObject.AddComponent<TouchPassAI>(),
            // 生成传球AI
            gameObject.AddComponent<PassAI>(),
            // 带球射门AI
            gameObject.AddComponent<ShootWhileHoldingAI>(),
            // 接脚接球AI
            gameObject.AddComponent<FootingReceiveAI>(),
            // 接胸接球AI
            gameObject.AddComponent<ChestingReceiveAI>(),
            // 接头接球AI
            gameObject.AddComponent<HeadingReceiveAI>(),
        };
        // The order added here does not set tick order, because the Array.Sort at the end reorders
        // everything by AIOrderComparer.
        list.AddRange(ais);
        // Goalkeepers get the keeper AIs instead of the whole outfield group. This is the only
        // place positionType splits the set.
        if (baller.positionType == CardPostionMini.GK)
        {
            list.Add(gameObject.AddComponent<GoalKeeperScopeAI>());
            list.Add(gameObject.AddComponent<GoalKeeperSaveBallWithoutHoldingBallerAI>());
            //---共用AI-----
            list.Add(gameObject.AddComponent<KeeperSideMoveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperAttackAIForDownPassCenter>());
            //-------扑救反应AI-----被射门的处理ai--------
            list.Add(gameObject.AddComponent<GoalKeeperMissKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperIgnoreKineticShootBallUnionReceiveAI>());
        }
        else
        {
            // 射门演示AI
            list.Add(gameObject.AddComponent<ShootOtherShowUnionReceiveAI>());
            // 传球技能AI
            list.Add(gameObject.AddComponent<PassSkillUnionReceiveAI>());
            // 传球技能抢断失败AI
            list.Add(gameObject.AddComponent<PassSkillGrabFailureUnionReceiveAI>());
            // 传球技能抢断成功AI
            list.Add(gameObject.AddComponent<PassSkillGrabSuccessUnionReceiveAI>());
            // 接应AI
            list.Add(gameObject.AddComponent<AttackChaseBallAI>());
            // 抢断AI
            list.Add(gameObject.AddComponent<DefenseChaseBallAI>());
            // 突破等待AI
            list.Add(gameObject.AddComponent<BreakThroughForwardAI>());
            // 突破抢断AI
            list.Add(gameObject.AddComponent<BreakThroughGrabAI>());
            // 大抢断AI
            list.Add(gameObject.AddComponent<BreakThroughBigGrabAI>());
            // 突破铲射AI
            list.Add(gameObject.AddComponent<BreakThroughStealAI>());
            // 防守撞到对方相应AI
            list.Add(gameObject.AddComponent<BlockTackleAI>());
            list.Add(gameObject.AddComponent<BlockTackle2AI>());
            list.Add(gameObject.AddComponent<BlockTackle3AI>());
            list.Add(gameObject.AddComponent<BlockTackle4AI>());
            list.Add(gameObject.AddComponent<BlockTackle5AI>());
            list.Add(gameObject.AddComponent<BlockTackle6AI>());
            // 防守撞到对方被撞AI
            list.Add(gameObject.AddComponent<BlockTackleUnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle2UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle3UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle4UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle5UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle6UnionReceiveAI>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughStealFall>());
            list.Add(gameObject.AddComponent<BreakThroughAutoStealAIForDownPassCenter>());
            // 犯规愤怒AI
            {
                list.Add(gameObject.AddComponent<MoodFoulAI>());
                list.Add(gameObject.AddComponent<MoodFoulOtherBallerAI>());
            }
            // 头球战术技能
            list.Add(gameObject.AddComponent<HeadShootAI>());
            // 进球庆祝AI
            list.Add(gameObject.AddComponent<AfterGoalAI>());
            //---index 1-----    
            if (baller.data.footballerPosition1 == CardPostion.CB)
            {
                // 防守中卫前插AI
                list.Add(gameObject.AddComponent<CBAttackScopeAI>());
            }
            else
            {
                // 前锋插上AI
                list.Add(gameObject.AddComponent<AttackScopeAI>());
            }
        }
        // Skill merge: for each non-null skill whose current behaviour is a SingleAI, the class
        // name in that behaviour either points at an AI already in the list, which then takes this
        // skillData, or is loaded as a new component. If two skills name the same class, the
        // second finds the component the first added and overwrites its skillData.
        CardSkill[] skillStringArray = baller.data.skills;
        foreach (var skilldata in skillStringArray)
        {
            if (skilldata != null)
            {
                // Skills with no currentExeBehavior, or whose behaviour is not a SingleAI, add
                // nothing here.
                if (skilldata.currentExeBehavior != null && skilldata.currentExeBehavior.behavior.baseType == AIItemType.SingleAI)
                {
                    // Matched against the short type name, the same way findAI(string) matches.
                    AI<Baller> ai = list.FirstOrDefault(a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                    if (ai == null)
                    {
                        // Type.GetType with a name that is not assembly-qualified only searches
                        // the calling assembly and the core library, so the class has to live
                        // there to be found.
                        var type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                        AI<Baller> componment = gameObject.AddComponent(type) as AI<Baller>;
                        componment.skillData = skilldata;
                        list.Add(componment);
                    }
                    else
                    {
                        // The existing component is reused and only its skillData changes, so no
                        // second copy of that AI is added.
                        ai.skillData = skilldata;
                    }
                }
            }
        }
        //--------------AI挂载完毕---------------
        aiArray = list.ToArray();
        // Sorting gives the tick priority the CCFixedUpdate loop relies on. Array.Sort is not
        // stable, so AIs that the comparer ranks equal may end up in any order.
        Array.Sort(aiArray, new AIOrderComparer<Baller>());

    }

    /// <summary>
    /// Builds the long-pass game set in the same way as createDownPassCenterTrainAis. It swaps in
    /// the long-pass dribbling AI and keeper attack AI, adds the push and save shot receivers for
    /// goalkeepers, and otherwise uses the same outfield list, including the down-pass-center
    /// auto-steal AI.
    /// </summary>
    protected virtual void createLongPassBallTrainAis()
    {
        var list = new System.Collections.Generic.List<AI<Baller>>();
        // 继承AI
        AI<Baller>[] ais =
        {
            // 生成带球AI
            gameObject.AddComponent<DribblingAIForLongPassBall>(),
            // 生成长传助攻AI
            gameObject.AddComponent<TouchPassAI>(),
            // 生成传球AI
            gameObject.AddComponent<PassAI>(),
            // 带球射门AI
            gameObject.AddComponent<ShootWhileHoldingAI>(),
            // 接脚接球AI
            gameObject.AddComponent<FootingReceiveAI>(),
            // 接胸接球AI
            gameObject.AddComponent<ChestingReceiveAI>(),
            // 接头接球AI
            gameObject.AddComponent<HeadingReceiveAI>(),
        };
        list.AddRange(ais);
        if (baller.positionType == CardPostionMini.GK)
        {
            list.Add(gameObject.AddComponent<GoalKeeperScopeAI>());
            list.Add(gameObject.AddComponent<GoalKeeperSaveBallWithoutHoldingBallerAI>());
            //---共用AI-----
            list.Add(gameObject.AddComponent<KeeperSideMoveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperAttackAIForLongPassCenter>());
            //-------扑救反应AI-----被射门的处理ai--------
            list.Add(gameObject.AddComponent<GoalKeeperPushKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperSaveKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperMissKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperIgnoreKineticShootBallUnionReceiveAI>());
        }
        else
        {
            // 射门演示AI
            list.Add(gameObject.AddComponent<ShootOtherShowUnionReceiveAI>());
            // 传球技能AI
            list.Add(gameObject.AddComponent<PassSkillUnionReceiveAI>());
            // 传球技能抢断失败AI
            list.Add(gameObject.AddComponent<PassSkillGrabFailureUnionReceiveAI>());
            // 传球技能抢断成功AI
            list.Add(gameObject.AddComponent<PassSkillGrabSuccessUnionReceiveAI>());
            // 接应AI
            list.Add(gameObject.AddComponent<AttackChaseBallAI>());
            // 抢断AI
            list.Add(gameObject.AddComponent<DefenseChaseBallAI>());
            // 突破等待AI
            list.Add(gameObject.AddComponent<BreakThroughForwardAI>());
            // 突破抢断AI
            list.Add(gameObject.AddComponent<BreakThroughGrabAI>());
            // 大抢断AI
            list.Add(gameObject.AddComponent<BreakThroughBigGrabAI>());
            // 突破铲射AI
            list.Add(gameObject.AddComponent<BreakThroughStealAI>());
            // 防守撞到对方相应AI
            list.Add(gameObject.AddComponent<BlockTackleAI>());
            list.Add(gameObject.AddComponent<BlockTackle2AI>());
            list.Add(gameObject.AddComponent<BlockTackle3AI>());
            list.Add(gameObject.AddComponent<BlockTackle4AI>());
            list.Add(gameObject.AddComponent<BlockTackle5AI>());
            list.Add(gameObject.AddComponent<BlockTackle6AI>());
            // 防守撞到对方被撞AI
            list.Add(gameObject.AddComponent<BlockTackleUnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle2UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle3UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle4UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle5UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle6UnionReceiveAI>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughStealFall>());
            list.Add(gameObject.AddComponent<BreakThroughAutoStealAIForDownPassCenter>());
            // 犯规愤怒AI
            {
                list.Add(gameObject.AddComponent<MoodFoulAI>());
                list.Add(gameObject.AddComponent<MoodFoulOtherBallerAI>());
            }
            // 头球战术技能
            list.Add(gameObject.AddComponent<HeadShootAI>());
            // 进球庆祝AI
            list.Add(gameObject.AddComponent<AfterGoalAI>());
            //---index 1-----    
            if (baller.data.footballerPosition1 == CardPostion.CB)
            {
                // 防守中卫前插AI
                list.Add(gameObject.AddComponent<CBAttackScopeAI>());
            }
            else
            {
                // 前锋插上AI
                list.Add(gameObject.AddComponent<AttackScopeAI>());
            }
        }
        // Same skill merge as the other builders: a skill that names a class already in the list
        // reuses that component, otherwise a new component is added by type name.
        CardSkill[] skillStringArray = baller.data.skills;
        foreach (var skilldata in skillStringArray)
        {
            if (skilldata != null)
            {
                if (skilldata.currentExeBehavior != null && skilldata.currentExeBehavior.behavior.baseType == AIItemType.SingleAI)
                {
                    AI<Baller> ai = list.FirstOrDefault(a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                    if (ai == null)
                    {
                        var type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                        AI<Baller> componment = gameObject.AddComponent(type) as AI<Baller>;
                        componment.skillData = skilldata;
                        list.Add(componment);
                    }
                    else
                    {
                        ai.skillData = skilldata;
                    }
                }
            }
        }
        //--------------AI挂载完毕---------------
        aiArray = list.ToArray();
        Array.Sort(aiArray, new AIOrderComparer<Baller>());
    }

    /// <summary>
    /// Smallest set, used when isTrainGame is set. It has no goalkeeper split and no skill merge,
    /// so card skills never add AIs in this mode. It is not virtual, unlike the other builders.
    /// </summary>
    protected void createTrainAis()
    {
        var list = new System.Collections.Generic.List<AI<Baller>>();
        // 继承AI
        AI<Baller>[] ais =
        {
            // 生成带球AI
            gameObject.AddComponent<DribblingAIGuide>(),
            // 生成长传助攻AI
            gameObject.AddComponent<TouchPassAI>(),
            // 生成传球AI
            gameObject.AddComponent<PassUseJoystickAI>(),
            // 接脚接球AI
            gameObject.AddComponent<FootingReceiveAIGuide>(),
            //八方向默认ai
            gameObject.AddComponent<EightDirectionAI>()
        };
        // Added before the shared array, but the sort below decides the real order.
        list.Add(gameObject.AddComponent<AttackScopeAI>());
        list.AddRange(ais);

        aiArray = list.ToArray();
        Array.Sort(aiArray, new AIOrderComparer<Baller>());
    }

    /// <summary>
    /// Full match set, used by Start when no training flag is set and by every resetAI or
    /// refreshAI. Unlike the training sets, the outfield branch always adds AttackScopeAI and does
    /// not check for the CB position.
    /// </summary>
    protected virtual void creatAIs()
    {
        var list = new System.Collections.Generic.List<AI<Baller>>();
        // 继承AI
        AI<Baller>[] ais =
        {
            // 生成带球AI
            gameObject.AddComponent<DribblingAI>(),
            // 生成传球AI
            gameObject.AddComponent<PassAI>(),
            // 生成长传助攻AI
            gameObject.AddComponent<TouchPassAI>(),
            // 带球射门AI
            gameObject.AddComponent<ShootWhileHoldingAI>(),
            // 进攻队员战术技能
            gameObject.AddComponent<CelebrateAI>(),
            // 进攻队员庆祝战术技能
            gameObject.AddComponent<MoodAI>(),
            //半场连接AI
            gameObject.AddComponent<HalfTimeUnionReceiveAI>(),
            //摇杆传球AI
            gameObject.AddComponent<PassUseJoystickAI>(),
            // 接脚接球AI
            gameObject.AddComponent<FootingReceiveAI>(),
            // 上帝视角接脚接球
            gameObject.AddComponent<FootingReceiveAIGodSee>(),
            // 获取长传AI
            gameObject.AddComponent<LongPassLMAndRMReceiveAI>(),
            // 接胸接球AI
            gameObject.AddComponent<ChestingReceiveAI>(),
            // 接胸接球AI
            gameObject.AddComponent<AntiChestingReceiveAI>(),
            // 接直塞球AI
            gameObject.AddComponent<TakeLinePassAI>(),
            // 接长传球AI
            gameObject.AddComponent<TakeLongPassAI>(),
            // 接头接球AI
            gameObject.AddComponent<HeadingReceiveAI>(),
            // 接头传球战术技能
            gameObject.AddComponent<HeadingPassSkillAI>(),
            // 传球后即刻前插
            gameObject.AddComponent<ImmidiateForwardAI>(),
            //八方向默认ai
            gameObject.AddComponent<EightDirectionAI>()
        };
        list.AddRange(ais);
        // Goalkeepers get the goal-kick, throw and several save-reaction receivers. Outfield
        // players instead get the set-piece, tackle, defence and celebration AIs.
        if (baller.positionType == CardPostionMini.GK)
        {
            list.Add(gameObject.AddComponent<GoalKeeperScopeAI>());
            list.Add(gameObject.AddComponent<GoalKeeperThrowBallAI>());
            list.Add(gameObject.AddComponent<GoalKickAI>());
            list.Add(gameObject.AddComponent<GoalKeeperSaveBallWithoutHoldingBallerAI>());
            //---共用AI-----
            list.Add(gameObject.AddComponent<KeeperSideMoveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperAttackAI>());
            //-------扑救反应AI-----被带球ai--------
            list.Add(gameObject.AddComponent<GoalKeeperSaveDribblingBallUnionReceiveAI>());
            //-------扑救反应AI-----被传球ai--------
            list.Add(gameObject.AddComponent<GoalKeeperSaveLongBallUnionReceiveAI>());
            //-------扑救反应AI-----被静止球ai--------
            list.Add(gameObject.AddComponent<GoalKeeperWaitBallUnionReceiveAI>());
            //-------扑救反应AI-----被射门的处理ai--------
            list.Add(gameObject.AddComponent<GoalKeeperPushKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperSaveKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperMissKineticShootBallUnionReceiveAI>());
            list.Add(gameObject.AddComponent<GoalKeeperIgnoreKineticShootBallUnionReceiveAI>());
        }
        else
        {
            // 角球战术技能
            list.Add(gameObject.AddComponent<CornerKickAI>());
            // 点球战术技能
            list.Add(gameObject.AddComponent<PenaltyKickAI>());
            // 任意球战术技能
            list.Add(gameObject.AddComponent<FreeKickAI>());
            // 远距离任意球战术技能
            list.Add(gameObject.AddComponent<FarFreeKickAI>());
            // 战术技能执行AI
            list.Add(gameObject.AddComponent<KickStartAI>());
            // 传球技能AI
            list.Add(gameObject.AddComponent<PassSkillUnionReceiveAI>());
            // 传球技能抢断失败AI
            list.Add(gameObject.AddComponent<PassSkillGrabFailureUnionReceiveAI>());
            // 传球技能抢断成功AI
            list.Add(gameObject.AddComponent<PassSkillGrabSuccessUnionReceiveAI>());
            // 射门演示AI
            list.Add(gameObject.AddComponent<ShootOtherShowUnionReceiveAI>());
            // 庆祝演示AI
            list.Add(gameObject.AddComponent<CelebrateShowUnionReceiveAI>());
            // 手持球AI
            list.Add(gameObject.AddComponent<LineHandBallAI>());
            list.Add(gameObject.AddComponent<LineBallEightDirectionAI>());
            list.Add(gameObject.AddComponent<BallOnKeeperAI>());
            // 接应AI
            list.Add(gameObject.AddComponent<AttackChaseBallAI>());
            // 抢断AI
            list.Add(gameObject.AddComponent<DefenseChaseBallAI>());
            // 突破等待AI
            list.Add(gameObject.AddComponent<BreakThroughForwardAI>());
            // 突破抢断AI
            list.Add(gameObject.AddComponent<BreakThroughGrabAI>());
            // 大抢断AI
            list.Add(gameObject.AddComponent<BreakThroughBigGrabAI>());
            // 突破铲射AI
            list.Add(gameObject.AddComponent<BreakThroughStealChestingAI>());
            // 抢断某球员
            list.Add(gameObject.AddComponent<BreakThroughStealHeadingAI>());
            // 突破侧铲AI
            list.Add(gameObject.AddComponent<BreakThroughSideTackleAI>());
            // 突破铲射AI
            list.Add(gameObject.AddComponent<BreakThroughStealAI>());
            // 防守撞到对方相应AI
            list.Add(gameObject.AddComponent<BlockTackleAI>());
            list.Add(gameObject.AddComponent<BlockTackle2AI>());
            list.Add(gameObject.AddComponent<BlockTackle3AI>());
            list.Add(gameObject.AddComponent<BlockTackle4AI>());
            list.Add(gameObject.AddComponent<BlockTackle5AI>());
            list.Add(gameObject.AddComponent<BlockTackle6AI>());
            // 防守撞到对方被撞AI
            list.Add(gameObject.AddComponent<BlockTackleUnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle2UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle3UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle4UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle5UnionReceiveAI>());
            list.Add(gameObject.AddComponent<BlockTackle6UnionReceiveAI>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughBlockedNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughTacklingNotFall>());
            list.Add(gameObject.AddComponent<ByBreakThroughStealFall>());
            // 加载核心人物防守AI
            list.Add(gameObject.AddComponent<CorePersonDefenseAI>());
            // 加载待命防守AI
            list.Add(gameObject.AddComponent<IdleDefenseAI>());
            // 加载突破自动铲球
            list.Add(gameObject.AddComponent<BreakThroughAutoStealAI>());
            

            // 犯规愤怒AI
            {
                list.Add(gameObject.AddComponent<MoodFoulAI>());
                list.Add(gameObject.AddComponent<MoodFoulOtherBallerAI>());
            }
            list.Add(gameObject.AddComponent<AntiHeadShootAI>());
            // 头球战术技能
            list.Add(gameObject.AddComponent<HeadShootAI>());
            //任意球防守
            list.Add(gameObject.AddComponent<FreeKickDefenderAI>());
            // 进球庆祝AI
            list.Add(gameObject.AddComponent<AfterGoalAI>());
            list.Add(gameObject.AddComponent<AttackScopeAI>());
        }
        // Skill AIs are merged after the position AIs, so a skill naming one of them attaches its
        // data to the existing component instead of adding a second one.
        CardSkill[] skillStringArray = baller.data.skills;
        foreach (var skilldata in skillStringArray)
        {
            if(skilldata != null)
            {
                if (skilldata.currentExeBehavior!=null && skilldata.currentExeBehavior.behavior.baseType == AIItemType.SingleAI)
                {
                    AI<Baller> ai = list.FirstOrDefault(a =>a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                    if(ai == null)
                    {
                        var type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                        AI<Baller> componment = gameObject.AddComponent(type) as AI<Baller>;
                        componment.skillData = skilldata;
                        list.Add(componment);
                    }
                    else
                    {
                        ai.skillData = skilldata;
                    }
                }
            }
        }
        //--------------AI挂载完毕---------------
        aiArray = list.ToArray();
        // Builds aiArray here too. CCFixedUpdate indexes aiArray directly and has no null check.
        Array.Sort(aiArray, new AIOrderComparer<Baller>());
    }

    /// <summary>
    /// Unity physics-step hook, kept separate from the AI work in CCFixedUpdate. It moves the
    /// player, counts down hardTime and copies out the velocity.
    /// </summary>
    void FixedUpdate()
    {
        // Same two PVP checks as LateUpdate and CCFixedUpdate: skip the step while a PVP state and
        // a PVP wait state are both set, or while running as a PVP client after the game has
        // started.
        if (GM.current.playerClub.pvpState != "" && GM.current.playerClub.pvp_waitstate != "") return;
        if (GM.current.playerClub.pvpState == "runasclient" && GM.current.playerClub.pvp_gamestart) return;

        if (baller)
        {
            // Movement runs every physics step whatever the match state; only the hardTime
            // countdown below depends on it.
            baller.TickMoveTo();

            if (CoreGameManager.current.matchState == MatchState.Normal)
            {
                // hardTime counts down only in Normal play and is clamped back to 0 on the first
                // step after it passes zero. Any other match state clears it at once.
                if(baller.hardTime>0)
                {
                    baller.hardTime -= GM.current.fixedDeltaTime;
                }
                else
                {
                    baller.hardTime = 0;
                }
            }
            else
            {
                baller.hardTime = 0;
            }

        }
        // Reads the Rigidbody on this object, which for this controller is where the Baller sits
        // as well.
        this.velocity = this.GetComponent<Rigidbody>().velocity;
    }



    /// <summary>
    /// Grade data is updated once per rendered frame, after Update, under the same PVP checks as
    /// the other update paths.
    /// </summary>
    void LateUpdate()
    {
        if (GM.current.playerClub.pvpState != "" && GM.current.playerClub.pvp_waitstate != "") return;
        if (GM.current.playerClub.pvpState == "runasclient" && GM.current.playerClub.pvp_gamestart) return;

        if (baller)
        {
            baller.TickGradeData();
        }
    }

    /// <summary>
    /// Main per-tick step. The order matters: effect visibility runs even while paused; the AI
    /// loop, skills and goalkeeper bleed run only when not paused; and stamina recovery runs in
    /// Normal state with time running, paused or not. Several early returns in the active-skill
    /// block end the tick before the goalkeeper passive and stamina sections.
    /// </summary>
    public void CCFixedUpdate()
    {
        if (GM.current.playerClub.pvpState != "" && GM.current.playerClub.pvp_waitstate != "") return;
        if (GM.current.playerClub.pvpState == "runasclient" && GM.current.playerClub.pvp_gamestart) return;

        // DaShiFXObj is hidden in PreStart, Celebrate, the two- and three-person pass training
        // states and Unknow. In every other state it follows isInCameraRange. Each SetActive is
        // called only when the state really changes.
        if (baller.DaShiFXObj)
        {
            if (CoreGameManager.current.matchState == MatchState.PreStart
                || CoreGameManager.current.matchState == MatchState.Celebrate
                )
            {
                if (baller.DaShiFXObj.gameObject.activeSelf)
                {
                    baller.DaShiFXObj.gameObject.SetActive(false);
                }
            }
            else if (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass
                || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
                || CoreGameManager.current.matchState == MatchState.Unknow
                )
            {
                if (baller.DaShiFXObj.gameObject.activeSelf)
                {
                    baller.DaShiFXObj.gameObject.SetActive(false);
                }
            }
            else
            {
                if (baller.isInCameraRange())
                {
                    if (!baller.DaShiFXObj.gameObject.activeSelf)
                    {
                        baller.DaShiFXObj.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (baller.DaShiFXObj.gameObject.activeSelf)
                    {
                        baller.DaShiFXObj.gameObject.SetActive(false);
                    }
                }
            }
        }

        // Both of these effects are only handled when their show flag is set and the object
        // exists. They are visible exactly while the match is in Normal state.
        if (baller.isShowFormationFXObj && baller.FormationFXObj != null)
        {
            if (CoreGameManager.current.matchState == MatchState.Normal)
            {
                if (!baller.FormationFXObj.gameObject.activeSelf)
                {
                    baller.FormationFXObj.gameObject.SetActive(true);
                }
            }
            else
            {
                if (baller.FormationFXObj.gameObject.activeSelf)
                {
                    baller.FormationFXObj.gameObject.SetActive(false);
                }
            }
        }

        if (baller.isShowShenKaFXObj && baller.ShenKaFXObj != null)
        {
            if (CoreGameManager.current.matchState == MatchState.Normal)
            {
                if (!baller.ShenKaFXObj.gameObject.activeSelf)
                {
                    baller.ShenKaFXObj.gameObject.SetActive(true);
                }
            }
            else
            {
                if (baller.ShenKaFXObj.gameObject.activeSelf)
                {
                    baller.ShenKaFXObj.gameObject.SetActive(false);
                }
            }
        }

        //暂停AI
        if (CoreGameManager.current.pauseAI)
        {
            // The pause is edge-triggered: the rigidbody is saved and frozen once when pauseAI
            // turns on, and paused stops this from running again on later paused ticks.
            if (!paused)
            {
                paused = true;
                // Velocity, angular velocity and gravity are saved before they are zeroed. Turning
                // gravity off keeps the frozen body from starting to fall, and turning the
                // animator off stops its motion.
                pausedVelocity = baller.GetComponent<Rigidbody>().velocity;
                pausedAngularVelocity = baller.GetComponent<Rigidbody>().angularVelocity;
                pausedGraviy = baller.GetComponent<Rigidbody>().useGravity;
                baller.GetComponent<Rigidbody>().velocity = Vector3.zero;
                baller.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                baller.GetComponent<Rigidbody>().useGravity = false;
                baller.animator.enabled = false;
            }
        }
        else
        {
            // Restores exactly what was saved at the start of the pause, once, on the first tick
            // after pauseAI turns off.
            if (paused)
            {
                paused = false;
                baller.GetComponent<Rigidbody>().velocity = pausedVelocity;
                baller.GetComponent<Rigidbody>().angularVelocity = pausedAngularVelocity;
                baller.GetComponent<Rigidbody>().useGravity = pausedGraviy;
                baller.animator.enabled = true;
            }
            // Colliders follow camera range only in Normal state. In other states they keep their
            // last setting.
            if (CoreGameManager.current.matchState == MatchState.Normal)
            {
                if (baller.isInCameraRange())
                {
                    baller.setColliderEnabledByCamera(true);
                }
                else
                {
                    baller.setColliderEnabledByCamera(false);
                }
            }
            // Priority loop: AIs are tried in sorted order and the first whose tick returns true
            // ends the loop, so lower-priority AIs are not ticked on that step. A non-referee
            // player is only ticked while it and its team object are active.
            bool isSuccessAI = false;
            for (int i = 0, li = aiArray.Length; i < li; ++i)
            {
                AI<Baller> ai = aiArray[i];
                // 客户端select界面过来BallerController.Start有可能还没执行就开始执行了
                if (this is RefereeBallerController || (baller.gameObject.activeSelf && baller.team != null && baller.team.gameObject.activeSelf)) //遍历执行AI
                {
                    if (ai.tick(baller))
                    {
                        // The trail is cleared before it is appended to, so after a reset it
                        // starts again with just the previous lastTickAI.
                        if (lastlastTickAI.Split(':').Length > 1000)
                        {
                            lastlastTickAI = "";
                        }
                        lastlastTickAI += ":" + lastTickAI;
                        lastTickAI = ai.GetType().ToString();

                        //自己debug用
                        if (baller.team == CoreGameManager.current.teamA && baller.print3)
                        {
                            Debug.LogError("lastTickAI: " + lastTickAI);
                        }
                        isSuccessAI = true;
                        break;
                    }
                }
            }
            // A busy baller keeps its last recorded AI name even on ticks where no AI accepted.
            if (!isSuccessAI && !baller.AIBusy)
                lastTickAI = "null";

            //守门员流血
            if (baller.positionType == CardPostionMini.GK && baller.isGKBallerCutBlood && baller.cutBloodGKBallerCount > 0)
            {
                // Goalkeeper bleed: once per second of accumulated deltaTime, one of the remaining
                // cutBloodGKBallerCount steps is spent. For example, hpMaxValue 1000 with
                // cutBloodGKBallerPercentage 0.02 costs 20 per step, and a count of 5 drains 100
                // over about five seconds.
                cutbooldDetalTime += GM.current.deltaTime;
                if (cutbooldDetalTime > 1)
                {
                    cutbooldDetalTime = 0;
                    baller.cutBloodGKBallerCount--;
                    float _costBlood = baller.hpMaxValue * baller.cutBloodGKBallerPercentage;
                    baller.consumeEnergy(_costBlood, true); //自己掉血 用这个
                }
            }

            // The cooldown only runs down during Normal play with time running, so pauses in play
            // and set pieces do not shorten it.
            if (Time.timeScale != 0 && CoreGameManager.current.matchState == MatchState.Normal)
            {
                if (!isExeSkill)
                {
                    cdDetalTime -= GM.current.deltaTime;
                    if (cdDetalTime <= 0)
                    {
                        isExeSkill = true;
                    }
                }
            }

            //执行主技能
            if (Time.timeScale != 0 && CoreGameManager.current.matchState == MatchState.Normal) //最终AI执行
            {
                // The automatic active skill fires only for players not under direct control:
                // everyone in AutoPlay mode, or team B otherwise. Goalkeepers, players with no
                // skills and PVP servers are excluded.
                if (CoreGameManager.current.playMode == PlayMode.AutoPlay || baller.team == CoreGameManager.current.teamB)
                {
                    if (GM.current.playerClub.pvpState != "runasserver" && baller.positionType != CardPostionMini.GK && baller.data.skills.Length != 0)
                    {
                        if (baller.isExeActiveSkill && baller.data.id == 346 )
                        {
                            Debug.LogError("baller.isExeActiveSkill:" + baller.isExeActiveSkill);
                        }

                        // Only the first card skill is treated as the active skill.
                        CardSkill skillObj = baller.data.skills[0];
                        // Trigger requirements: at least one star, enough team points for
                        // activeSkillPoints, no active skill already running, and skill 0's
                        // trigger condition ready for the AI the baller is running now.
                        if (baller.data.star >= 1 && baller.data.activeSkillPoints <= baller.team.data.points
                            && !baller.isExeActiveSkill
                            && skillObj != null && skillObj.triggerAICondition != null && skillObj.triggerAICondition.ready(baller, baller.currentExeAI, null))
                        {
                            bool isNeedSetSkillEx = false;
                            // Odds roll: team A compares randomSkillRate with the baller's
                            // MatchSkillHomeOdds, team B with the card's skillGuestOdds. A failed
                            // roll does not start the cooldown or spend points.
                            if (baller.team == CoreGameManager.current.teamA && baller.randomSkillRate < baller.MatchSkillHomeOdds)
                            {
                                isNeedSetSkillEx = true;
                            }
                            else if (baller.team == CoreGameManager.current.teamB && baller.randomSkillRate < baller.data.skillGuestOdds)
                            {
                                isNeedSetSkillEx = true;
                            }
                            if (!isNeedSetSkillEx)
                            {
                                // A failed odds roll skips only this skill firing; the goalkeeper
                                // passive block and the stamina recovery below still run.
                                goto afterActiveSkill;
                            }

                            // Skill types 2 and 4 are held back while a shoot-while-holding AI is
                            // running. The return ends the whole tick, so the goalkeeper and
                            // stamina sections are skipped too.
                            if (skillObj.skillType == 2 && baller.currentExeAI != null && baller.currentExeAI is ShootWhileHoldingAI)
                            {
                                return;
                            }
                            if (skillObj.skillType == 4 && baller.currentExeAI != null && baller.currentExeAI is ShootWhileHoldingAI)
                            {
                                return;
                            }

                            // The cooldown is checked only after the odds and shoot checks, and is
                            // started before anything else happens, so everything below runs at
                            // most once per cooldown. While it is running, the return ends the
                            // tick before any points are spent.
                            if(isExeSkill)
                            {
                                isExeSkill = false;
                                cdDetalTime = skillObj.cdTime;
                            }
                            else
                            {
                                return;
                            }

                            CMM.current.playSoundEffect("Audio/exeSkill");
                            string skillName = skillObj.name;
                            baller.showActiveFlyingText(skillName);
                            // consumePoint only decides whether there is a cost; the amount taken
                            // is activeSkillPoints. For example, activeSkillPoints 3 with 10 team
                            // points leaves 7, and team A's point display floats "-3".
                            if (baller.data.skills[0].consumePoint > 0)
                            {
                                int value0 = -baller.data.activeSkillPoints;
                                GamePoint gp = CoreGameManager.current.gamePoint;
                                if (gp != null && gp.gameObject.activeSelf && baller.team == CoreGameManager.current.teamA)
                                {
                                    StartCoroutine(gp.floatingTextAnimation(Mathf.Abs(value0), "-", 0.5f));
                                }
                                baller.team.data.points += value0;
                            }
                            //播放动画
                            baller.isExeActiveSkill = true; //准备执行战术技能
                            // Both flags are set before the skill AI is looked up, so the
                            // isExeActiveSkill check above blocks a second trigger until something
                            // clears it.
                            baller.isRealExeActiveSkill = true;
                            baller.tryInvokingSkill0ExAI();
                            // For skill id 1192 with isCloseExeActiveSkill set, the flag is
                            // cleared and the skill AI is not looked up, so this firing only does
                            // the sound, text, point cost and tryInvokingSkill0ExAI above.
                            if (baller.isCloseExeActiveSkill && skillObj.id == 1192)
                            {
                                baller.isCloseExeActiveSkill = false;
                            }
                            else
                            {
                                AI<Baller> ballerAI = baller.findSkillAI();
                                if (ballerAI != null)
                                {
                                    // An AI with noBody runs right away through
                                    // executeWithoutBody. Any other AI only has its executeState
                                    // set to ReadyForExecuting here.
                                    if (ballerAI.noBody)
                                    {
                                        ballerAI.executeWithoutBody(baller);
                                    }
                                    else
                                    {
                                        ballerAI.executeState = AIExecuteState.ReadyForExecuting;
                                    }
                                }
                            }
                        }
                    }
                }
                // Goalkeeper passive skill, reached straight from the active block or by the goto
                // after a failed odds roll. Only goalkeepers whose first skill is unlocked at
                // level 1 and has a trigger condition get here.
                afterActiveSkill:
                if (baller.positionType == CardPostionMini.GK && baller.data.skills.Length != 0)
                {
                    CardSkill skillObj = baller.data.skills[0];
                    if (skillObj != null && baller.isUnLock(1)
                        && skillObj.triggerAICondition != null)
                    {
                        // The guard lets a skill fire every ready tick unless executeOnceLimit is
                        // set, in which case it fires only until hasExecute becomes true, and it
                        // is set as soon as it fires.
                        if ((skillObj.triggerAICondition.executeOnceLimit() && !skillObj.triggerAICondition.hasExecute) || !skillObj.triggerAICondition.executeOnceLimit())
                        {
                            if (skillObj.triggerAICondition.ready(baller, baller.currentExeAI, null))
                            {
                                string skillName = skillObj.name;
                                int resId = skillObj.resId;
                                baller.showPassiveFlyingText(skillName, resId);
                                if (skillObj.triggerAICondition.executeOnceLimit())
                                {
                                    skillObj.triggerAICondition.hasExecute = true;
                                }
                                BUFFWrapper[] buffs = skillObj.buffs;
                                if (buffs != null)
                                {
                                    // Each buff is rolled on its own, with pr as a percentage out
                                    // of 100. For example, pr 30 passes when Random.Range(0, 100)
                                    // is below 30, about 30% of the time. A pr of 0 or less never
                                    // applies.
                                    for (int j = 0; j < buffs.Length; ++j)
                                    {
                                        BUFFWrapper bUFFWrapper = buffs[j];
                                        if (bUFFWrapper != null && bUFFWrapper.pr > 0 && UnityEngine.Random.Range(0f, 100f) < bUFFWrapper.pr)
                                        {
                                            // Only the first buff wrapper passes true as the fifth
                                            // argument to addBuffs; all later wrappers pass false.
                                            if (j == 0)
                                            {
                                                CoreGameManager.current.addBuffs(baller, null, bUFFWrapper, skillObj, true, false, true);
                                            }
                                            else
                                            {
                                                CoreGameManager.current.addBuffs(baller, null, bUFFWrapper, skillObj, false, false, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        // Stamina section. It sits outside the pause branch, so it runs during an AI pause as long
        // as the match is Normal and timeScale is not zero.
        if (Time.timeScale != 0 && CoreGameManager.current.matchState == MatchState.Normal)
        {
            // Recovery is suppressed for one tick for the last ball holder when it has a last
            // defender, and for that defender while it is following or force-snatching.
            Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
            if (lastHoldingBaller != null)
            {
                if (baller == lastHoldingBaller)
                {
                    if (baller.lastDefenseBaller != null)
                    {
                        isLoseBlood = false;
                    }
                }
                else if (baller == lastHoldingBaller.lastDefenseBaller)
                {
                    if (baller.isFollowDefense || baller.isForceSnatch)
                    {
                        isLoseBlood = false;
                    }
                }
            }

            // Recovery adds one getRecoverEnergy step only while hp is above 0 and below the
            // card's energy; the return then ends the tick. At or below zero, the reset coroutine
            // is started instead, and hpLessThanZero_ keeps it to one at a time.
            if (isLoseBlood)
            {

                if (!hpLessThanZero_)
                {
                    float r = getRecoverEnergy();
                    if (baller.hpValue > 0 && baller.hpValue < baller.data.energy)
                    {
                        baller.hpValue += r;
                        return;
                    }
                    else if (baller.hpValue <= 0)
                        StartCoroutine(resetLessThanZeroParamater());
                }

            }
            else
            {
                // Setting the flag back here means a suppressed tick skips recovery once and the
                // next tick checks again.
                isLoseBlood = true;
            }
        }
    }


    /// <summary>
    /// Per-tick recovery amount: hpMaxValue × 0.0002 × 2700 / (time factor × target frame rate) ×
    /// (1 + recoverPer/100). For example, hpMaxValue 1000, factor 1, 30 fps and recoverPer 0 gives
    /// 0.2 × 90 = 18 per tick. At 60 fps it is 9, and recoverPer 50 raises the 30 fps case to 27.
    /// </summary>
    protected float getRecoverEnergy()
    {
        //增加游戏中恢复血量的速度
        float disFactor = CoreGameManager.current.getTimeDynamicFactor();
        float uselessRate = 0.0002f;
        // Application.targetFrameRate is the configured target, not the measured frame rate, so
        // the per-tick step is scaled by that setting.
        int fps = Application.targetFrameRate;
        return Mathf.Abs(baller.hpMaxValue) * uselessRate //血量倒扣速度
            * (2700f / (disFactor * fps))
            * (1 + baller.data.recoverPer / 100f); //这个属性乘出来了
    }

    /// <summary>
    /// Waits out a hold at zero hp and then sets hp to 1 if it is still at or below zero. That puts
    /// hp back above 0 so the recovery branch in CCFixedUpdate can add to it again.
    /// </summary>
    protected IEnumerator resetLessThanZeroParamater()
    {
        hpLessThanZero_ = true;
        // WaitForSeconds uses scaled time, so the 2-second hold lasts longer while timeScale is
        // below 1 and does not end while it is 0.
        yield return new WaitForSeconds(2);
        if (baller.hpValue <= 0)
        {
            baller.hpValue = 1;
        }
        hpLessThanZero_ = false;
    }
}
