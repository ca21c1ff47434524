/*
 * Drives one football player's per-tick behaviour. At start it attaches a fixed set of AI
 * components chosen by playing position, plus extra ones named by the player's skill lists, sorts
 * them and registers itself with the game manager as a fixed-update source. CCFixedUpdate carries
 * the main per-tick logic: it toggles effect objects, freezes or restores the rigidbody and
 * animator when the manager's AI pause flag changes, and ticks the sorted AIs until one reports
 * busy. It then applies health drains and cooldowns, fires book, armor, team and active skills
 * automatically, and regenerates health. FixedUpdate and LateUpdate add movement, the hardTime
 * countdown and grade data, and all three entry points return early under the same two PvP
 * conditions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// <summary>
/// Unity adds a PRIVORABaller when this controller is added and refuses to remove it while the
/// controller exists, so the GetComponent calls in Start and resetAI always find one.
/// </summary>
[RequireComponent(typeof(PRIVORABaller))]
public class PRIVORABallerController : MonoBehaviour,IDFCFixedUpdateSource
{
    /// <summary>
    /// Serialized, but Start and resetAI overwrite it with GetComponent, so an inspector value only
    /// matters before Start runs.
    /// </summary>
    [SerializeField] protected PRIVORABaller baller;
    protected Transform football;
    /// <summary>
    /// Rigidbody state captured on entering the AI pause and written back on leaving it; it is only
    /// meaningful while paused is true.
    /// </summary>
    private Vector3 pausedVelocity;
    private Vector3 pausedAngularVelocity;
    private bool pausedGraviy;
    /// <summary>
    /// Edge detector for the manager's pauseAI flag: the snapshot and the restore in CCFixedUpdate
    /// run only on the tick where the two disagree, so one pause takes one snapshot however many
    /// ticks it lasts.
    /// </summary>
    private bool paused;
    public bool isExeSkill = true;
    /// <summary>
    /// Despite the name, true means health regeneration is allowed on this tick. The duel checks
    /// near the end of CCFixedUpdate clear it, and the else branch of that same block sets it back
    /// to true.
    /// </summary>
    protected bool isLoseBlood = true;
    /// <summary>
    /// Seconds accumulated toward the next goalkeeper drain step; reset to 0 each time a step fires
    /// after more than one second.
    /// </summary>
    private float cutbooldDetalTime;

    /// <summary>
    /// Timer and latch for the periodic drain set by data.cutBloodFiveSecond: the latch is set when
    /// a drain fires and cleared once the timer reaches 5 seconds, which lets the following tick
    /// drain again.
    /// </summary>
    private float cutBloodFiveSecondDetalTime = 0;
    private bool isExeCutBloodFiveSecond = false;

    public bool printMe;

    /// <summary>
    /// All AI components this controller created, sorted by DFCAIOrderComparer; the array order is
    /// the priority order in which CCFixedUpdate ticks them. Null until creatAIs first runs.
    /// </summary>
    public DFCAI<PRIVORABaller>[] aiArray { get; protected set; } //缓存AI数组
    /// <summary>
    /// True while resetLessThanZeroParamater is waiting; it stops regeneration and keeps a second
    /// copy of that coroutine from starting.
    /// </summary>
    protected bool hpLessThanZero_ = false;
    [SerializeField]
    public string lastTickAI;  //最后一个
    [SerializeField]
    public string lastlastTickAI;//倒数第二个
    [SerializeField]
    public Vector3 velocity;
    private void Start()
    {
        // Seeding paused from the manager means the first tick sees no pause transition, so no
        // snapshot or restore happens then.
        paused = PRIVORACoreGameManager.current.pauseAI;
        football = PRIVORACoreGameManager.current.football.transform;
        // baller must be fetched before creatAIs, which reads its positionType and skill lists.
        baller = GetComponent<PRIVORABaller>();
        creatAIs();
        PRIVORACoreGameManager.current.AddFixedUpdateSource(this);
        // Each last-tap time is set one cooldown before time zero; with a shoot cooldown of 3
        // seconds the value is -3. The skill time uses the baller's own cooldown, and the other
        // three use the manager's.
        baller.lastTapSkillTime = -baller.SkillCountDownTime;
        baller.lastTapShootTime = -PRIVORACoreGameManager.current.ShootCountDownTime;
        baller.lastTapSideTackleTime = -PRIVORACoreGameManager.current.SideTackleCountDownTime;
        baller.lastTapStealTime = -PRIVORACoreGameManager.current.StealCountDownTime;
    }
    /// <summary>
    /// Re-initializes an existing controller: it refreshes cached references, rebuilds the AI
    /// components (replacing the old set if one exists, otherwise creating it for the first time),
    /// registers again with the manager and re-enables the component so FixedUpdate and LateUpdate
    /// run again.
    /// </summary>
    public void resetAI()
    { 
        paused = PRIVORACoreGameManager.current.pauseAI;
        football = PRIVORACoreGameManager.current.football.transform;
        baller = GetComponent<PRIVORABaller>();
        if (aiArray != null)
        {
            refreshAI();
        }
        else
        {
            creatAIs();
        }
        PRIVORACoreGameManager.current.AddFixedUpdateSource(this);
        this.enabled = true;
    }

    /// <summary>
    /// Removes each AI component listed in aiArray, then builds a new set. DestroyImmediate removes
    /// them at once, whereas Destroy would leave the old components alive until the end of the
    /// frame next to the newly added ones. aiArray must not be null; resetAI checks this before
    /// calling.
    /// </summary>
    public void refreshAI()
    {
        for (int i = 0, iMax = aiArray.Length; i < iMax; i++)
        {
            DFCAI<PRIVORABaller> ai = aiArray[i];
            DestroyImmediate(this.gameObject.GetComponent(ai.GetType()));
        }
        creatAIs();
    }

    /// <summary>
    /// Linear search in priority order that matches the exact runtime type only, so an AI whose
    /// class derives from T is not returned. Returns null before creatAIs has run or when no such
    /// AI was added, for example when asking for a goalkeeper AI on an outfield player.
    /// </summary>
    public T findAI<T>() where T : DFCAI<PRIVORABaller>
    {
        if (aiArray != null)
        {
            for (int i = 0; i < aiArray.Length; i++)
            {
                DFCAI<PRIVORABaller> ai = aiArray[i];
                if (ai.GetType() == typeof(T))
                {
                    return (T)ai;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search by the class's short Name, the form compared against className in creatAIs; a
    /// namespace-qualified name does not match.
    /// </summary>
    public DFCAI<PRIVORABaller> findAI(string name)
    {
        if (aiArray != null)
        {
            for (int i = 0; i < aiArray.Length; i++)
            {
                DFCAI<PRIVORABaller> ai = aiArray[i];
                if (ai.GetType().Name == name)
                {
                    return ai;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the AI component set: a shared base list, then a goalkeeper or outfield list, then
    /// AIs named by the skills, book skills, team skills and coach skills, and finally a sort. Only
    /// skills whose current behaviour has base type PRIVORASingleAI take part. Each AddComponent
    /// attaches a new component to this GameObject, so this must not run again without first
    /// removing the old set as refreshAI does.
    /// </summary>
    protected virtual void creatAIs()
    {
        List<DFCAI<PRIVORABaller>> ais = new List<DFCAI<PRIVORABaller>>();

        // Base AIs every player gets regardless of position. Their order here does not set tick
        // priority, because the array is sorted at the end.
        DFCAI<PRIVORABaller>[] localtmp = {

                this.gameObject.AddComponent<PRIVORADribblingAI>(),
                this.gameObject.AddComponent<PRIVORAPassAI>(),
                this.gameObject.AddComponent<PRIVORATouchPassAI>(),
                this.gameObject.AddComponent<PRIVORAShootWhileHoldingAI>(), //射门
                this.gameObject.AddComponent<PRIVORACelebrateAI>(),
                this.gameObject.AddComponent<PRIVORAMoodAI>(),
                this.gameObject.AddComponent<PRIVORAHalfTimeUnionReceiveAI>(),
                this.gameObject.AddComponent<PRIVORAPassUseJoystickAI>(),
                this.gameObject.AddComponent<PRIVORAFootingReceiveAI>(), //脚部停球
                this.gameObject.AddComponent<PRIVORAFootingReceiveAIGodSee>(), //脚部停球天眼
                this.gameObject.AddComponent<PRIVORALongPassLMAndRMReceiveAI>(),
                this.gameObject.AddComponent<PRIVORAChestingReceiveAI>(), //胸部停球
                this.gameObject.AddComponent<PRIVORAAntiChestingReceiveAI>(), //胸部停球
                this.gameObject.AddComponent<PRIVORATakeLinePassAI>(),
                this.gameObject.AddComponent<PRIVORATakeLongPassAI>(),
                this.gameObject.AddComponent<PRIVORAHeadingReceiveAI>(), //头球停球
                this.gameObject.AddComponent<PRIVORAHeadingPassSkillAI>(),
                this.gameObject.AddComponent<PRIVORAImmidiateForwardAI>(),
                this.gameObject.AddComponent<PRIVORAEightDirectionAI>(),
            };
        ais.AddRange(localtmp);
        // Goalkeepers get the keeper list and every other position gets the outfield list in the
        // else branch, so findAI for a type from one list returns null on a player built with the
        // other.
        if (baller.positionType == PRIVORACardPostionMini.GK)
        {
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperScopeAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperThrowBallAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKickAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperSaveBallWithoutHoldingBallerAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAKeeperSideMoveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperAttackAI>());

            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperSaveDribblingBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperSaveLongBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperWaitBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperPushKineticShootBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperSaveKineticShootBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperMissKineticShootBallUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAGoalKeeperIgnoreKineticShootBallUnionReceiveAI>());
        }
        else
        {
            ais.Add(this.gameObject.AddComponent<PRIVORACornerKickAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAPenaltyKickAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAFreeKickAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAFarFreeKickAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAKickStartAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAPassSkillUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAPassSkillGrabFailureUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAPassSkillGrabSuccessUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAShootOtherShowUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORACelebrateShowUnionReceiveAI>());

            ais.Add(this.gameObject.AddComponent<PRIVORALineHandBallAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORALineBallEightDirectionAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABallOnKeeperAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAAttackChaseBallAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORADefenseChaseBallAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughForwardAI>());

            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughGrabAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughBigGrabAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughStealChestingAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughStealHeadingAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughSideTackleAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughStealAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackleAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle2AI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle3AI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle4AI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle5AI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle6AI>());

            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackleUnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle2UnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle3UnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle4UnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle5UnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABlockTackle6UnionReceiveAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAByBreakThroughBlockedFall>());
            ais.Add(this.gameObject.AddComponent<PRIVORAByBreakThroughBlockedNotFall>());
            ais.Add(this.gameObject.AddComponent<PRIVORAByBreakThroughTacklingFall>());
            ais.Add(this.gameObject.AddComponent<PRIVORAByBreakThroughTacklingNotFall>());
            ais.Add(this.gameObject.AddComponent<PRIVORAByBreakThroughStealFall>());

            ais.Add(this.gameObject.AddComponent<PRIVORACorePersonDefenseAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAIdleDefenseAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORABreakThroughAutoStealAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAMoodFoulAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAMoodFoulOtherBallerAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAAntiHeadShootAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAHeadShootAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAFreeKickDefenderAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAAfterGoalAI>());
            ais.Add(this.gameObject.AddComponent<PRIVORAAttackScopeAI>());
        }

        // Each skill points at its AI by class name. If an AI of that name is already in the list,
        // the skill data is attached to it; otherwise the class is resolved by Type.GetType and
        // added as a new component. When two skills name the same class, the later one's data
        // replaces the earlier one's on the shared AI.
        foreach (PRIVORACardSkill skilldata in baller.data.skills)
        {
            if (skilldata != null)
            {
                if (skilldata.currentExeBehavior != null &&
                    skilldata.currentExeBehavior.behavior.baseType == DFCAIItemType.PRIVORASingleAI)
                {
                    DFCAI<PRIVORABaller> ai =
                        ais.FirstOrDefault(
                            a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                    if (ai == null)
                    {
                        // The name must resolve through Type.GetType, which for an unqualified
                        // name searches only the calling assembly and mscorlib, and the class must
                        // derive from DFCAI<PRIVORABaller>; otherwise tmp is null and setting
                        // skillData throws.
                        Type type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                        DFCAI<PRIVORABaller> tmp = this.gameObject.AddComponent(type) as DFCAI<PRIVORABaller>;
                        tmp.skillData = skilldata;
                        ais.Add(tmp);
                    }
                    else
                    {
                        ai.skillData = skilldata;
                    }
                }
            }
        }

        // Book skills follow the same rule but fill bookSkillData, so one AI can carry data for a
        // normal, a book and a team skill at once.
        if (baller.data.bookSkills != null && baller.data.bookSkills.Length > 0)
        {
            foreach (PRIVORACardSkill skilldata in baller.data.bookSkills)
            {
                if (skilldata != null)
                {
                    if (skilldata.currentExeBehavior != null &&
                        skilldata.currentExeBehavior.behavior.baseType == DFCAIItemType.PRIVORASingleAI)
                    {
                        DFCAI<PRIVORABaller> ai =
                            ais.FirstOrDefault(
                                a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                        if (ai == null)
                        {
                            Type type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                            DFCAI<PRIVORABaller> tmp = this.gameObject.AddComponent(type) as DFCAI<PRIVORABaller>;
                            tmp.bookSkillData = skilldata;
                            ais.Add(tmp);
                        }
                        else
                        {
                            ai.bookSkillData = skilldata;
                        }
                    }
                }
            }
        }

        // Team skills fill teamSkillData in the same way.
        if (baller.data.teamSkills != null && baller.data.teamSkills.Length > 0)
        {
            foreach (PRIVORACardSkill skilldata in baller.data.teamSkills)
            {
                if (skilldata != null)
                {
                    if (skilldata.currentExeBehavior != null &&
                        skilldata.currentExeBehavior.behavior.baseType == DFCAIItemType.PRIVORASingleAI)
                    {
                        DFCAI<PRIVORABaller> ai =
                            ais.FirstOrDefault(
                                a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                        if (ai == null)
                        {
                            Type type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                            DFCAI<PRIVORABaller> tmp = this.gameObject.AddComponent(type) as DFCAI<PRIVORABaller>;
                            tmp.teamSkillData = skilldata;
                            ais.Add(tmp);
                        }
                        else
                        {
                            ai.teamSkillData = skilldata;
                        }
                    }
                }
            }
        }

        // Coach skills only make sure the named AI exists; no skill data is attached, whether the
        // AI is new or already present.
        if (baller.data.coachSkills != null && baller.data.coachSkills.Length > 0)
        {
            foreach (PRIVORACardSkill skilldata in baller.data.coachSkills)
            {
                if (skilldata != null)
                {
                    if (skilldata.currentExeBehavior != null &&
                        skilldata.currentExeBehavior.behavior.baseType == DFCAIItemType.PRIVORASingleAI)
                    {
                        DFCAI<PRIVORABaller> ai =
                            ais.FirstOrDefault(
                                a => a.GetType().Name == skilldata.currentExeBehavior.behavior.className);
                        if (ai == null)
                        {
                            Type type = Type.GetType(skilldata.currentExeBehavior.behavior.className);
                            DFCAI<PRIVORABaller> tmp = this.gameObject.AddComponent(type) as DFCAI<PRIVORABaller>;
                            ais.Add(tmp);
                        }
                    }
                }
            }
        }

        // Sorting after all additions slots the skill AIs into priority order with the fixed ones;
        // CCFixedUpdate depends on this order because it stops at the first AI whose tick reports
        // busy.
        aiArray = ais.ToArray();
        Array.Sort(aiArray, new DFCAIOrderComparer<PRIVORABaller>());
    }

    /// <summary>
    /// Health regained per tick is |hpMaxValue| × 0.0002 × 2700 / (time factor × target frame rate)
    /// × (1 + recoverPer / 100). With hpMaxValue 1000, factor 1, 60 fps and recoverPer 50, that is
    /// 0.2 × 45 × 1.5 = 13.5. While isSkillFengYinRecover is true the result is 0.
    /// </summary>
    protected float getRecoverEnergy()
    {
        float dynamicFactor = PRIVORACoreGameManager.current.getTimeDynamicFactor();
        float recoverBase = 0.0002f;
        int frameRate = Application.targetFrameRate;
        float tempValue = Mathf.Abs(baller.hpMaxValue) * recoverBase * (2700f / (dynamicFactor * frameRate)) *
                          (1f + baller.data.recoverPer / 100f);
        if (baller.isSkillFengYinRecover())
        {
            tempValue = 0;
        }
        return tempValue;
    }

    /// <summary>
    /// Started when health is at or below 0 during regeneration. For 2 seconds of scaled time the
    /// flag blocks regeneration and further starts. After that, health still at or below 0 is set
    /// to 1, so the next regeneration step can raise it again.
    /// </summary>
    protected IEnumerator resetLessThanZeroParamater()
    {
        hpLessThanZero_ = true;
        yield return new WaitForSeconds(2);
        if (baller.hpValue <= 0)
        {
            baller.hpValue = 1;
        }
        hpLessThanZero_ = false;
    }
        /// <summary>
        /// Runs effect visibility, AI pause handling, AI ticking, drains, cooldowns, automatic
        /// skill firing and regeneration, in that order. Several checks inside return from the
        /// whole method while a shooting AI is running, which skips everything after them,
        /// including regeneration.
        /// </summary>
        public void CCFixedUpdate()
    {
        // PvP guards, repeated in FixedUpdate and LateUpdate: nothing runs while both a PvP state
        // and a wait state are set, or in the "runasclient" state once the game has started.
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != ""
                            && DFCGM.current.PRIVORAPlayerClub.pvp_waitstate != "")
        {
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient"
                && DFCGM.current.PRIVORAPlayerClub.pvp_gamestart == true)
        {
            return;
        }
        // The DaShiFXObj effect is hidden before the start, during celebrations and in the three
        // training states; in any other state it is shown only while isInCameraRange is true. Each
        // toggle checks activeSelf first, so SetActive is only called on a change.
        if (baller.DaShiFXObj != null)
        {
            if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate)
            {
                if (baller.DaShiFXObj.gameObject.activeSelf)
                {
                    baller.DaShiFXObj.gameObject.SetActive(false);
                }
            }
            else if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass
                || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
                || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameShootFootBall)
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

        // The formation and ShenKa effects share one rule: visible only in the Normal match state.
        // When their show flag is off the object is left as it is.
        if (baller.isShowFormationFXObj &&
            baller.FormationFXObj != null)
        {
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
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
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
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

        // On the first tick of an AI pause, the rigidbody's motion and gravity are saved and
        // zeroed and the animator is stopped, which freezes the player; on the first tick after
        // the pause they are restored. While paused, the rest of this branch (AI ticks, drains,
        // cooldowns, skills) does not run, but the regeneration block at the end still does.
        if (PRIVORACoreGameManager.current.pauseAI)
        {
            if (!paused)
            {
                paused = true;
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
            if (paused)
            {
                paused = false;
                baller.GetComponent<Rigidbody>().velocity = pausedVelocity;
                baller.GetComponent<Rigidbody>().angularVelocity = pausedAngularVelocity;
                baller.GetComponent<Rigidbody>().useGravity = pausedGraviy;
                baller.animator.enabled = true;
            }
            // Colliders follow camera visibility only in the Normal state; in other states the
            // last setting stays.
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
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
            // Ticks AIs in sorted order and stops at the first whose tick returns true, so AIs
            // later in the array are not ticked at all that tick. A referee controller always
            // ticks; other players tick only while their GameObject and team object are active and
            // a team is set.
            bool busyTick = false;
            for (int i = 0, iMax = aiArray.Length; i < iMax; i++)
            {
                DFCAI<PRIVORABaller> ai = aiArray[i];
                if (this is PRIVORARefereeBallerController || (baller.gameObject.activeSelf && baller.team != null && baller.team.gameObject.activeSelf))
                {
                    if (ai.tick(this.baller))
                    {
                        // The history gains one piece per busy tick; once it holds more than 1000
                        // colon-separated pieces it is emptied before the append, which bounds its
                        // length.
                        if (lastlastTickAI.Split(':').Length > 1000)
                        {
                            lastlastTickAI = "";
                        }
                        lastlastTickAI = lastlastTickAI + ":" + lastTickAI;
                        lastTickAI = ai.GetType().ToString();

                        // Debug output, limited to team A players whose print3 flag is set.
                        if (this.baller.team == PRIVORACoreGameManager.current.teamA
                        && this.baller.print3)
                        {
                            Debug.LogError("lastTickAI: " + lastTickAI);
                        }
                        busyTick = true;
                        break;
                    }
                }
            }
            // When the baller is AIBusy, the previous name is kept even though no AI reported busy
            // this tick.
            if (!busyTick && !baller.AIBusy)
            {
                lastTickAI = "null";
            }

            // Goalkeeper drain: while isGKBallerCutBlood is set and steps remain, each time more
            // than one second of CMM deltaTime has accumulated, one step is used and 5% of
            // hpMaxValue is consumed. With hpMaxValue 200 and a count of 3, the keeper loses 10
            // three times, about a second apart.
            if (baller.positionType == PRIVORACardPostionMini.GK)
            {
                if (baller.isGKBallerCutBlood && baller.cutBloodGKBallerCount > 0)
                {
                    cutbooldDetalTime += CMM.current.deltaTime;
                    if (cutbooldDetalTime > 1)
                    {
                        cutbooldDetalTime = 0;
                        baller.cutBloodGKBallerCount--;
                        var tmpValue = baller.hpMaxValue * 0.05f;
                        baller.consumeEnergy(tmpValue, true);
                    }
                }
            }
            // The first tick with a positive value drains it at once and restarts the timer; after
            // 5 seconds the latch opens and the following tick drains again. A value of 8 costs 8
            // at the start and 8 about every 5 seconds after. A value that drops to 0 clears the
            // latch and the counter; a negative value matches neither branch.
            if(baller.data.cutBloodFiveSecond > 0) //每5秒掉血
            {
                if(!isExeCutBloodFiveSecond)
                {
                    isExeCutBloodFiveSecond = true;

                    var tmpValue = baller.data.cutBloodFiveSecond;
                    baller.cutBloodFiveSecondCount++;
                    baller.consumeEnergy(tmpValue, true);
                    cutBloodFiveSecondDetalTime = 0;
                }
                cutBloodFiveSecondDetalTime += CMM.current.deltaTime;
                if(cutBloodFiveSecondDetalTime >= 5.0f)
                {
                    isExeCutBloodFiveSecond = false;
                }
            }
            else if(baller.data.cutBloodFiveSecond == 0 && isExeCutBloodFiveSecond == true)
            {
                isExeCutBloodFiveSecond = false;
                baller.cutBloodFiveSecondCount = 0;
            }
            // Cooldowns count down only while time is not frozen, using CMM's deltaTime. They can
            // end slightly below 0; the skill checks below treat any value at or below 0 as ready.
            if (Time.timeScale != 0)
            {
                if (baller.skillCDTime > 0)
                {
                    baller.skillCDTime -= CMM.current.deltaTime;
                }

                if (baller.bookSkillCDTime > 0)
                {
                    baller.bookSkillCDTime -= CMM.current.deltaTime;
                }

                // teamSkillCDTimes is indexed like data.teamSkills, one cooldown per team skill.
                if (baller.teamSkillCDTimes != null && baller.teamSkillCDTimes.Length > 0)
                {
                    for (int i = 0; i < baller.teamSkillCDTimes.Length; i++)
                    {
                        if (baller.teamSkillCDTimes[i] > 0)
                        {
                            baller.teamSkillCDTimes[i] -= CMM.current.deltaTime;

                        }
                    }
                }
            }
            // Automatic book-skill firing runs for every player in auto play and for team B
            // otherwise, outside kick-start and kick-off. Only the first book skill is considered.
            // It fires when no active skill is running, the team has enough points, the book
            // cooldown is over and its trigger condition is ready.
            if (Time.timeScale != 0
                && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickStart
                && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickOff)
            {
                if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay
                    || baller.team == PRIVORACoreGameManager.current.teamB)
                {
                    if (baller.data.bookSkills != null && baller.data.bookSkills.Length > 0)
                    {
                        PRIVORACardSkill skilldata = baller.data.bookSkills[0];
                        if (skilldata != null
                            && baller.isExeActiveSkill == false
                            && skilldata.consumePoint <= baller.team.data.points
                            && baller.bookSkillCDTime <= 0)
                        {
                            if (skilldata.triggerAICondition != null
                                && skilldata.triggerAICondition.ready(baller, baller.currentExeAI, null))
                            {
                                // Skill types 2 and 4 are held back while a
                                // PRIVORAShootWhileHoldingAI is running. The return ends the whole
                                // tick, skipping the later skill checks and regeneration, and
                                // since the cooldown is not yet set the skill is tried again next
                                // tick.
                                if (skilldata.skillType == 2)
                                {
                                    if (baller.currentExeAI != null && baller.currentExeAI is PRIVORAShootWhileHoldingAI)
                                        return;
                                }
                                if (skilldata.skillType == 4)
                                {
                                    if (baller.currentExeAI != null && baller.currentExeAI is PRIVORAShootWhileHoldingAI)
                                        return;
                                }
                                // The cooldown is set and points are deducted before the AI is
                                // looked up, so both are spent even when no AI is found. The
                                // floating "-" text shows only for team A and only while the
                                // points display is active.
                                baller.bookSkillCDTime = skilldata.cdTime;
                                CMM.current.playSoundEffect("Audio/exeSkill");
                                if (skilldata.consumePoint > 0)
                                {
                                    int number = -skilldata.consumePoint;
                                    PRIVORAGamePoint gp = PRIVORACoreGameManager.current.gamePoint;
                                    if (gp != null && gp.gameObject.activeSelf && baller.team == PRIVORACoreGameManager.current.teamA)
                                    {
                                        StartCoroutine(gp.floatingTextAnimation(Mathf.Abs(number), "-", 0.5f));
                                    }
                                    baller.team.data.points += number;
                                }
                                // For an AI with a body, isExeActiveSkill stays true, which blocks
                                // this check and the outfield active-skill check until it is
                                // cleared. A bodiless AI runs at once through executeWithoutBody
                                // and the flag is cleared immediately, as it is when no AI is
                                // found.
                                baller.isExeActiveSkill = true;
                                baller.isRealExeActiveSkill = true;
                                baller.tryInvokingBookSkillAI();
                                DFCAI<PRIVORABaller> ai = baller.findBookSkillAI();
                                if (ai != null)
                                {
                                    lastlastTickAI = lastlastTickAI + ":" + ai.GetType().ToString();
                                    if (ai.noBody)
                                    {
                                        ai.executeWithoutBody(baller);
                                        baller.isExeActiveSkill = false;
                                    }
                                    else
                                    {
                                        ai.executeState = DFCAIExecuteState.ReadyForExecuting;
                                    }
                                }
                                else
                                {
                                    baller.isExeActiveSkill = false;
                                }
                            }
                        }
                    }
                }
            }

            // Passive skills fire only in the Normal state, under the same auto-play or team B
            // rule.
            if (Time.timeScale != 0
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
            {
                if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay
                    || baller.team == PRIVORACoreGameManager.current.teamB)
                {

                    // Armor skills have no cooldown here: unless the trigger is once-limited, a
                    // skill fires on every tick its trigger is ready. A once-limited trigger fires
                    // once and then marks hasExecute. When a skill fires, its name is shown as
                    // flying text and each buff is rolled separately.
                    if (baller.data.armorSkills != null && baller.data.armorSkills.Length > 0)
                    {
                        for (int j = 0; j < baller.data.armorSkills.Length; j++)
                        {
                            PRIVORACardSkill skilldata = baller.data.armorSkills[j];
                            if (skilldata != null && skilldata.triggerAICondition != null)
                            {
                                if ((skilldata.triggerAICondition.executeOnceLimit()
                                     && !skilldata.triggerAICondition.hasExecute)
                                    || !skilldata.triggerAICondition.executeOnceLimit())
                                    if (skilldata.triggerAICondition.ready(baller, baller.currentExeAI, null))
                                    {
                                        string skillName = skilldata.name;
                                        int resId = skilldata.resId;
                                        baller.showPassiveFlyingText(skillName, resId);
                                        if (skilldata.triggerAICondition.executeOnceLimit())
                                        {
                                            skilldata.triggerAICondition.hasExecute = true;
                                        }

                                        DFCBUFFWrapper[] buffs = skilldata.buffs;
                                        if (buffs != null)
                                        {
                                            for (int i = 0; i < buffs.Length; i++)
                                            {
                                                DFCBUFFWrapper buff = buffs[i];
                                                if (buff != null)
                                                {
                                                    if (buff.pr > 0)
                                                    {
                                                        // Random.Range(0, 100f) gives a float from 0 to 100,
                                                        // and the buff is added only when the roll is below
                                                        // buff.pr; with a pr of 30, rolls from 0 up to just
                                                        // under 30 pass.
                                                        if (UnityEngine.Random.Range(0, 100f) < (float)buff.pr)
                                                        {
                                                            PRIVORACoreGameManager.current.addBuffs(baller, null, buff, skilldata, false, false, false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                            }

                        }
                    }
                    // Team skills are paired with teamSkillCDTimes by index, so that array needs
                    // at least as many entries as teamSkills. A ready trigger restarts that
                    // skill's cooldown before the buffs are rolled, so the cooldown is spent even
                    // when every roll fails.
                    if (baller.data.teamSkills != null && baller.data.teamSkills.Length > 0)
                    {
                        for (int j = 0; j < baller.data.teamSkills.Length; j++)
                        {
                            PRIVORACardSkill skilldata = baller.data.teamSkills[j];
                            if (skilldata != null
                                && baller.teamSkillCDTimes[j] <= 0
                                && skilldata.triggerAICondition != null)
                            {
                                if (skilldata.triggerAICondition.ready(baller, baller.currentExeAI, null))
                                {
                                    baller.teamSkillCDTimes[j] = skilldata.cdTime;
                                    DFCBUFFWrapper[] buffs = skilldata.buffs;
                                    if (buffs != null)
                                    {
                                        for (int i = 0; i < buffs.Length; i++)
                                        {
                                            DFCBUFFWrapper buff = buffs[i];
                                            if (buff != null)
                                            {
                                                if (buff.pr > 0)
                                                {
                                                    if (UnityEngine.Random.Range(0, 100f) < (float)buff.pr)
                                                    {
                                                        // The first buff differs from the rest only in the
                                                        // fifth addBuffs argument.
                                                        if (i == 0)
                                                        {
                                                            PRIVORACoreGameManager.current.addBuffs(baller, null, buff, skilldata, true, false, true);
                                                        }
                                                        else
                                                        {
                                                            PRIVORACoreGameManager.current.addBuffs(baller, null, buff, skilldata, false, false, true);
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
                }
            }

            if (Time.timeScale != 0
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
            {
                if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay
                    || baller.team == PRIVORACoreGameManager.current.teamB)
                {
                    // Outfield active skill: the first skill fires when no active skill is
                    // running, the team's points cover activeSkillPoints, the skill cooldown is
                    // over and the trigger is ready. Goalkeepers use the path after the label
                    // instead.
                    if (baller.positionType != PRIVORACardPostionMini.GK
                        && baller.data.skills.Length > 0)
                    {
                        PRIVORACardSkill skilldata = baller.data.skills[0];
                        if (skilldata != null
                            && baller.isExeActiveSkill == false
                            && baller.data.activeSkillPoints <= baller.team.data.points
                            && baller.skillCDTime <= 0)
                        {
                            if (skilldata.triggerAICondition != null
                                && skilldata.triggerAICondition.ready(baller, baller.currentExeAI, null))
                            {
                                // An extra odds roll against home or guest odds. A baller on
                                // neither team never fires. A failed roll skips only this skill
                                // firing; the rest of the tick still runs.
                                bool hasSkillRan = false;
                                // With a randomSkillRate of 20, odds of 30 let the skill fire and
                                // odds of 15 do not.
                                if (baller.team == PRIVORACoreGameManager.current.teamA)
                                {
                                    if (baller.randomSkillRate < baller.MatchSkillHomeOdds)
                                    {
                                        hasSkillRan = true;
                                    }
                                }
                                else if (baller.team == PRIVORACoreGameManager.current.teamB)
                                {
                                    if (baller.randomSkillRate < baller.data.skillGuestOdds)
                                    {
                                        hasSkillRan = true;
                                    }
                                }
                                if (!hasSkillRan)
                                {
                                    goto afterOutfieldSkill;
                                }
                                // Types 2 and 4 and skill id 1110 wait while a shooting AI runs;
                                // as with the book skill, the return ends the whole tick and the
                                // skill is retried later.
                                if (skilldata.skillType == 2)
                                {
                                    if (baller.currentExeAI != null && baller.currentExeAI is PRIVORAShootWhileHoldingAI)
                                        return;
                                }
                                if (skilldata.skillType == 4)
                                {
                                    if (baller.currentExeAI != null && baller.currentExeAI is PRIVORAShootWhileHoldingAI)
                                        return;
                                }
                                if (skilldata.id == 1110)
                                {
                                    if (baller.currentExeAI != null && baller.currentExeAI is PRIVORAShootWhileHoldingAI)
                                        return;
                                }
                                baller.skillCDTime = skilldata.cdTime;
                                CMM.current.playSoundEffect("Audio/exeSkill");
                                // Points are deducted only when the skill's consumePoint is
                                // positive, and the amount is activeSkillPoints, the value the
                                // affordability check compared against.
                                if (baller.data.skills[0].consumePoint > 0)
                                {
                                    int number = -baller.data.activeSkillPoints;
                                    PRIVORAGamePoint gp = PRIVORACoreGameManager.current.gamePoint;
                                    if (gp != null && gp.gameObject.activeSelf && baller.team == PRIVORACoreGameManager.current.teamA)
                                    {
                                        StartCoroutine(gp.floatingTextAnimation(Mathf.Abs(number), "-", 0.5f));
                                    }
                                    baller.team.data.points += number;
                                }
                                baller.isExeActiveSkill = true;
                                baller.isRealExeActiveSkill = true;
                                baller.tryInvokingSkill0ExAI();

                                // With isCloseExeActiveSkill set and skill id 1192, the flag is
                                // cleared and no skill AI is started; isExeActiveSkill stays true
                                // in that case, while the cooldown and points are already spent.
                                if (baller.isCloseExeActiveSkill && skilldata.id == 1192)
                                {
                                    baller.isCloseExeActiveSkill = false;
                                }
                                else
                                {
                                    DFCAI<PRIVORABaller> ai = baller.findSkillAI();
                                    if (ai != null)
                                    {
                                        lastlastTickAI = lastlastTickAI + ":" + ai.GetType().ToString();
                                        if (ai.noBody)
                                        {
                                            ai.executeWithoutBody(baller);
                                            baller.isExeActiveSkill = false;
                                        }
                                        else
                                        {
                                            ai.executeState = DFCAIExecuteState.ReadyForExecuting;
                                        }
                                    }
                                    else
                                    {
                                        baller.isExeActiveSkill = false;
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached either by falling through or by the goto above. The goalkeeper's first
                // skill acts as a passive: it needs isUnLock(1), follows the same once-limit rule
                // as armor skills, has no cooldown, and rolls buffs with the first one passed
                // differently, as team skills do.
                afterOutfieldSkill:
                if (baller.positionType == PRIVORACardPostionMini.GK
                    && baller.data.skills.Length > 0)
                {
                    PRIVORACardSkill skilldata = baller.data.skills[0];
                    if (skilldata != null
                        && baller.isUnLock(1)
                        && skilldata.triggerAICondition != null)
                    {
                        if ((skilldata.triggerAICondition.executeOnceLimit()
                             && !skilldata.triggerAICondition.hasExecute)
                            || !skilldata.triggerAICondition.executeOnceLimit())
                            if (skilldata.triggerAICondition.ready(baller, baller.currentExeAI, null))
                            {
                                string skillName = skilldata.name;
                                int resId = skilldata.resId;
                                baller.showPassiveFlyingText(skillName, resId);

                                if (skilldata.triggerAICondition.executeOnceLimit())
                                {
                                    skilldata.triggerAICondition.hasExecute = true;
                                }

                                DFCBUFFWrapper[] buffs = skilldata.buffs;
                                if (buffs != null)
                                {
                                    for (int i = 0; i < buffs.Length; i++)
                                    {
                                        DFCBUFFWrapper buff = buffs[i];
                                        if (buff != null)
                                        {
                                            if (buff.pr > 0)
                                            {
                                                if (UnityEngine.Random.Range(0, 100f) < (float)buff.pr)
                                                {
                                                    if (i == 0)
                                                    {
                                                        PRIVORACoreGameManager.current.addBuffs(baller, null, buff, skilldata, true, false, true);
                                                    }
                                                    else
                                                    {
                                                        PRIVORACoreGameManager.current.addBuffs(baller, null, buff, skilldata, false, false, true);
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
        }

        // Regeneration runs in the Normal state whenever time moves, even during an AI pause, but
        // not on ticks that returned early above.
        if (Time.timeScale != 0
                && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
        {
            // Regeneration is suppressed for one tick when this player holds the ball with a
            // recorded defender, or is that holder's defender while following or forcing a snatch.
            // The check is repeated against the manager's lastHoldingBaller each tick, so
            // suppression lasts as long as the duel.
            PRIVORABaller lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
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

            // A suppressed tick only resets the flag. Otherwise health rises by getRecoverEnergy
            // while it is strictly between 0 and data.energy; at 0 or below, the two-second reset
            // coroutine starts unless one is already waiting.
            if (isLoseBlood)
            {
                if (!hpLessThanZero_)
                {
                    float recoverEnergy = getRecoverEnergy();

                    if (baller.hpValue > 0 && baller.hpValue < baller.data.energy)
                    {
                        baller.hpValue += recoverEnergy;
                    }
                    else if (baller.hpValue <= 0)
                    {
                        StartCoroutine(resetLessThanZeroParamater());
                    }
                }
            }
            else
            {
                isLoseBlood = true;
            }
        }
    }

    /// <summary>
    /// On each physics step, moves the player through TickMoveTo and counts hardTime down by
    /// Time.fixedDeltaTime, but only in the Normal state; any other state zeroes it. A value that
    /// passes zero is clamped on the next step: 0.05 with a 0.02 step goes 0.03, 0.01, -0.01, then
    /// 0. This uses Unity's fixed step, not the CMM deltaTime used in CCFixedUpdate.
    /// </summary>
    private void FixedUpdate()
    {
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != ""
                    && DFCGM.current.PRIVORAPlayerClub.pvp_waitstate != "")
        {
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient"
                && DFCGM.current.PRIVORAPlayerClub.pvp_gamestart == true)
        {
            return;
        }
        // Unity's bool conversion is false for a destroyed component as well as for null.
        if (baller)
        {
            baller.TickMoveTo();
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
            {
                if (baller.hardTime > 0)
                {
                    baller.hardTime -= Time.fixedDeltaTime;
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
        // Read from this GameObject's Rigidbody even when baller is missing.
        velocity = GetComponent<Rigidbody>().velocity;
    }

    /// <summary>
    /// Runs after the frame's Update calls and asks the baller to update its grade data, behind the
    /// same PvP guards.
    /// </summary>
    private void LateUpdate()
    {
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != ""
                    && DFCGM.current.PRIVORAPlayerClub.pvp_waitstate != "")
        {
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient"
                && DFCGM.current.PRIVORAPlayerClub.pvp_gamestart == true)
        {
            return;
        }
        if (baller)
        {
            baller.TickGradeData();
        }


    }
}
