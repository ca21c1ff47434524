/*
 * Computes chance-based outcomes for match actions (shot distance, pass interception, steals,
 * slide tackles and fouls) from each baller's revised stats and percent bonuses, and deducts
 * energy after contests. Steal and slide tackle share one formula: each teammate within 3 units of
 * the holder adds a quarter of its tackle, and the main defender adds all of its own, each scaled
 * by getAng's facing factor. That sum is divided by the holder's dribbling and halved, then scaled
 * by skill bonuses and a yellow-card penalty. Geometry helpers move points between world space and
 * a frame built on a throwaway GameObject, and find points on XZ lines and circles. Two coroutines
 * run a callback around the splash overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;


/// <summary>
/// this is the master logic for the game, it includes how the game run,
/// in this section we calcualte all the points values properly, cast all the logic together for the game
/// also basic Api are saved here, some basic atomic functions caling 
/// </summary>
public partial class PRIVORACoreGameManager : MonoBehaviour,IDFCFixedUpdateDispatcher
{
    public readonly int BALLER_COUNT = 22;
    //默认无效坐标
    public Vector3 unTouchVector = new Vector3(999,999,999);
    /// <summary>
    /// Starts equal to unTouchVector, so the selected target reads as unset until something assigns
    /// it.
    /// </summary>
    public Vector3 currentTouchSelectedTargetPosition = new Vector3(999,999,999);
    private List<PRIVORABaller> tmpballers = new List<PRIVORABaller>();

    public List<PRIVORABallerName> nameList_ = new List<PRIVORABallerName>();

    //球员jumping 动效管理器
    public int celbrateIndex = -1;
    /// <summary>
    /// Range only limits the Inspector slider; assignments from code are not clamped to 1 to 4.
    /// </summary>
    [SerializeField]
    [Range(1f, 4f)]
    public float gravityMultiplier = 2f;
    [SerializeField]
    [Range(0.1f, 4f)]
    public float moveSpeedMultiplier = 1f;
    [SerializeField]
    [Range(0.1f, 4f)]
    public float animSpeedMultiplier = 1f;
    [SerializeField]
    public PRIVORAPlayMode playMode = PRIVORAPlayMode.PRIVORAAutoPlay;
    [SerializeField]
    public bool playerDefense = true;

    [SerializeField]
    public List<float> matchScoreTimeTeamA = new List<float>();
    [SerializeField]
    public List<float> matchScoreTimeTeamB = new List<float>();

    float showShootFailedTime = 0.3f;
    float showZhanShuTime = 1.0f;
    float fetterGuideDelayTime = 0.2f;
    private float fetterGuideTime = 2f;

    public bool canPress = true;
    public bool canPressShoot = true;
    public bool canPressSkillShoot = true;

    public float ShootCountDownTime = 2;
    public float SideTackleCountDownTime = 2;
    public float StealCountDownTime = 1.0f;

    List<PRIVORABaller> displayFreeKickAllBallersFormationDefenceTeamOtherBallers
        = new List<PRIVORABaller>();
    List<PRIVORABaller> displayFreeKickAllBallersFormationDefenceWalls
        = new List<PRIVORABaller>();

    public Vector3 defaultVec3 = new Vector3(0, 0, 0);
    /// <summary>
    /// Holds the eleven indices 0 to 10.
    /// </summary>
    private int[] randoMoodIndex = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    private int chestingRandomIndex = 1;
    private Vector3 defensingGoalmouthCenterPoint = Vector3.zero;
    private List<Transform> bgMonoBehaviours = new List<Transform>();
    private List<bool> mySettings = new List<bool>();
    private List<PRIVORABaller> getBuffBallersList = new List<PRIVORABaller>();
    private List<PRIVORABaller> noneOffLineBallers = new List<PRIVORABaller>();
    private List<PRIVORABaller> canPassBallers = new List<PRIVORABaller>();

    /// <summary>
    /// Static, so one value is shared by every manager instance rather than kept per manager.
    /// </summary>
    public static PRIVORAMatchType currentMatchType = PRIVORAMatchType.Carrer;

    /// <summary>
    /// 根据概率射门
    /// </summary>
    /// <returns>The distanse by expression2.</returns>
    /// <param name="baller">射球的小球</param>
    /// <param name="rate">概率</param>
    public float getDistanseByExpression2(PRIVORABaller baller, float rate)
    {
        // The shot distance is a lerp between a short end (standardDis + shootDistanse*standardRate) and a long end (yourDis
        // + shootDistanse*yourRate). Both ends add the same flat additions, so those shift the range
        // without widening it. The weight is rate plus the skill accuracy percent. Example:
        // shootDistanse 1000 with no additions gives the range 14 to 24.9, and rate 0.5 gives 14 +
        // 10.9*0.5 = 19.45. A weight above 1 goes past the long end.
        float standardDis = 12;
        float standardRate = 0.002f;
        float yourDis = 22;
        float yourRate = 0.0029f;
        // No clamp is applied, so a negative weight gives a distance below the short end, just as
        // a weight above 1 goes past the long end.
        return (((yourDis + baller.dataTempRevise.shootDistanse * yourRate + baller.dataTemp.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition) -
                (standardDis + baller.dataTempRevise.shootDistanse * standardRate + baller.dataTemp.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition)) *
                ((rate) + baller.dataTemp.skillAdditionalAccuracyPer / 100f)) + (standardDis + baller.dataTempRevise.shootDistanse * standardRate +
                baller.dataTemp.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition);
    }

    /// <summary>
    /// Plain pass-through to shootButtonColor_, with no checks or side effects.
    /// </summary>
    public PRIVORAShootButtonColors shootButtonColor {
        get {
            return shootButtonColor_;
        }

        set {
            shootButtonColor_ = value;
        }
    }

    /// <summary>
    /// 传球成功概率
    /// </summary>
    /// <returns>The success rate.</returns>
    /// <param name="attackBaller">Attack baller.</param>
    /// <param name="defenseBaller">Defense baller.</param>
    /// <param name="corePersionBaller">Core persion baller.</param>
    public float SpotSuccessRate(PRIVORABaller attackBaller, PRIVORABaller defenseBaller, PRIVORABaller corePersionBaller)
    {
        // The percent stats are stored as whole numbers, so 20 becomes 0.2.
        float interceptPer = defenseBaller.data.interceptPer / 100f;
        float passballPer = attackBaller.data.passballPer / 100f;
        // Equal spot and passBall give 0.5 at this step.
        float rate = (defenseBaller.dataRevise.spot / attackBaller.dataRevise.passBall) / 2f;
        // Example: a base of 0.5 with interceptPer 20 and passballPer 0 gives 0.5 * 1.2 = 0.6. The
        // result is not clamped and can go above 1.
        rate = rate * (1f + interceptPer) / (1 + passballPer);
        // A goalkeeper passer discards the computed value and always gets a fixed 0.2.
        if(attackBaller.formationPosInfo.cardPosition == PRIVORACardPostion.GK){
            rate = 0.2f;
        }
        return rate;
    }
    /// <summary>
    /// Same formula as SpotSuccessRate, but with no goalkeeper override.
    /// </summary>
    public float HeadSpotSuccessRate(PRIVORABaller passBaller, PRIVORABaller defenseBaller, PRIVORABaller corePersionBaller)
    {
        float interceptPer = defenseBaller.data.interceptPer / 100f;
        float passballPer = passBaller.data.passballPer / 100f;
        float rate = (defenseBaller.dataRevise.spot / passBaller.dataRevise.passBall) / 2f;
        rate = rate * (1f + interceptPer) / (1 + passballPer);
        return rate;
    }
  /// <summary>
    /// 抢断成功概率
    /// </summary>
  public float StealTackleSuccessRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller)
    {
        // A local flag that stays false, so the Debug.Log tracing below runs only if it is set to
        // true here.
        bool isPrint = false;
        float sumCoreTackle = 0;
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            PRIVORABaller coDefender = currentBaller.team.ballers[i];
            // Skipping the main defender keeps it out of the helper sum, because it is counted
            // separately at full weight below.
            if (coDefender != currentBaller)
            {
                // Distance is measured from each teammate to the holder, not to the main defender.
                if (currentBaller.disBetweenTwoPoints(coDefender.transform.position , lastHoldingBaller.transform.position) <= 3.0f)
                {
                    sumCoreTackle += coDefender.dataRevise.tackle * getAng(lastHoldingBaller, coDefender);
                    if (isPrint)
                    {
                        Debug.Log("协防人:" + coDefender.name + ":" + coDefender.dataRevise.tackle);
                        Debug.Log("协防人:" + coDefender.name + ":角度:" + getAng(lastHoldingBaller, coDefender));
                        Debug.Log("协防人:" + coDefender.name + ":" + coDefender.dataRevise.tackle * getAng(lastHoldingBaller, coDefender));
                    }
                }   
            }
        }
        if (isPrint)
        {
            Debug.Log("主盯防人" + currentBaller.data.name + "抢断值 tackle： " + currentBaller.dataRevise.tackle);
            Debug.Log("进攻方 " + lastHoldingBaller.data.name + " dribbling： " + lastHoldingBaller.dataRevise.dribbling);
            Debug.Log("协防人sumCoreTackle：" + sumCoreTackle);
        }
        float angC = getAng(lastHoldingBaller, currentBaller);
        float bestDefenceBallerTackle = currentBaller.dataRevise.tackle * angC;
        float skillStealsRate = currentBaller.data.skillStealsPer / 100f;
        float skillPassRate = lastHoldingBaller.data.skillPassPer / 100f;
        // Example: main tackle 80 facing front (factor 1.0), one helper of tackle 60 at the side
        // (0.7, so 42, then a quarter gives 10.5), and dribbling 90 give (80 + 10.5) / 90 / 2 ≈
        // 0.503.
        float rate = (bestDefenceBallerTackle + 0.25f * sumCoreTackle) / lastHoldingBaller.dataRevise.dribbling / 2f;
        //抢断成功率加成
        float rateP = rate * (1f + skillStealsRate) / (1 + skillPassRate);
        // A booked main defender keeps 70% of the chance, so 0.5 drops to 0.35.
        if (currentBaller.team.isHasYellowCard(currentBaller))
        {
            rateP *= 0.7f;
        }
        if (isPrint)
        {
            Debug.Log("主盯防人角度衰減 angC： " + angC);
            Debug.Log("主盯防人抢断值*角度衰減 bestDefenceBallerTackle： " + bestDefenceBallerTackle);
            Debug.Log("技能抢断成功率加成 skillStealsRate： " + skillStealsRate);
            Debug.Log("持球人的过人成功率加成 skillPassRate： " + skillPassRate);
            Debug.Log("(主盯防人抢断值*角度衰減＋0.5*@sum(副防守人的抢断值*角度衰減))/ 进攻方的带球值/2： " + rate);
            Debug.Log("抢断成功概率： " + rateP);
        }
        return rateP;
    }

    private float getAng(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        // The position is expressed in the holder's local frame, so x and z are measured against
        // the direction the holder faces.
        Vector3 dir = lastHoldingBaller.transform.InverseTransformPoint(currentBaller.transform.position);
        // Atan2(x, z) is 0 straight ahead and ±180 behind. Taking the absolute value folds left
        // and right together.
        float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        angle = Mathf.Abs(angle);
        float ang = 100;
        // Under 60° gives a factor of 1.0 and between 60° and 120° gives 0.7; anything else gives
        // 0.3. A defender in front of the holder counts in full, and one behind counts 30%.
        if (angle < 60)
        {
            ang = 100;
        }
        else if(angle > 60 && angle < 120)
        {
            ang = 70;
        }
        else
        {
            ang = 30;
        }
        return ang / 100f;
    }

    /// <summary>
    /// 铲球成功概率
    /// </summary>
    /// <returns><c>true</c>, if tackle success rate was sided, <c>false</c> otherwise.</returns>
    /// <param name="currentBaller">Current baller.</param>
    /// <param name="lastHoldingBaller">Last holding baller.</param>
    /// <param name="isUseAng">If set to <c>true</c> is use ang.</param>
    /// <param name="rand">Rand.</param>
    public bool SideTackleSuccessRate(PRIVORABaller currentBaller, PRIVORABaller lastHoldingBaller, bool isUseAng, float rand)
    {
        // Uses the steal formula with slidePer in place of skillStealsPer, and turns the chance
        // into a yes or no against the rand the caller passes in.
        bool isSided = false;
        bool isPrint = false;

        float sumCoreTackle = 0;
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            PRIVORABaller coDefender = currentBaller.team.ballers[i];
            if (coDefender != currentBaller)
            {
                if (currentBaller.disBetweenTwoPoints(coDefender.transform.position, lastHoldingBaller.transform.position) <= 3.0f)
                {
                    sumCoreTackle += coDefender.dataRevise.tackle * getAng(lastHoldingBaller, coDefender);
                    if (isPrint)
                    {
                        Debug.Log("协防人:" + coDefender.name + ":" + coDefender.dataRevise.tackle);
                        Debug.Log("协防人:" + coDefender.name + ":角度:" + getAng(lastHoldingBaller, coDefender));
                        Debug.Log("协防人:" + coDefender.name + ":" + coDefender.dataRevise.tackle * getAng(lastHoldingBaller, coDefender));
                    }
                }
            }
        }
        if (isPrint)
        {
            Debug.Log("主盯防人： " + currentBaller.data.name);
            Debug.Log("进攻方： " + lastHoldingBaller.data.name);
            Debug.Log("主盯防人铲球值 tackle： " + currentBaller.dataRevise.tackle);
            Debug.Log("进攻方 dribbling： " + lastHoldingBaller.dataRevise.dribbling);
            Debug.Log("协防人sumCoreTackle：" + sumCoreTackle);
        }
        float angC = getAng(lastHoldingBaller, currentBaller);
        // With isUseAng false, only the main defender is treated as facing the holder head-on;
        // helpers stay weighted by their angle.
        if (!isUseAng)
        {
            angC = 1;
        }
        float bestDefenceBallerTackle = currentBaller.dataRevise.tackle * angC * 1;

        float skillSlideRate = currentBaller.data.slidePer / 100f;
        float skillPassRate = lastHoldingBaller.data.skillPassPer / 100f;
        float rate = (bestDefenceBallerTackle + 0.25f * sumCoreTackle) / lastHoldingBaller.dataRevise.dribbling / 2f;
        //铲球成功率加成
        float rateP = rate * (1 + skillSlideRate) / (1 + skillPassRate);
        
        if (currentBaller.team.isHasYellowCard(currentBaller))
        {
            rateP *= 0.7f;
        }
        if (isPrint)
        {
            Debug.Log("主盯防人角度衰減 angC： " + angC);
            Debug.Log("主盯防人抢断值*角度衰減 bestDefenceBallerTackle： " + bestDefenceBallerTackle);
            Debug.Log("技能抢断成功率加成 skillStealsRate： " + skillSlideRate);
            Debug.Log("持球人的过人成功率加成 skillPassRate： " + skillPassRate);
            Debug.Log("(主盯防人抢断值*角度衰減＋0.5*@sum(副防守人的抢断值*角度衰減))/ 进攻方的带球值/2： " + rate);
            Debug.Log("铲球成功概率： " + rateP);
        }

        // The check is strict: with rateP 0.4, rand 0.39 succeeds and rand 0.4 fails.
        if (rand < rateP)
        {
            isSided = true;
        }
        if (isPrint)
        {
            Debug.Log("随机数： " + rand);
        }
        if (isPrint)
        {
            if (isSided)
            {
                Debug.Log(currentBaller.data.name + " <color=yellow> 铲球成功!</color>");
            }
            else
            {
                Debug.Log(currentBaller.data.name + " <color=red> 铲球失败!</color>");
            }
        }
        return isSided;
    }

    /// <summary>
    /// 犯规概率计算
    /// </summary>
    /// <returns>The rate.</returns>
    /// <param name="currentBaller">Current baller.</param>
    /// <param name="lastHoldingBaller">Last holding baller.</param>
    /// <param name="animTarget">Anim target.</param>
    public float FaultRate(PRIVORABaller currentBaller,PRIVORABaller lastHoldingBaller, Vector3 animTarget)
    {
        // The angle compares the holder-to-target and defender-to-target directions: a small angle
        // means both approach the target from the same side, and that gives the higher base rate.
        float rate = 0.0f;
        float angle1 = 5.0f;
        float angle2 = 30.0f;
        float angle3 = 120.0f;
        float angle4 = 160.0f;
        float angle5 = 180.0f;
        float rateUpToAngle1 = 0.8f;
        float rateUpToAngle2 = 0.5f;
        float rateUpToAngle3 = 0.35f;
        float rateUpToAngle4 = 0.25f;
        float rateUpToAngle5 = 0.15f;
        Vector3 holderToTarget = animTarget - lastHoldingBaller.transform.position;
        Vector3 defenderToTarget = animTarget - currentBaller.transform.position;
        float angle = Vector3.Angle(holderToTarget, defenderToTarget);
        // Vector3.Angle returns 0 to 180, so exactly one band matches: ≤5° gives 0.8, up to 30°
        // gives 0.5, up to 120° gives 0.35, up to 160° gives 0.25, and up to 180° gives 0.15.
        if (angle > angle4 && angle <= angle5)
        {
            rate = rateUpToAngle5;
        }
        else if (angle > angle3 && angle <= angle4)
        {
            rate = rateUpToAngle4;
        }
        else if (angle > angle2 && angle <= angle3)
        {
            rate = rateUpToAngle3;
        }
        else if (angle > angle1 && angle <= angle2)
        {
            rate = rateUpToAngle2;
        }
        else if (angle <= angle1)
        {
            rate = rateUpToAngle1;
        }
        // foulPer is added rather than multiplied, so foulPer 10 turns 0.35 into 0.45. The sum is
        // not capped at 1.
        rate += currentBaller.data.foulPer / 100f;
        return rate;
    }

    /// <summary>
    /// 扣除体力
    /// </summary>
    /// <param name="lastHoldingBaller">Last holding baller.</param>
    /// <param name="currentBaller">Current baller.</param>
    public void ConsumeEnergy(PRIVORABaller lastHoldingBaller, PRIVORABaller currentBaller)
    {
        // A flat 15% of the defender's maximum hp, so hpMaxValue 100 costs 15. Only currentBaller
        // is charged.
        float perEnergy = 0.15f;
        float cost = currentBaller.hpMaxValue * perEnergy;
        currentBaller.consumeEnergy(cost, true);
    }

    /// <summary>
    /// 持续消耗体力点，消耗比例=球员体力回复提升/100*球员现有体力+球员体力减少值
    /// </summary>
    /// <param name="attackBaller">Attack baller.</param>
    public void consumeExtEnergy(PRIVORABaller attackBaller)
    {
        // Example: energyAddPer 10 and energy 80 give 8, and energyDecrease 2 makes the cost 10.
        float cost = attackBaller.data.energyAddPer / 100f * attackBaller.data.energy;
        cost += attackBaller.data.energyDecrease;
        attackBaller.consumeEnergy(cost, true);
    }
         
    /// <summary>
    /// 消耗体力
    /// </summary>
    /// <param name="attackBaller">Attack baller.</param>
    /// <param name="defenderBaller">Defender baller.</param>
    /// <param name="isSkillManHuangPower">If set to <c>true</c> is skill man huang power.</param>
    public void ConsumeEnergyForSteal(PRIVORABaller attackBaller, PRIVORABaller defenderBaller, bool isSkillManHuangPower = false)
    {
        // Only the attacker is checked for null; a null attacker ends the call before any energy
        // is taken.
        if (attackBaller == null)
        {
            return;
        }
        float perEnergy = 0.15f;
        float ownStealTackle = attackBaller.dataRevise.compete;
        float enemyStealTackle = defenderBaller.dataRevise.compete;
        //计算抢断体力消耗
        float baseCost = attackBaller.hpValue * perEnergy;
        float baseCost2 = defenderBaller.hpValue * perEnergy;
        // Each side pays in proportion to the other's compete over its own. Attacker compete 50
        // against defender 100, with defender hp 80, charges the attacker 2 * 12 = 24.
        float cost = enemyStealTackle / ownStealTackle * baseCost2;
        float cost2 = ownStealTackle / enemyStealTackle * baseCost;
        //计算保护
        float maxCost1 = attackBaller.hpMaxValue * 0.2f;
        float maxCost2 = defenderBaller.hpMaxValue * 0.2f;
        if (cost > maxCost1)
        {
            cost = maxCost1;
        }
        if (cost2 > maxCost2)
        {
            cost2 = maxCost2;
        }
        // ConsumeEnergyCoefficient is applied after the cap, so a coefficient above 1 can take the
        // final deduction past 20%.
        attackBaller.consumeEnergy(cost * attackBaller.ConsumeEnergyCoefficient, true);
        // When the skill flag is set, the defender pays nothing.
        if (!isSkillManHuangPower)
        {
            defenderBaller.consumeEnergy(cost2 * defenderBaller.ConsumeEnergyCoefficient, true);
        }
    }

    /// <summary>
    /// 给定坐标位置 获取绝对坐标位置
    /// </summary>
    /// <returns>The game local position.</returns>

    public Vector3 getGameLocalPosition(Transform trans,Vector3 position)
    {
        // The temporary object copies the transform's position and rotation but not its scale. The
        // result is the point relative to trans, with trans's scale ignored.
        GameObject temp = new GameObject()
        {
            name = "tempGameObject" + Time.time, transform =
            {
                position = trans.position,
                rotation = trans.rotation
            }
        };
        Vector3 pos = temp.transform.InverseTransformPoint(position);
        // DestroyImmediate removes the helper object in the same call, so none is left in the
        // scene.
        UnityEngine.Object.DestroyImmediate(temp);
        return pos;
    }

    /// <summary>
    /// 给定相对坐标位置 获取坐标位置
    /// </summary>
    /// <returns>The game world position.</returns>
    public Vector3 getGameWorldPosition(Vector3 initPosition, Vector3 lookAtPosition, Vector3 localPosition)
    {
        // Builds a frame at initPosition facing lookAtPosition. A localPosition of (0,0,2) maps to
        // the point 2 units from initPosition toward lookAtPosition.
        GameObject temp = new GameObject()
        {
            name = "tempGameObject" + Time.time, transform =
            {
                position = initPosition
            }
        };
        temp.transform.LookAt(lookAtPosition);
        Vector3 pos = temp.transform.TransformPoint(localPosition);
        UnityEngine.Object.DestroyImmediate(temp);
        return pos;
    }

    /// <summary>
    /// 查找直线上的某个z值的所在坐标点
    /// </summary>
    /// <returns>The point by z.</returns>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    /// <param name="y">The z coordinate.</param>
    public Vector3 getPointByZ(Vector3 p1, Vector3 p2, float y)
    {
        // Works in the XZ plane. The parameter y is the wanted z value, and the returned y is
        // always 0.
        Vector3 returnVec;
        float x1 = p1.x;
        float x2 = p2.x;
        float y1 = p1.z;
        float y2 = p2.z;
        // When both points share an x, the line runs along z and that x is returned directly.
        if (x1 == x2)
        {
            returnVec = new Vector3(x1, 0, y);
        }
        else
        {
            // k is dz/dx. Example: p1 (0,_,0) and p2 (2,_,4) give k = 2 and b = 0, so z 6 gives x
            // 3.
            float k = (y1 - y2) / (x1 - x2);
            float b = y1 - k * x1;
            float x = (y - b) / k;
            returnVec = new Vector3(x, 0, y);
        }
        return returnVec;
    }

    /// <summary>
    /// 在足球位置产生草屑特效
    /// </summary>
    public void loadGrassFX()
    {
        // Spawns the grass prefab at the ball's current position with no rotation.
        GameObject go = Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORALevel/Glass"), football.transform.position, Quaternion.identity);
        // Init_Start is called only when the spawned prefab carries a DFCFXAutoTime component.
        if (go.gameObject.GetComponent<DFCFXAutoTime>())
        {
            go.gameObject.GetComponent<DFCFXAutoTime>().Init_Start();
        }
    }

    /// <summary>
    /// Plain pass-through to keepIdle_.
    /// </summary>
    public bool keepIdle {
        get {
            return keepIdle_;
        }

        set {
            keepIdle_ = value;
        }
    }

    /// <summary>
    /// 越位线的位置
    /// </summary>
    /// <returns>The out line position.</returns>
    public float getOutLineZ()
    {
        float offSiteLine = currentDefensingTeam.defenseLine.z;
        if (currentDefensingTeam.attackForward.z > 0)
        {
            if (football.transform.position.z < offSiteLine)
            {
                offSiteLine = football.transform.position.z;
            }
        }
        else
        {
            if (football.transform.position.z > offSiteLine)
            {
                offSiteLine = football.transform.position.z;
            }
        }
        return offSiteLine;
    }

    /// <summary>
    /// Keys are strings and values are untyped ArrayLists, so anything read from them must be cast.
    /// </summary>
    public Dictionary<string, System.Collections.ArrayList> gameObjectPool = new Dictionary<string, System.Collections.ArrayList>();
    IEnumerator moveBallerToKickOff(Vector3 kickOffPosition, float defenseWaitTime, System.Action action) {
        // When pvpState is "runasclient", the body is skipped and action never runs.
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
        if (splashObj != null) {
            if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard) {
                splashObj.display();
            }
            // WaitForSeconds uses scaled time, so the action fires about 0.9 s after the splash is
            // shown, and the splash hides 0.9 s after that.
            yield return new WaitForSeconds(0.9f);
            if (action != null)
            {
                action();
            }
            yield return new WaitForSeconds(0.9f);
            splashObj.hide();
        }
        else if (action != null)
        {
            action();
        }
        }
    }
    IEnumerator moveBallerToPosition(Vector3 position, int offsite, float impulse, System.Action action) {
        // Without a splash object, nothing happens here and action is never called.
        if (splashObj != null)
        {
            if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard) {
                splashObj.display();
            }
            float totalTime = 0.0f;
            // Counting unscaledDeltaTime keeps the 0.9 s wait moving even when Time.timeScale is
            // 0.
            while (totalTime < 0.9f) {

                totalTime += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }

            // The splash is frozen by setting its animator speed to 0 rather than hidden, before
            // the action runs.
            splashObj.setAnimatorSpeed(0.0f);
            if (action != null)
            {
                action();
            }
        }
    }
    /// <summary>
    /// 通过中心点获取边缘点
    /// </summary>
    /// <param name="center">中心点坐标</param>
    /// <param name="direction">方向</param>
    /// <param name="radius">半径</param>
    /// <param name="intervalAngle">偏移角度</param>
    /// <returns></returns>
    public Vector3 getPointOnCircleByCenter(Vector3 center, Vector3 direction, float radius, float intervalAngle)
    {
        // Rotates the scaled direction by intervalAngle in the XZ plane and drops y. Direction
        // (1,0,0), radius 2 and 90° give center + (0,0,2).
        direction = direction.normalized * radius;
        float angle = intervalAngle * Mathf.Deg2Rad;
        float x = direction.x * Mathf.Cos(angle) - direction.z * Mathf.Sin(angle);
        float z = direction.x * Mathf.Sin(angle) + direction.z * Mathf.Cos(angle);
        Vector3 resVec = new Vector3(x, 0, z);
        return center + resVec;
    }

    public void drawCircle(Vector3 center, Vector3 direction, float radius, int pointNumber = 36) {
        Vector3 start = center + (direction * radius);        
        Vector3 currentPos = direction;
        // Integer division, so 36 points give 10° steps and 7 points give 51°. A pointNumber of 0
        // throws DivideByZeroException.
        float intervalAngle = 360 / (pointNumber);
        for (int i = 0; i < pointNumber - 1; i++) {
            currentPos = getPointOnCircleByCenter(center, currentPos, radius, intervalAngle);
            Vector3 dir = (currentPos - center).normalized;
            // Only the unit direction of each new point is fed back, so the next step rotates from
            // the latest point.
            currentPos = dir; 
        }
    }

    public PRIVORALeagueResultLog GetResultLog()
    {
        List<int> teamAList = new List<int>();
        List<int> teamBList = new List<int>();
        // Both lists follow the key order of PRIVORAMatchData.NameKeys.
        string[] keys = PRIVORAMatchData.NameKeys.Keys.ToArray();
        for (int i = 0; i < keys.Length; i++) {
            string key = keys[i];
            float finalValue;
            if (teamA.teamStatisticData.isType<float>(key))
            {
                // Float stats are scaled by 100 and then truncated by the int cast, so 0.456 is
                // stored as 45. Int stats are stored as they are.
                finalValue = teamA.teamStatisticData.getValue<float>(key) * 100f;
            }
            else
            {
                finalValue = teamA.teamStatisticData.getValue<int>(key);
            }
                teamAList.Add((int)finalValue);
        }

        for (int i = 0; i < keys.Length; i++)
        {
            string key = keys[i];
            float finalValue;
            if (teamA.teamStatisticData.isType<float>(key))
            {
                finalValue = teamB.teamStatisticData.getValue<float>(key) * 100f;
            }
            else
            {
                finalValue = teamB.teamStatisticData.getValue<int>(key);
            }
            teamBList.Add((int)finalValue);
        }

        return new PRIVORALeagueResultLog ();
    }

    /// <summary>
    /// Holds the fixed-update sources registered with this dispatcher.
    /// </summary>
    public List<IDFCFixedUpdateSource> fixedUpdateList_ = new List<IDFCFixedUpdateSource>();

    public float ShootCameraTimeLimit = 5;
    public float SkillCameraTimeLimit = 2;

    private void PoomFriend()
    {
        // Stops ballers 8, 9 and 10 of team A from moving and turns them to face each other, so
        // teamA.ballers needs at least 11 entries. It also sets the match state to Unknow.
        matchState = PRIVORAMatchState.Unknow;
        teamA.ballers[8].stopTickMoveTo = true;
        teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;
        teamA.ballers[10].RotateToAtOnce(teamA.ballers[8].transform.position);
        teamA.ballers[9].RotateToAtOnce(teamA.ballers[8].transform.position);
        teamA.ballers[8].RotateToAtOnce(teamA.ballers[9].transform.position);

        // Sets each of the three animators to AppearCere1Amount 2 and AppearCere2Amount 0.
        teamA.ballers[8].animator.SetFloat("AppearCere1Amount", 2);
        teamA.ballers[8].animator.SetFloat("AppearCere2Amount", 0);

        teamA.ballers[9].animator.SetFloat("AppearCere1Amount", 2);
        teamA.ballers[9].animator.SetFloat("AppearCere2Amount", 0);
        teamA.ballers[10].animator.SetFloat("AppearCere1Amount", 2);
        teamA.ballers[10].animator.SetFloat("AppearCere2Amount", 0);
    }

    private void PoqFriend()
    {
        // Resets AppearCere1Amount to -1 for the same three ballers and keeps their movement
        // stopped. AppearCere2Amount and the match state are left as they are.
        teamA.ballers[8].animator.SetFloat("AppearCere1Amount", -1);
        teamA.ballers[9].animator.SetFloat("AppearCere1Amount", -1);
        teamA.ballers[10].animator.SetFloat("AppearCere1Amount", -1);

        teamA.ballers[8].stopTickMoveTo = true;
        teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;
    }
}
