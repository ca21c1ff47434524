/*
 * Holds a baller's tuning values, grade counters, buff lists, goalkeeper save and push target
 * tables, and two coroutines that deal with skill visuals. The save and push tables pair by index.
 * Each offset goes with the animator parameter and the speed parameter at the same index. Each
 * error-position table repeats the last three, far-column, entries of its normal table.
 * onReturnBaller reads the effect position from the baller's first data skill and loads the prefab
 * named by the card skill's id. It then parents one or two copies under the matching bones, or for
 * streamer effects swaps the body material instead, and it carries the chosen position in
 * lastFXPosition into the next call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class PRIVORABaller : PRIVORACharacter
{
    // 射门进度条
    [SerializeField]
    PRIVORAGradeCounter shootGradeCounter = new PRIVORAGradeCounter();

    /// <summary>
    /// Grade counter for passing and holding, kept apart from shootGradeCounter so the two progress
    /// values never share state; SerializeField exposes this private field in the Inspector.
    /// </summary>
    [SerializeField]
    PRIVORAGradeCounter passAndHoldgradeCounter = new PRIVORAGradeCounter();

    public bool isShowMeshRender = true;

    /// <summary>
    /// 随机数，小于这个数的概率，表示传球前预打对方
    /// </summary>
    public int blockTackleRandomNumber = 1;

    //射门时锁定预判点
    public bool lockAntiHeadShootAI = true;
    /// <summary>
    /// Starts at (-999,-999,-999) rather than at the origin, so a target that was never set can be
    /// told apart from a real target at Vector3.zero.
    /// </summary>
    public Vector3 lastDribblingBallTargetPosition = new Vector3(-999, -999, -999);
    public float SkillCountDownTime = 2;
    public float MatchSkillHomeOdds = 100;

    [SerializeField]
    public float hpRate = 1;
    
    // 随机断球时间-最小值
    public float HardTimerMin = 4;

    // 随机断球时间-最大值
    public float HardTimerMax = 6;

    public float skillDribblingAIForbitStealTime = -1;
    public float skillShootAIForbitStealTime = -1;

    /// <summary>
    /// 当前所在区域速度影响
    /// </summary>
    public float reductionSpeedRate = 1;
    public float highAltitudeStandards=0.5f;

    /// <summary>
    /// Both readonly values are fixed when the instance is built; Unity does not serialize readonly
    /// fields, so the Inspector cannot change 1.2 or 1.
    /// </summary>
    public readonly float radiusWidth = 1.2f;
    public readonly float ConsumeEnergyCoefficient = 1;

    float energyCoefficient = 1;
    public float skillCDTime = -1;
    public float bookSkillCDTime = -1;
    /// <summary>
    /// Unity finds Invoke targets by string, so this must match the method name exactly; if that
    /// method is renamed and this string is not, IsInvoking finds nothing and the cancel below
    /// never happens.
    /// </summary>
    string invokeMethodName = "recoverySkinnedMeshMaterial";

    /// <summary>
    /// Restores the body material after t seconds. It first cancels any pending Invoke of the
    /// method named by invokeMethodName, so a delayed call scheduled that way does not fire
    /// alongside this one. Starting the coroutine twice runs two copies, each restoring on its own
    /// schedule.
    /// </summary>
    IEnumerator recoverySkinnedMeshMaterialIe(float t)
    {
        if (IsInvoking(invokeMethodName))
        {
            CancelInvoke(invokeMethodName);
        }
        // WaitForSeconds follows Time.timeScale, so with timeScale at 0 the restore is held back
        // until time runs again.
        yield return new WaitForSeconds(t);
        // Puts back oldSkinnedMeshMaterial_, so that field must already hold the material from
        // before the swap when the wait ends.
        bodySkinnedMeshRenderer.material = oldSkinnedMeshMaterial_;
    }

    /// <summary>
    /// Tag that onReturnBaller compares against the children of effect bones; it has to be defined
    /// in the project's tag list, because CompareTag with an unknown tag logs an error.
    /// </summary>
    public string Buff_Skill_Tag = "Buff_Skill_Tag";
    /// <summary>
    /// Effect position used by the previous onReturnBaller call; NONO means none yet, and in that
    /// case the scan of the previous bones is skipped.
    /// </summary>
    public DFCFXPositionType lastFXPosition = DFCFXPositionType.NONO;

    //——————————————————攻防BUFF 由服务器下发---------------------------
    //当前存在的BUFF
    [SerializeField]
    List<DFCBUFFWrapper> allBuffWrappersBak_ = new List<DFCBUFFWrapper>();

    //BUFF查询字典
    Dictionary<string, List<DFCBUFFWrapper>> buffDic_ = new Dictionary<string, List<DFCBUFFWrapper>>();

    //当前存在的BUFF
    [SerializeField]
    List<DFCBUFFWrapper> allBuffWrappers_ = new List<DFCBUFFWrapper>();

    //BUFF查询字典
    Dictionary<string, List<DFCBUFFWrapper>> preBuffDic_ = new Dictionary<string, List<DFCBUFFWrapper>>();

    // 随机数组
    private float[] randomEnergyPers = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };

    /// <summary>
    /// 返代码 区域进攻顺序自动选择前锋
    /// </summary>
    public int AttackScopeAISameCount = -99;
    public int AttackScopeAISortNumber = -99;
    /// <summary>
    /// 返代码 防守顺序自动选择第一防守队员
    /// </summary>
    public int IdleDefenseAISameCount = -99;
    public int IdleDefenseAISortNumber = -99;
    /// <summary>
    /// The spot PRIVORAIdleDefenseAI is moving this baller to; it is kept between frames of that AI.
    /// </summary>
    public Vector3 newPosition;
    /// <summary>
    /// Set by the dribbling AIs while the baller dribbles the ordinary way.
    /// </summary>
    public bool isNormalDribbling;
    /// <summary>
    /// The AI a baller goes back to after a training drill has driven it; the drills clear it when
    /// they reset.
    /// </summary>
    public DFCAI<PRIVORABaller> backState;
    /// <summary>
    /// The baller's card as the match service has it in the lineup; null when the match does not
    /// come from that service.
    /// </summary>
    public CardModel cardModel;

    /// <summary>
    /// Reads straight through cardModel, so cardModel must be set before this is used; when the
    /// match does not come from the match service, cardModel is null and reading this throws
    /// NullReferenceException.
    /// </summary>
    public CardModel.Skill[] cardSkills
    {
        get { return cardModel.skills; }
    }

    List<int> teamSkillIds = new List<int>();

    /// <summary>
    /// osa, osb and osc forward to PRIVORACharacter's Init_Start, OnAnimatorIK and UpdateAnimator;
    /// the base keyword reaches the base version even where this class overrides the method.
    /// </summary>
    public void osa()
    {
        base.Init_Start();
    }
    public void osb(int layerIndex)
    {
        // The layer index is passed through unchanged, so callers must pass the index of the
        // animator layer being processed.
        base.OnAnimatorIK(layerIndex);
    }
    public void osc()
    {
        base.UpdateAnimator();
    }

    /// <summary>
    /// 当前重要配置传递的移动向量
    /// </summary>
    Vector3 moveDelta_ = Vector3.zero;

    /// <summary>
    /// 当前逻辑Update的Move向量 移动目标
    /// </summary>
    Vector3 moveTarget_ = new Vector3(-999, -999, -999);

    /// <summary>
    /// 转身到位
    /// </summary>
    Vector3 bodyLookTarget_ = Vector3.zero;
    public Vector3 triggerPosition = Vector3.zero;
    
    bool isCanCatchUp_ = true;
    public bool aiBreakThrough = true;

    /// <summary>
    /// 控球AI可接触所有不同队的球员预
    /// </summary>
    List<PRIVORABaller> spotOtherTeamBallers = new List<PRIVORABaller>();

    /// <summary>
    /// 检测本方防守区域禁区内人数
    /// </summary>
    List<PRIVORABaller> checkRestrictedAreaSpotBallers = new List<PRIVORABaller>();

    //回来站位的防守球员
    List<PRIVORABaller> getBackBlocksAllBallers = new List<PRIVORABaller>();

    List<int> myTempList = new List<int>();

    List<int> myRandomList = new List<int>();

    //右边球门
    Vector3[] savePointVectorsNormalLeft = new Vector3[]
    {
        new Vector3(0,0.111f,0.2f),
        new Vector3(0,1.1328f,0.42f),
        new Vector3(0,2.4f,0.1f),
        new Vector3(-1.116f,0.111f,0.446f),
        new Vector3(-0.81f,1.1f,0.6f),
        new Vector3(-1.11f,1.825f,0.69f),
        new Vector3(-2.089f,0.306f,0.789f),
        new Vector3(-2.316f,0.872f,0.764f),
        new Vector3(-1.99f,2.007f,0.648f),
    };

    //左边球门
    Vector3[] savePointVectorsNormalRight = new Vector3[]
    {
        new Vector3(0,0.111f,0.2f),
        new Vector3(0,1.1328f,0.42f),
        new Vector3(0,2.4f,0.1f),
        new Vector3(1.116f,0.111f,0.446f),
        new Vector3(0.81f,1.1f,0.6f),
        new Vector3(1.11f,1.825f,0.69f),
        new Vector3(2.089f,0.306f,0.789f),
        new Vector3(2.316f,0.872f,0.764f),
        new Vector3(1.99f,2.007f,0.648f),
    };

    /// <summary>
    /// The last three entries of savePointVectorsNormalRight, the far bottom, middle and top spots,
    /// in the same order as saveAnimatorParamsErrorPostion; an index taken from one table is only
    /// valid in the tables of the same length.
    /// </summary>
    Vector3[] savePointVectorsErrorPostionRight = new Vector3[]
    {
        new Vector3(2.089f,0.306f,0.789f),
        new Vector3(2.316f,0.872f,0.764f),
        new Vector3(1.99f,2.007f,0.648f),
    };

    /// <summary>
    /// Mirror of the right-hand table with x negated, e.g. 2.089 becomes -2.089, matching the last
    /// three entries of savePointVectorsNormalLeft.
    /// </summary>
    Vector3[] savePointVectorsErrorPostionLeft = new Vector3[]
    {     
        new Vector3(-2.089f,0.306f,0.789f),
        new Vector3(-2.316f,0.872f,0.764f),       
        new Vector3(-1.99f,2.007f,0.648f),
    };

    // 开球球员追球速度参数
    private PRIVORAAnimatorParam[] saveAnimatorParamsNormal = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallBottom,
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallMiddle,
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallTop,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallBottom,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallMiddle,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallTop,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallBottom,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallMiddle,
        
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallTop,
    };

    // 开球球员追球动画速度
    private PRIVORAAnimatorParam[] saveAnimatorParamsNormalSpeed = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallBottomSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallMiddleSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFaceSaveBallTopSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallBottomSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallMiddleSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallMidFarSaveBallTopSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallBottomSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallMiddleSpeed,
        
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallTopSpeed,
    };

    // 开球球员追球速度参数 --- 失位
    private PRIVORAAnimatorParam[] saveAnimatorParamsErrorPostion = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallBottom,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallMiddle,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallTop,
    };

    // 开球球员追球动画速度  --- 失位
    private PRIVORAAnimatorParam[] saveAnimatorParamsErrorPostionSpeed = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallBottomSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallMiddleSpeed,
        PRIVORAAnimatorParam.SaveKineticShootBallFarSaveBallTopSpeed,
    };

    //右边球门
    Vector3[] pushPointVectorsNormalLeft = new Vector3[]
    {        
        new Vector3(-0.05f,2.115f,0.442f),
        new Vector3(-0.09f,2.1f,0.7f),
        new Vector3(-1.116f,0.111f,0.446f),
        new Vector3(-0.81f,1.1f,0.6f),
        new Vector3(-1.11f,1.825f,0.69f),
        new Vector3(-2.089f,0.306f,0.789f),
        new Vector3(-2.316f,0.872f,0.764f),
        new Vector3(-1.99f,2.007f,0.648f),
    };

    //左边球门
    Vector3[] pushPointVectorsNormalRight = new Vector3[]
    {        
        new Vector3(0.05f,2.115f,0.442f),
        new Vector3(0.09f,2.1f,0.7f),
        new Vector3(1.116f,0.111f,0.446f),
        new Vector3(0.81f,1.1f,0.6f),
        new Vector3(1.11f,1.825f,0.69f),
        new Vector3(2.089f,0.306f,0.789f),
        new Vector3(2.316f,0.872f,0.764f),
        new Vector3(1.99f,2.007f,0.648f),
    };

    // 开球球员追球速度参数
    private PRIVORAAnimatorParam[] pushAnimatorParamsNormal = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.PushKineticShootBallFaceAttackHands,
        PRIVORAAnimatorParam.PushKineticShootBallFaceTop,

        PRIVORAAnimatorParam.PushKineticShootBallMidFarBottom,
        PRIVORAAnimatorParam.PushKineticShootBallMidFarMid,
        PRIVORAAnimatorParam.PushKineticShootBallMidFarTop,

        PRIVORAAnimatorParam.PushKineticShootBallFarBottom,
        PRIVORAAnimatorParam.PushKineticShootBallFarMid,
        PRIVORAAnimatorParam.PushKineticShootBallFarTop,
    };

    // 开球球员追球动画速度
    private PRIVORAAnimatorParam[] pushAnimatorParamsNormalSpeed = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.PushKineticShootBallFaceAttackHandsSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallFaceTopSpeed,

        PRIVORAAnimatorParam.PushKineticShootBallMidFarBottomSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallMidFarMidSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallMidFarTopSpeed,

        PRIVORAAnimatorParam.PushKineticShootBallFarBottomSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallFarMidSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallFarTopSpeed,
    };

    //左边球门
    Vector3[] pushPointVectorsErrorPostionRight = new Vector3[]
    {       
        new Vector3(2.089f,0.306f,0.789f),
        new Vector3(2.316f,0.872f,0.764f),
        new Vector3(1.99f,2.007f,0.648f),
    };

    //右边球门
    Vector3[] pushPointVectorsErrorPostionLeft = new Vector3[]
    {
        new Vector3(-2.089f,0.306f,0.789f),
        new Vector3(-2.316f,0.872f,0.764f),        
        new Vector3(-1.99f,2.007f,0.648f),
    };

    // 开球球员追球速度参数  --- 失位
    private PRIVORAAnimatorParam[] pushAnimatorParamsErrorPostion = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.PushKineticShootBallFarBottom,
        PRIVORAAnimatorParam.PushKineticShootBallFarMid,
        PRIVORAAnimatorParam.PushKineticShootBallFarTop,
    };

    // 开球球员追球动画速度   --- 失位
    private PRIVORAAnimatorParam[] pushAnimatorParamsErrorPostionSpeed = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.PushKineticShootBallFarBottomSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallFarMidSpeed,
        PRIVORAAnimatorParam.PushKineticShootBallFarTopSpeed,
    };

    // 开球球员进球 --- 偏移 
    // 0,1 --- 导演设置
    // 2 --- 玩家控制   
    private PRIVORAAnimatorParam[] goalAnimatorParamsNormal = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.FarSaveBallBottomMiss,
        PRIVORAAnimatorParam.FarSaveBallMiddleMiss,
        PRIVORAAnimatorParam.FarSaveBallTopMiss,
    };

    // 开球球员没有追到/没有扑到 
    // 0 --- (改为直接用4强制扑到对面的头上,鱼跃头顶)
    // 1,2,3 --- 导演设置
    // 4 --- 玩家控制   
    private PRIVORAAnimatorParam[] unSaveAnimatorParamsNormal = new PRIVORAAnimatorParam[]
    {
        PRIVORAAnimatorParam.FaceSaveBallTopMiss,
        PRIVORAAnimatorParam.FarSaveBallBottomMiss,
        PRIVORAAnimatorParam.FarSaveBallMiddleMiss,
        PRIVORAAnimatorParam.FarSaveBallTopMiss,
    };

    public bool isFlash = true;
    public int cutBloodGKBallerCount = 5;
    float footIKFactor = 1;
    Vector3 onAnimatorMoveV = Vector3.zero;
    Vector3 onAnimatorMoveV1 = Vector3.zero;
    Vector3 onAnimatorMoveV2 = Vector3.zero;
    public float DribblingTurnTimeLimit = 3;
    public float LastPassBallTimeLimit = 2;

    /// <summary>
    /// Shows a card skill's effect on currentBaller. Its only yield is a yield break, so once
    /// started it runs to the end within the StartCoroutine call. The effect position comes from
    /// the baller's own first data skill, while the prefab id comes from cardSkill.
    /// </summary>
    IEnumerator onReturnBaller(PRIVORABaller currentBaller, PRIVORACardSkill cardSkill)
    {
        // A null baller ends the coroutine before anything loads; cardSkill is not checked, so it
        // must be non-null.
        if (currentBaller == null) { yield break; }
        string assetId = cardSkill.fxId.ToString();
        // Uses skills[0] of the baller's data, so data.skills needs at least one entry. The int is
        // cast without a range check, so a value matching none of the listed positions reaches the
        // final else branch and uses the root transform.
        DFCFXPositionType type = (DFCFXPositionType)currentBaller.data.skills[0].fxPosition;
        Transform fxParent = currentBaller.transform;
        Transform secondFxParent = null;
        // Path is the skill effect folder plus the id, e.g. fxId 1203 gives
        // ".../PRIVORASkill/1203"; whatever the load returns, null included, overwrites
        // currentBaller.SkillFXBigObj.
        currentBaller.SkillFXBigObj = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORASkill/" + assetId);
        GameObject fx = currentBaller.SkillFXBigObj;
        // Goes on when the prefab loaded, or for streamer effects, which attach no prefab. A
        // failed load for any other position does nothing, and lastFXPosition then keeps its old
        // value.
        if (fx != null || type == DFCFXPositionType.streamerEffects)
        {
            // With a previous position recorded, resolves the bones that position used on
            // currentBaller. Both-hand, both-foot and both-low-leg give a left and right pair,
            // streamerEffects gives none, and any other value falls back to the root transform.
            if (lastFXPosition != DFCFXPositionType.NONO)
            {
                Transform lastTransform = null;
                Transform lastTransform2 = null;
                if (lastFXPosition == DFCFXPositionType.bodyTranform)
                {
                    lastTransform = currentBaller.bodyTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.currentPosition)
                {
                    lastTransform = currentBaller.transform;
                }
                else if (lastFXPosition == DFCFXPositionType.headTranform)
                {
                    lastTransform = currentBaller.headTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftFootTransform)
                {
                    lastTransform = currentBaller.leftFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftHandTransform)
                {
                    lastTransform = currentBaller.leftHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.leftLowLegTranform)
                {
                    lastTransform = currentBaller.leftLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.pelvis)
                {
                    lastTransform = currentBaller.pelvis;
                }
                else if (lastFXPosition == DFCFXPositionType.rightFootTransform)
                {
                    lastTransform = currentBaller.rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightHandTransform)
                {
                    lastTransform = currentBaller.rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.mouth)
                {
                    lastTransform = currentBaller.ballMouthranform;
                }
                else if (lastFXPosition == DFCFXPositionType.rightLowLegTranform)
                {
                    lastTransform = currentBaller.rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothHandTransform)
                {
                    lastTransform = currentBaller.leftHandTransform;
                    lastTransform2 = currentBaller.rightHandTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothFootTransform)
                {
                    lastTransform = currentBaller.leftFootTransform;
                    lastTransform2 = currentBaller.rightFootTransform;
                }
                else if (lastFXPosition == DFCFXPositionType.bothLowLegTransform)
                {
                    lastTransform = currentBaller.leftLowLegTranform;
                    lastTransform2 = currentBaller.rightLowLegTranform;
                }
                else if (lastFXPosition == DFCFXPositionType.streamerEffects)
                {
                    lastTransform = null;
                    lastTransform2 = null;
                }
                else
                {
                    lastTransform = currentBaller.transform;
                }

                // Only direct children of each resolved bone are visited, since GetChild does not
                // descend further.
                if (lastTransform != null)
                {
                    // length is read once at the start, and the index < childCount check inside
                    // stops reads past the end if children are removed during the loop.
                    for (int index = 0, length = lastTransform.childCount; index < length; ++index)
                    {
                        if (index < lastTransform.childCount)
                        {
                            Transform childTransform = lastTransform.GetChild(index);
                            if (childTransform != null)
                            {
                                if (childTransform.CompareTag(Buff_Skill_Tag))
                                {

                                }
                            }
                        }
                    }
                }
                // Second bone of a paired position, scanned the same way as the first.
                if (lastTransform2 != null)
                {
                    for (int index = 0, length = lastTransform2.childCount; index < length; ++index)
                    {
                        if (index < lastTransform2.childCount)
                        {
                            Transform childTransform = lastTransform2.GetChild(index);
                            if (childTransform != null)
                            {                               
                                if (childTransform.CompareTag(Buff_Skill_Tag))
                                {

                                }
                            }
                        }
                    }
                }
            }

            // Same mapping for the new position. The first bone gets one effect copy, and for
            // paired positions the right-side bone in secondFxParent gets another.
            if (type == DFCFXPositionType.bodyTranform)
            {
                fxParent = currentBaller.bodyTranform;
            }
            else if (type == DFCFXPositionType.currentPosition)
            {
                fxParent = currentBaller.transform;
            }
            else if (type == DFCFXPositionType.headTranform)
            {
                fxParent = currentBaller.headTranform;
            }
            else if (type == DFCFXPositionType.leftFootTransform)
            {
                fxParent = currentBaller.leftFootTransform;
            }
            else if (type == DFCFXPositionType.leftHandTransform)
            {
                fxParent = currentBaller.leftHandTransform;
            }
            else if (type == DFCFXPositionType.leftLowLegTranform)
            {
                fxParent = currentBaller.leftLowLegTranform;
            }
            else if (type == DFCFXPositionType.pelvis)
            {
                fxParent = currentBaller.pelvis;
            }
            else if (type == DFCFXPositionType.rightFootTransform)
            {
                fxParent = currentBaller.rightFootTransform;
            }
            else if (type == DFCFXPositionType.rightHandTransform)
            {
                fxParent = currentBaller.rightHandTransform;
            }
            else if (type == DFCFXPositionType.rightLowLegTranform)
            {
                fxParent = currentBaller.rightLowLegTranform;
            }
            else if (type == DFCFXPositionType.mouth)
            {
                fxParent = currentBaller.ballMouthranform;
            }
            else if (type == DFCFXPositionType.bothHandTransform)
            {
                fxParent = currentBaller.leftHandTransform;
                secondFxParent = currentBaller.rightHandTransform;
            }
            else if (type == DFCFXPositionType.bothFootTransform)
            {
                fxParent = currentBaller.leftFootTransform;
                secondFxParent = currentBaller.rightFootTransform;
            }
            else if (type == DFCFXPositionType.bothLowLegTransform)
            {
                fxParent = currentBaller.leftLowLegTranform;
                secondFxParent = currentBaller.rightLowLegTranform;
            }
            else if (type == DFCFXPositionType.streamerEffects)
            {
                fxParent = null;
                secondFxParent = null;
                // No prefab is attached for streamer effects; the id string alone is handed to
                // changeSkinnedMeshMaterial as the material path, with 5 as its second argument.
                var material_Path = $"{assetId}";
                currentBaller.changeSkinnedMeshMaterial(material_Path, 5);
            }
            else
            {
                fxParent = currentBaller.transform;
            }
            // Recorded before the copies are made, so the next call scans this position's bones;
            // after streamerEffects that scan resolves no bones.
            lastFXPosition = type;
            if (fxParent != null)
            {
                // SetParent with worldPositionStays false keeps the prefab's local position,
                // rotation and scale, so its authored offset applies relative to the bone.
                GameObject currentFX = GameObject.Instantiate(fx);
                currentFX.transform.SetParent(fxParent, false);
                // DFCFXAutoTime is searched for through UIDFCExtend's helper and started only when
                // found; a copy without it stays as instantiated.
                DFCFXAutoTime fxTimer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(currentFX.transform);
                if (fxTimer != null)
                {
                    fxTimer.Init_Start();
                }
            }

            // Second copy for the paired positions, set up exactly like the first.
            if (secondFxParent != null)
            {
                GameObject currentFX = GameObject.Instantiate(fx);
                currentFX.transform.SetParent(secondFxParent, false);
                DFCFXAutoTime secondFxTimer = UIDFCExtend.PRIVORAGetAnyComponent<DFCFXAutoTime>(currentFX.transform);
                if (secondFxTimer != null)
                {
                    secondFxTimer.Init_Start();
                }
            }
        }
    }
}
