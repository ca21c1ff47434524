/*
 * Player class for a football match: card stats, match-state fields and the visual effects for
 * skills and buffs. Working stats in data are rebuilt from baseData plus summed buffs, scaled by
 * energyCoefficient, and temporary buff deltas go into dataTemp. Skill effects choose one or two
 * attachment transforms from a position enum, instantiate prefab copies there and record
 * lastFXPosition. The streamer position swaps the body material instead, and a coroutine guarded
 * by a swap counter puts the original back. Timing properties compare Time.time with stored
 * timestamps, and the hpValue setter keeps the previous health value.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using System.Security.Policy;
using System.Linq;


public partial class PRIVORABaller : PRIVORACharacter
{
    /// <summary>
    /// Working stats that gameplay reads; refreshCoefficient rewrites every coefficient-listed
    /// property here from baseData, the summed buffs and energyCoefficient.
    /// </summary>
    [SerializeField]
    public PRIVORACardData data;
    [SerializeField]
    public PRIVORACardData baseData;//只是年龄增长会变动
    [SerializeField]
    public PRIVORACardDataRevise dataRevise;
    /// <summary>
    /// preAddBuff adds each new buff's value change here and rescales the stored value by
    /// energyCoefficient.
    /// </summary>
    [SerializeField]
    public PRIVORACardData dataTemp;//临时修正,战斗中临时改变
    [SerializeField]
    public PRIVORACardDataTempRevise dataTempRevise;
    [SerializeField]
    public PRIVORABallerLimitData realData;

    [SerializeField]
    public PRIVORABallerGradeData gradeData;//计算战力用

    [SerializeField]
    public PRIVORAShootData shootData;
    public PRIVORAAttackScope attackScope;

    #region UCL
    public bool pvp_canTap;
    #endregion

    #region Statistics Data, only for game use
    [SerializeField]
    public PRIVORAMatchStatisticsData statisticData;
    #endregion Statistics Data, only for game use

    [SerializeField]
    public PRIVORAScopeOfBaller scopeOfActivities;

    public PRIVORAFlowLight flowLight;

    /// <summary>
    /// Sticky flag: foundSkill sets it to true and nothing shown here clears it, so once any skill
    /// with a positive fxId is seen, later calls keep returning true.
    /// </summary>
    private bool foundSkill_ = false;

    public PRIVORATeam team;

    [SerializeField]
    public PRIVORABaller lastDefenseBaller;


    [SerializeField]
    public PRIVORABaller lastMarkingBaller;

    [SerializeField]
    public PRIVORABaller lastGrabOrSlideBaller;

    //是否强制断球

    public bool isForceBreak = false;



    public float lastStealTime = 0;
    [SerializeField]
    public PRIVORABaller lastLastDefenseBaller;

    public bool isDribblingThinkOK = false;

    public int blockTackleNum = 0;
    public bool isDribblingThinkPassOK = false;


    public bool isDribblingThinkPassOKOnlyForKuangFeng = false;
    public bool isDribblingThinkPassOKOnlyForLvYinJingLing = false;
    public bool isDribblingThinkShootOKButNeedPassForKuangFeng = false;

    public bool isDribblingThinkShootOK = false;

    public bool lockAntiChestingReceiveAI = false;

    [SerializeField]
    public SkinnedMeshRenderer bodySkinnedMeshRenderer = null;

    [SerializeField]
    public SkinnedMeshRenderer headSkinnedMeshRenderer = null;

    /// <summary>
    /// Time.time of the last reception; isCanPass measures elapsed time against heartTime from this
    /// value.
    /// </summary>
    [SerializeField]
    float lastReceiveBallTime_ = 0;
    public float lastReceiveBallTime
    {
        get
        {
            return lastReceiveBallTime_;
        }
        set
        {
            lastReceiveBallTime_ = value;
        }
    }

    [SerializeField]
    public GameObject SkillFXBigObj = null;

    [SerializeField]
    public GameObject DaShiFXObj = null;
    public bool isShowFormationFXObj = false;

    // 是否在战术计算中添加311盾牌队员
    public bool isAddSheild311 = false;

    public PRIVORABallerChangeType changeType;

    [SerializeField]
    public GameObject FormationFXObj = null;

    public bool isShowShenKaFXObj = false;

    [SerializeField]
    public GameObject ShenKaFXObj = null;
    private bool showball_again = false;

    private float showball_time = 0;

    /// <summary>
    /// Body material in use before a swap; recoverySkinnedMeshMaterial writes it back into slot 0.
    /// </summary>
    [SerializeField]
    private Material oldSkinnedMeshMaterial_ = null;
    /// <summary>
    /// Created on the first changeSkinnedMeshMaterial call and reused afterwards, so the
    /// materialName passed on later calls has no effect once this is set.
    /// </summary>
    [SerializeField]
    private Material newSkinnedMeshMaterial_ = null;
    /// <summary>
    /// True while a swapped material is shown, so a second swap does not store the swap material as
    /// the "original".
    /// </summary>
    private bool skinSwapPending_ = false;
    /// <summary>
    /// Incremented on each swap; each restore coroutine compares its captured value with this one,
    /// so only the newest timer restores.
    /// </summary>
    private int skinSwapId_ = 0;

    /// <summary>
    /// Puts the cached swap material, carrying the current body texture, into body material slot 0
    /// and schedules restoration after t seconds. Returns false without changes if the body
    /// renderer is missing, has no materials, or the material cannot be created.
    /// </summary>
    public bool changeSkinnedMeshMaterial(string materialName, float t = 1)
    {
        if (bodySkinnedMeshRenderer != null && bodySkinnedMeshRenderer.materials != null && bodySkinnedMeshRenderer.materials.Length > 0)
        {
            //sava
            if (!skinSwapPending_)
            {
                // The original is saved only when no swap is pending; a nested swap keeps the
                // first saved material as the one to restore.
                oldSkinnedMeshMaterial_ = bodySkinnedMeshRenderer.materials[0];
                oldBodyTexture = oldSkinnedMeshMaterial_.mainTexture;
            }
            // Created only once; materialName is ignored on later calls while this field holds a
            // material.
            if (newSkinnedMeshMaterial_ == null)
            {
                newSkinnedMeshMaterial_ = CMM.current.ui.createMaterial(materialName);
            }
            if (newSkinnedMeshMaterial_ != null)
            {
                //replace
                newSkinnedMeshMaterial_.SetTexture("_node_1481", oldBodyTexture);
                // Renderer.materials returns a copy of the array, so the edited array must be
                // assigned back for the change to show.
                Material[] bodyMaterials = bodySkinnedMeshRenderer.GetComponent<Renderer>().materials;
                bodyMaterials[0] = newSkinnedMeshMaterial_;
                bodySkinnedMeshRenderer.GetComponent<Renderer>().materials = bodyMaterials;
                skinSwapPending_ = true;
                // Example: swap A at 0 s with t = 1 gives id 1, and swap B at 0.5 s with t = 1
                // gives id 2. A's timer wakes at 1.0 s, sees 2 ≠ 1 and exits. B's timer restores
                // at 1.5 s.
                skinSwapId_++;
                StartCoroutine(recoverySkinnedMeshMaterial(t));
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Restores the stored material; if another swap ran in between, only the latest swap's
    /// timer restores it.
    /// </summary>
    IEnumerator recoverySkinnedMeshMaterial(float t)
    {
        // The id is captured before waiting, so any swap started during the wait makes this
        // coroutine stand down.
        int swapId = skinSwapId_;
        yield return new WaitForSeconds(t);
        if (swapId != skinSwapId_)
        {
            yield break;
        }

        // Slot 0 is replaced through a copied array and reassigned, the same way the swap
        // installed it; clearing the pending flag lets the next swap save a fresh original.
        Material[] bodyMaterials = bodySkinnedMeshRenderer.GetComponent<Renderer>().materials;
        bodyMaterials[0] = oldSkinnedMeshMaterial_;
        bodySkinnedMeshRenderer.GetComponent<Renderer>().materials = bodyMaterials;
        skinSwapPending_ = false;
    }
   
    private PRIVORABaller backBlockBaller1_ = null;

    public bool isForceSnatch = false;

    public bool isFollowDefense = false;



    public int index = -1;

    public PRIVORACardPostionMini positionType;

    public PRIVORACardAttackDir attackDir;


    public float dribllingTime = 0;

    public float dribblingBallTurnIntervalTime = 0;

    public PRIVORASelectingPosition lastDribblingBallSelectingPosition = PRIVORASelectingPosition.Undefined;
    public float lastDribblingRemainTime = 0;

    [SerializeField]
    public int randomSkillRate = 0;

    [SerializeField]
    public int randomShiZiHouRate = 0;

    [SerializeField]
    private float lastHpValue_ = 0;//上一次残血的血量

    [SerializeField]
    private float hpValue_ = 0;

    public Vector3 kickOffPostion;//从阵型拿来的


    [SerializeField]
    public float hpMaxValue = 0;


    [SerializeField]
    public float hpExtValue = 0;





    [SerializeField]
    public PRIVORABaller lastCorePersionBaller;

    [SerializeField]
    public int myDefenseScopeID = -1;

    [SerializeField]
    public int inDefenseScopeID = -1;

    /// <summary>
    /// Minimum time, in seconds, between receiving the ball and being allowed to pass; see
    /// isCanPass.
    /// </summary>
    public float heartTime_ = 0;

    public float hardTime = 0;

    public bool needWaitAnimationFinish = false;
    public bool needWait = false;

    public bool isLastHoldingBallerStealed = false;

    public bool stopAI_ = false;
    public bool needHideHeadText = false;

    public bool isUsingHighBallSkill = false;
    public bool frontConstration = false;
    public float lastTapSkillTime;
    public float lastTapShootTime;
    public float lastTapSideTackleTime;
    public float lastTapStealTime;
    public float[] teamSkillCDTimes;
    private int buffIndex = 0;
    private bool isRemove311 = false;
    public PRIVORAFootballAvatar footballAvatar_;

    public bool AIBusy = false;

    private PRIVORASingleAI currentExeAI_;

    public string currentExeAIString;

    public bool ShootAIWaitOnceFrame = false;

    public Vector3 formationPosition;

    public Vector3 tableFormationPosition;

    public Vector3 dynamicFormationPosition;

    internal float tmpSqrMagnitude = 0;

    public Transform ballInstelLTranform;

    public Transform ballInstelRTranform;


    public Transform ballShoulderRTranform;

    public Transform ballChestTranform;

    public Transform ballHeadTranform;

    public Transform ballMouthranform;

    float useVelocity_ = 6.6f;

    public Transform footsteps;

    bool bodyColliderEnable_ = true;
    Collider[] allColliders_ = null;

    public PRIVORAFormationPosInfo formationPosInfo;

    public float daiqiuT = 0;

    public bool stealThinkSideTackleOK = false;

    private float shootDecHpValue = 0;
    private float shootExtraDecHpValue = 0;
    private PRIVORABaller[] backBlockBallers_ = new PRIVORABaller[2];

    public bool isUseOtherSHootAudio = false;

    private float shootAngle = 1.0f;

    private bool isOnlyGKDefense_ = false;

    private float holdingTime_ = 3;


    [SerializeField]
    protected Renderer flashRender = null;
    [SerializeField]
    protected Material defenseFlashMaterial = null;
    [SerializeField]
    protected Material corePersonFlashMaterial = null;
    [SerializeField]
    protected Material oneoneoneFlashMaterial = null;

    [SerializeField]
    protected Material idleFlashMaterial = null;


    [SerializeField]
    private bool isExeActiveSkill_ = false;
    
    public bool isRealExeActiveSkill = false;

    public bool isCloseExeActiveSkill = false;


    public bool isGrabOrSlide_ = false;

    private PRIVORABallerController controller_;

    private PRIVORAPassiveFlyingText passiveFlyingText = null;

    private PRIVORASpotFlyingText spotFlyingText = null;

    private PRIVORABuffFlyingText buffFlyingText = null;

    private const float jump_power_adder = 2f;

    public bool isGKBallerCutBlood = false;

    public int cutBloodFiveSecondCount = 0;


    public bool stopTickMoveTo = false;




    private bool isFootIKEnabled = false;

    private float footIKElpasedTime = 0f;

    private bool reverseFoot = false;

    //抢断成功时检测攻防属性情况
    private bool isGrabSuccess_ = false;
    private float lastHoldingBallerHP_ = 0f;
    private float defenderBallerHP_ = 0f;

    private PRIVORABaller lastHoldingBaller_;

    private bool isL_ = false;

    //2018.7.23  add
    public float lastExitBlockTackleTimeLimit = 0f;//这间隔内，不加入抢铲动作
    [SerializeField]
    private float lastExitBlockTackleTimeWithLowBlood_ = 0f;//眩晕时间
    [SerializeField]
    private bool inLowBloodFlag_ = false;

    [SerializeField]
    private float lastExitDribblingAITime_ = -9999f;//记录退出运球AI时间
    [SerializeField]
    private float lastPassBallTime_ = -9999f;
    [SerializeField]
    private bool inLastPassBallFlag_ = false;
    /// <summary>
    /// Shows or hides head and body together. If either renderer is missing, nothing changes,
    /// including isShowMeshRender.
    /// </summary>
    public void useMeshRender(bool enable)
    {
        if (!bodySkinnedMeshRenderer || !headSkinnedMeshRenderer)
        {
            return;
        }

        isShowMeshRender = enable;

        headSkinnedMeshRenderer.enabled = enable;
        bodySkinnedMeshRenderer.enabled = enable;
    }

    /// <summary>
    /// Gravity and the animator are switched together, so the body is either animated under physics
    /// or frozen and weightless.
    /// </summary>
    public void usingAnimator(bool enable)
    {
        rigidbody_.useGravity = enable;
        animator.enabled = enable;
    }

    public bool isUnLock(int skillIndex)
    {
        if (skillIndex > 1)
        {
            data.getValue<int>("skillLevel" + skillIndex);
        }
        return true;
    }

    /// <summary>
    /// True once more than heartTime has passed since the last reception. Example: received at 10.0
    /// s with heartTime 1.3 gives false at 11.2 s and true at 11.4 s.
    /// </summary>
    public bool isCanPass
    {
        get
        {
            if (print3)
            {
                Debug.Log(data.name + (Time.time - lastReceiveBallTime));
            }
            return Time.time - lastReceiveBallTime > heartTime;
        }
    }

    /// <summary>
    /// Returns teamB when this player's team is teamA, and teamA in every other case, including
    /// when team matches neither.
    /// </summary>
    public PRIVORATeam theOtherTeam
    {
        get
        {
            return team == PRIVORACoreGameManager.current.teamA ? PRIVORACoreGameManager.current.teamB : PRIVORACoreGameManager.current.teamA;
        }

    }

    /// <summary>
    /// Signed distance along the team's attacking axis. Example: z = 10 with attackForward.z = -1
    /// gives -10, and z = -10 gives 10, so larger values are farther toward the attacked goal.
    /// </summary>
    public float attackDistance
    {
        get
        {
            return transform.position.z * team.attackForward.z;
        }
    }

    // clear the selecting position and the target position
    public void resetDribblingBallTargetPosition()
    {
        // The -999 vector works as an "unset" marker, together with the Undefined selecting
        // position.
        lastDribblingBallSelectingPosition = PRIVORASelectingPosition.Undefined;
        lastDribblingBallTargetPosition = new Vector3(-999, -999, -999);
    }

    // reroll the random skill rate.
    public void resetRandomSkillRate()
    {
        // The integer overload of Random.Range excludes the maximum, so the rate lies in 0..100
        // inclusive.
        randomSkillRate = UnityEngine.Random.Range(0, 101);

    }

    // reroll the random ShiZiHou rate.
    public void resetRandomShiZiHouRate()
    {
        // Same 0..100 inclusive range as the skill rate, rerolled on its own.
        randomShiZiHouRate = UnityEngine.Random.Range(0, 101);

    }


    [SerializeField]
    public float lastHpValue
    {
        get
        {
            return lastHpValue_;
        }
        set
        {
            lastHpValue_ = value;
        }
    }

    [SerializeField]
    public float hpValue
    {
        get
        {
            return hpValue_;
        }
        set
        {
            // The old value is stored before the new one, so lastHpValue always holds the value
            // from just before the most recent assignment.
            lastHpValue = hpValue_;
            hpValue_ = value;
            // The cut-blood animation plays on any assignment that leaves health below the
            // maximum, including assignments that raise it or leave it unchanged.
            if (hpValue < hpMaxValue)
            {
                PRIVORACoreGameManager.current.playCutBloodAnimation();
            }
        }
    }

    public float heartTime
    {
        get
        {
            return heartTime_;
        }
        set
        {
            heartTime_ = value;
        }
    }
    public float getRadomHeart()
    {
        float max = 1.2f;
        float min = 1.5f;
        // Random.Range(float, float) returns a value between its two arguments, so the result lies
        // in 1.2..1.5.
        return UnityEngine.Random.Range(max, min);
    }

    /// <summary>
    /// Zero or any negative remainder counts as finished.
    /// </summary>
    public bool hardTimeFinish
    {
        get
        {
            return hardTime <= 0;
        }
    }

    public void resetSkillDribblingAIForbitStealTime()
    {
        skillDribblingAIForbitStealTime = 1.5f;
    }


    /// <summary>
    /// Fraction of maximum health, floored at zero. Example: 30 of 120 gives 0.25, and -10 of 120
    /// gives 0, not -0.08.
    /// </summary>
    public float hpProgress
    {
        get
        {
            return Mathf.Max(0, hpValue / hpMaxValue);
        }
    }

    public bool stopAI
    {
        get
        {
            return stopAI_;
        }
        set
        {
            stopAI_ = value;
        }
    }

    /// <summary>
    /// Seconds needed to reach the ball at top run speed. Example: 13.2 m at a maximum of 6.6 gives
    /// 2.0.
    /// </summary>
    public float chaseBallDurtion
    {
        get
        {
            float dt = Vector3.Distance(transform.position, PRIVORACoreGameManager.current.football.transform.position) / realData.runVelecityFactorRange.max;

            return dt;
        }
    }

    /// <summary>
    /// Recomputes every property listed by the energy-coefficient entries from baseData, then calls
    /// syncRealData so realData reflects the new values. Call it after energyCoefficient or the
    /// buffs change.
    /// </summary>
    public void refreshCoefficient()
    {
        PRIVORACardMatchPropertyEnergyCoefficient[] coefficients = PRIVORAEntityFactory.createBySource<PRIVORACardMatchPropertyEnergyCoefficient>();
        for (int i = 0; i < coefficients.Length; i++)
        {
            data.setValue(coefficients[i].name, getDataValue(coefficients[i].name));
        }
        syncRealData();
    }

    /// <summary>
    /// Base value plus the summed buffs, all scaled by energyCoefficient; properties with no buff
    /// entry use the base alone. Example: base 80, buffs +10, coefficient 0.9 gives 81.
    /// </summary>
    private float getDataValue(string propName)
    {
        float value = 1f;
        if (buffDic_.ContainsKey(propName))
        {
            float buffValue = getBuffValue(propName);
            value = (this.baseData.getValue<float>(propName) + buffValue) * energyCoefficient;
        }
        else
        {
            value = this.baseData.getValue<float>(propName) * energyCoefficient;
        }
        return value;


    }

    public bool foundSkill(PRIVORACardSkill cardSkill)
    {
        int parsedFxId = 0;
        // fxId is parsed through its string form, so only a value that reads as an integer greater
        // than zero sets the flag.
        if (int.TryParse(cardSkill.fxId.ToString(), out parsedFxId) && parsedFxId > 0)
        {
            foundSkill_ = true;
        }

        return foundSkill_;
    }

    /// <summary>
    /// Effects are shown only when the global skill display switch is on; otherwise the call does
    /// nothing.
    /// </summary>
    public void addSkillEffect(PRIVORABaller currentBaller,PRIVORACardSkill cardSkill)
    {
        if (DFCGM.current.showSkill)
        {

            StartCoroutine(showSkillEffect(currentBaller, cardSkill));
        }
    }

    IEnumerator showSkillEffect(PRIVORABaller currentBaller, PRIVORACardSkill cardSkill)
    {
        // The sound is looked up by the skill's fxId and played at the casting baller's position,
        // and only while this baller and its team are active both locally and in the hierarchy.
        string audio = CMM.PRIVORACardSkillFXIDSoundDic1.getValue(cardSkill.fxId.ToString());
        DFCFXPositionType fxPosition = (DFCFXPositionType)cardSkill.fxPosition;

        if (!string.IsNullOrWhiteSpace(audio))
        {
            if (gameObject.activeSelf && team.gameObject.activeSelf && gameObject.activeInHierarchy && team.gameObject.activeInHierarchy)
            {
                PRIVORAAudioPlayer.playAudioOneShot(audio, currentBaller.transform.position);
            }
        }

        GameObject fx = PRIVORAGameManager.loadAsset<GameObject>(DFCGM.current.SkillFXBig + cardSkill.fxId.ToString());
        Transform parentTransform = transform;
        Transform parentTransform1 = null;
        // Loads the same prefab path a second time so SkillFXBigObj references the loaded prefab,
        // not an instantiated copy.
        SkillFXBigObj = PRIVORAGameManager.loadAsset<GameObject>(DFCGM.current.SkillFXBig + cardSkill.fxId.ToString());
        // The streamer position goes ahead even without a prefab, because it changes the material
        // and instantiates nothing.
        if (fx != null || fxPosition == DFCFXPositionType.streamerEffects)
        {
            if (lastFXPosition != DFCFXPositionType.NONO)
            {
                // clear skillfx
                Transform lastParentTransform = null;
                Transform lastParentTransform1 = null;
                // Maps the previous effect position to its attachment transforms; the two-sided
                // positions yield a second transform.
                if (lastFXPosition == DFCFXPositionType.bodyTranform)
                {
                    lastParentTransform = bodyTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.currentPosition)
                {
                    lastParentTransform = transform;
                }
                else if (lastFXPosition == DFCFXPositionType.headTranform)
                {
                    lastParentTransform = headTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftFootTransform)
                {
                    lastParentTransform = leftFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftHandTransform)
                {
                    lastParentTransform = leftHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftLowLegTranform)
                {
                    lastParentTransform = leftLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.pelvis)
                {
                    lastParentTransform = pelvis;
                }
                else if (lastFXPosition == DFCFXPositionType.rightFootTransform)
                {
                    lastParentTransform = rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightHandTransform)
                {
                    lastParentTransform = rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightLowLegTranform)
                {
                    lastParentTransform = rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothHandTransform)
                {
                    lastParentTransform = leftHandTransform;
                    lastParentTransform1 = rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothFootTransform)
                {
                    lastParentTransform = leftFootTransform;
                    lastParentTransform1 = rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothLowLegTransform)
                {
                    lastParentTransform = leftLowLegTranform;
                    lastParentTransform1 = rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.streamerEffects)
                {
                    lastParentTransform = null;
                    lastParentTransform1 = null;

                }
                else
                {
                    lastParentTransform = transform;
                }

                if (lastParentTransform != null)
                {
                    for (int i = 0; i < lastParentTransform.childCount; i++)
                    {
                        Transform trans = lastParentTransform.GetChild(i);
                        if (trans != null)
                        {
                            trans.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }
                if (lastParentTransform1 != null)
                {
                    for (int i = 0; i < lastParentTransform1.childCount; i++)
                    {
                        Transform trans = lastParentTransform1.GetChild(i);
                        if (trans != null)
                        {
                            trans.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }
            }


            // Picks where the new effect attaches. The two-sided positions fill parentTransform1
            // so a second copy is created. Any position not listed falls back to the baller's root
            // transform.
            if (fxPosition == DFCFXPositionType.bodyTranform)
            {
                parentTransform = bodyTranform;
            }
            else if (fxPosition == DFCFXPositionType.currentPosition)
            {
                parentTransform = transform;
            }
            else if (fxPosition == DFCFXPositionType.headTranform)
            {
                parentTransform = headTranform;
            }
            else if (fxPosition == DFCFXPositionType.leftFootTransform)
            {
                parentTransform = leftFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.leftHandTransform)
            {
                parentTransform = leftHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.leftLowLegTranform)
            {
                parentTransform = leftLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.pelvis)
            {
                parentTransform = pelvis;
            }
            else if (fxPosition == DFCFXPositionType.rightFootTransform)
            {
                parentTransform = rightFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.rightHandTransform)
            {
                parentTransform = rightHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.rightLowLegTranform)
            {
                parentTransform = rightLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.bothHandTransform)
            {
                parentTransform = leftHandTransform;
                parentTransform1 = rightHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.bothFootTransform)
            {
                parentTransform = leftFootTransform;
                parentTransform1 = rightFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.bothLowLegTransform)
            {
                parentTransform = leftLowLegTranform;
                parentTransform1 = rightLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.streamerEffects)
            {
                parentTransform = null;
                parentTransform1 = null;
                // Streamer effect: a fixed material gets the current body texture, replaces slot 0
                // of this object's own SkinnedMeshRenderer, and a restore is scheduled five
                // seconds later.
                idleFlashMaterial = CMM.current.ui.createMaterial(AssetBank.mat1481_pifujw_tq);
                SkinnedMeshRenderer skinnedMeshRenderer = gameObject.GetComponent<SkinnedMeshRenderer>();


                if (skinnedMeshRenderer != null)
                {
                    //保存
                    oldSkinnedMeshMaterial_ = skinnedMeshRenderer.materials[0];
                    oldBodyTexture = oldSkinnedMeshMaterial_.mainTexture;
                    if (idleFlashMaterial != null)
                    {
                        idleFlashMaterial.SetTexture("_node_1481", oldBodyTexture);
                    }
                    // Materials are edited through a copied array and reassigned, as
                    // Renderer.materials requires.
                    Material[] bodyMaterials = skinnedMeshRenderer.GetComponent<Renderer>().materials;

                    bodyMaterials[0] = idleFlashMaterial;
                    skinnedMeshRenderer.GetComponent<Renderer>().materials = bodyMaterials;
                    //还原
                    StartCoroutine(recoverySkinnedMeshMaterial(5f));
                }
            }
            else
            {
                parentTransform = transform;
            }

            // Recorded so the next effect call knows which transforms the previous effect used.
            lastFXPosition = fxPosition;

            if (parentTransform != null)
            {

                // Copies attach with worldPositionStays false, so they take the parent's local
                // space. An attached DFCFXAutoTime component, if present, is started on each copy.
                GameObject fxCopy = Instantiate(fx);
                fxCopy.transform.SetParent(parentTransform, false);
                DFCFXAutoTime destroyer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(fxCopy.transform);
                if (destroyer != null)
                {
                    destroyer.Init_Start();
                }

            }
            if (parentTransform1 != null)
            {

                GameObject fxCopy = Instantiate(fx);
                fxCopy.transform.SetParent(parentTransform1, false);
                DFCFXAutoTime destroyer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(fxCopy.transform);
                if (destroyer != null)
                {
                    destroyer.Init_Start();
                }
            }
        }

        // All the work above runs before this first yield, during the StartCoroutine call itself.
        yield return null;
    }

    /// <summary>
    /// Network variant of showSkillEffect. msg must be "prefabName#positionNumber": a missing '#'
    /// makes msgParts[1] throw, and a non-integer position makes int.Parse throw. No sound is
    /// played.
    /// </summary>
    public void pvp_showSkillEffect(string msg)
    {
        string[] msgParts = msg.Split('#');
        string fxName = msgParts[0];
        DFCFXPositionType fxPosition = (DFCFXPositionType)int.Parse(msgParts[1]);
        Transform parentTransform = transform;
        Transform parentTransform1 = null;
        // The prefab name from the message is appended to the fixed skill-effect folder path.
        SkillFXBigObj = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORASkill/" + fxName);
        GameObject fx = SkillFXBigObj;
        // As in showSkillEffect, the streamer position is handled even when no prefab was loaded.
        if (fx != null || fxPosition == DFCFXPositionType.streamerEffects)
        {
            if (lastFXPosition != DFCFXPositionType.NONO)
            {
                Transform lastParentTransform = null;
                Transform lastParentTransform1 = null;
                if (lastFXPosition == DFCFXPositionType.bodyTranform)
                {
                    lastParentTransform = bodyTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.currentPosition)
                {
                    lastParentTransform = transform;
                }
                else if (lastFXPosition == DFCFXPositionType.headTranform)
                {
                    lastParentTransform = headTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftFootTransform)
                {
                    lastParentTransform = leftFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftHandTransform)
                {
                    lastParentTransform = leftHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftLowLegTranform)
                {
                    lastParentTransform = leftLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.pelvis)
                {
                    lastParentTransform = pelvis;
                }
                else if (lastFXPosition == DFCFXPositionType.rightFootTransform)
                {
                    lastParentTransform = rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightHandTransform)
                {
                    lastParentTransform = rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightLowLegTranform)
                {
                    lastParentTransform = rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothHandTransform)
                {
                    lastParentTransform = leftHandTransform;
                    lastParentTransform1 = rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothFootTransform)
                {
                    lastParentTransform = leftFootTransform;
                    lastParentTransform1 = rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothLowLegTransform)
                {
                    lastParentTransform = leftLowLegTranform;
                    lastParentTransform1 = rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.streamerEffects)
                {
                    lastParentTransform = null;
                    lastParentTransform1 = null;
                }
                else
                {
                    lastParentTransform = transform;
                }

                if (lastParentTransform != null)
                {
                    for (int i = 0, count = lastParentTransform.childCount; i < count; i++)
                    {
                        Transform trans = lastParentTransform.GetChild(i);
                        if (trans != null)
                        {
                            trans.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }
                if (lastParentTransform1 != null)
                {
                    for (int i = 0, count = lastParentTransform1.childCount; i < count; i++)
                    {
                        Transform trans = lastParentTransform1.GetChild(i);
                        if (trans != null)
                        {
                            trans.CompareTag(Buff_Skill_Tag);
                        }
                    }
                }
            }

            if (fxPosition == DFCFXPositionType.bodyTranform)
            {
                parentTransform = bodyTranform;
            }
            else if (fxPosition == DFCFXPositionType.currentPosition)
            {
                parentTransform = transform;
            }
            else if (fxPosition == DFCFXPositionType.headTranform)
            {
                parentTransform = headTranform;
            }
            else if (fxPosition == DFCFXPositionType.leftFootTransform)
            {
                parentTransform = leftFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.leftHandTransform)
            {
                parentTransform = leftHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.leftLowLegTranform)
            {
                parentTransform = leftLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.pelvis)
            {
                parentTransform = pelvis;
            }
            else if (fxPosition == DFCFXPositionType.rightFootTransform)
            {
                parentTransform = rightFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.rightHandTransform)
            {
                parentTransform = rightHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.rightLowLegTranform)
            {
                parentTransform = rightLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.bothHandTransform)
            {
                parentTransform = leftHandTransform;
                parentTransform1 = rightHandTransform;
            }
            else if (fxPosition == DFCFXPositionType.bothFootTransform)
            {
                parentTransform = leftFootTransform;
                parentTransform1 = rightFootTransform;
            }
            else if (fxPosition == DFCFXPositionType.bothLowLegTransform)
            {
                parentTransform = leftLowLegTranform;
                parentTransform1 = rightLowLegTranform;
            }
            else if (fxPosition == DFCFXPositionType.streamerEffects)
            {
                parentTransform = null;
                parentTransform1 = null;
                // Uses the message's prefab name as the material name and reverts after five
                // seconds through the swap-counter coroutine.
                changeSkinnedMeshMaterial(fxName, 5f);
            }
            else
            {
                parentTransform = transform;
            }

            // Stored for the next call, the same way showSkillEffect does it.
            lastFXPosition = fxPosition;

            if (parentTransform != null)
            {
                GameObject fxCopy = Instantiate(fx);
                fxCopy.transform.SetParent(parentTransform, false);
                DFCFXAutoTime destroyer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(fxCopy.transform);
                if (destroyer != null)
                {
                    destroyer.Init_Start();
                }
            }
            if (parentTransform1 != null)
            {
                GameObject fxCopy = Instantiate(fx);
                fxCopy.transform.SetParent(parentTransform1, false);
                DFCFXAutoTime destroyer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(fxCopy.transform);
                if (destroyer != null)
                {
                    destroyer.Init_Start();
                }
            }
        }
    }

    /// <summary>
    /// 给球员增加buff预处理.buff作用为技能是使用
    /// </summary>
    /// <param name="buffWrapper"></param>
    public void preAddBuff(DFCBUFFWrapper buffWrapper)
    {

        // Buffs are grouped by the property they change; the first buff for a property creates its
        // list.
        List<DFCBUFFWrapper> tempBuffs;
        if (preBuffDic_.ContainsKey(buffWrapper.buff.cardPropertyName))
        {
            tempBuffs = preBuffDic_[buffWrapper.buff.cardPropertyName];
        }
        else
        {
            tempBuffs = new List<DFCBUFFWrapper>();
            preBuffDic_.Add(buffWrapper.buff.cardPropertyName, tempBuffs);
        }

        //1 先得到增？减前的值
        float beforeValue = getPreBuffValue(buffWrapper.buff.cardPropertyName);

        tempBuffs.Add(buffWrapper);

        //2 增加后的值
        float addValue = (getPreBuffValue(buffWrapper.buff.cardPropertyName) - beforeValue);
        // Example: pre-buff total 5 before and 8 after gives addValue 3. dataTemp 70 with
        // coefficient 0.9 then becomes (70 + 3) × 0.9 = 65.7.
        float oriDataV = dataTemp.getValue<float>(buffWrapper.buff.cardPropertyName);

        dataTemp.setValue(buffWrapper.buff.cardPropertyName, (oriDataV + addValue) * energyCoefficient);//10月26日修改
    }

    /// <summary>
    /// Runs only when the global skill display switch is on.
    /// </summary>
    public void addBuffEffect(PRIVORABaller giveBaller, PRIVORABaller getBaller,DFCBUFFWrapper buff, bool preInit = false)
    {
        if (DFCGM.current.showSkill)
        {
            StartCoroutine(showBuffEffect(giveBaller, getBaller, buff, preInit));
        }
    }

    /// <summary>
    /// Plays only the buff's sound, at the giving baller's position, and only while this baller and
    /// its team are active; no visual effect is created.
    /// </summary>
    IEnumerator showBuffEffect(PRIVORABaller giveBaller, PRIVORABaller getBaller, DFCBUFFWrapper buff, bool preInit)
    {
        //下面这个行为，已经在英雄技能时候用过，现在只有英雄技能用
        string fx = CMM.PRIVORACardSkillFXIDSoundDic1.getValue(buff.buff.fxId.ToString()).ToString();
        if (!string.IsNullOrWhiteSpace(fx))
        {
            if (gameObject.activeSelf && team.gameObject.activeSelf && gameObject.activeInHierarchy && team.gameObject.activeInHierarchy)
            {
                PRIVORAAudioPlayer.playAudioOneShot(fx, giveBaller.transform.position);
            }
        }

        yield break;
    }

    /// <summary>
    /// Spawns a buff prefab, loaded by id from the buff effect folder, as a child of this baller
    /// and sets its timer to run for duration seconds. Does nothing if the prefab is not found.
    /// </summary>
    public void showBuffFX(string fxid, float duration)
    {
        GameObject fx = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORABuff/" + fxid);
        if (fx != null)
        {
            Transform parentTransform = transform;
            SkillFXBigObj = fx;
            float time = duration;
            if (parentTransform != null)
            {

                GameObject fxCopy = Instantiate(fx);
                fxCopy.transform.SetParent(parentTransform, false);
                DFCFXAutoTime destroyer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(fxCopy.transform);
                if (destroyer != null)
                {
                    // Convert.ToInt32 throws on a non-numeric fxid, so callers must pass a numeric
                    // id string.
                    destroyer.fxId = Convert.ToInt32(fxid);
                    destroyer.exeTime = time;
                    // The elapsed time is reset and the object activated before Init_Start, so the
                    // copy starts a fresh countdown of exeTime.
                    destroyer.currentElapsedTime = 0;
                    if (!destroyer.gameObject.activeSelf)
                    {
                        destroyer.gameObject.SetActive(true);
                    }
                    destroyer.Init_Start();
                }

            }
        }
    }
}
