/*
 * Turns player stats into the match's contest numbers and runs a few helpers that surround them.
 * The stat formulas cover shot distance, pass interception, steals, slide tackles and fouls, and
 * energy cost after contests; each reads the players' data and dataRevise (or dataTemp) values and
 * returns a float or charges energy directly. openBreakthrowCamera swaps the active camera for a
 * breakthrough camera, scales time, and starts a coroutine that calls closeBreakthrowCamera after
 * the delay. closeBreakthrowCamera restores the camera stored in lastCurrentCamera, and the
 * needShowBreakthrowCamera flag keeps that restore to one run per opening. The remaining helpers
 * convert between local and world points, find points on lines and circles, pick the defending
 * line's z, build a LeagueResultLog from both teams' statistics, and stage training scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SimpleJson;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using LitJson;
using DG.Tweening;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
    #region general
    public readonly int BALLER_COUNT = 22;

    /// <summary>
    /// currentTouchSelectedTargetPosition below starts with the same (999, 999, 999) value as this
    /// vector.
    /// </summary>
    public Vector3 unTouchVector = new Vector3(999f, 999f, 999f);
    public Vector3 currentTouchSelectedTargetPosition = new Vector3(999f, 999f, 999f);

    List<Baller> tmpballers = new List<Baller>();

    public List<BallerName> nameList_ = new List<BallerName>();

    public int celbrateIndex = -1;

    /// <summary>
    /// Range only limits the Inspector slider; values assigned from code are not clamped.
    /// </summary>
    [Range(1, 4)]
    [SerializeField]
    public float gravityMultiplier = 2;
    [Range(0.1f, 4)]
    [SerializeField]
    public float moveSpeedMultiplier =1;
    [Range(0.1f, 4)]
    [SerializeField]
    public float animSpeedMultiplier = 1;

    [SerializeField]
    public PlayMode playMode = PlayMode.HalfAutoPlay;

    [SerializeField]
    public bool playerDefense = true;

    /// <summary>
    /// GetResultLog reads both lists through listToString to fill scoreTimesA and scoreTimesB.
    /// </summary>
    [SerializeField]
    public List<float> matchScoreTimeTeamA = new List<float>();
    [SerializeField]
    public List<float> matchScoreTimeTeamB = new List<float>();
    float showShootFailedTime = 0.3f;
    float showZhanShuTime = 1f;

    public bool canPress = true;
    public bool canPressShoot = true;
    public bool canPressSkillShoot = true;


    public float ShootCountDownTime = 2f;
    public float SideTackleCountDownTime = 2f;
    public float StealCountDownTime = 1f;
    public Vector3 defaultVec3 = new Vector3(0, 0, 0);

    /// <summary>
    /// Static, so the value is shared by every CoreGameManager and is not reset when a new instance
    /// is created.
    /// </summary>
    static public MatchType currentMatchType = MatchType.Carrer;

    /// <summary>
    /// Holds the 11 values 0 through 10 in order.
    /// </summary>
    int[] randoMoodIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    int chestingRandomIndex = 1;
    #endregion

    Vector3 defensingGoalmouthCenterPoint = Vector3.zero;
    List<float> returnFloatValue = new List<float>();

    #region 射门 射正概率
    //射门,远投
    public void openBreakthrowCamera(float timeScale, float delay, Vector3 v1, Vector3 v2)
    {
        // The camera opens only if slow cameras are enabled, the last ball holder plays for teamA,
        // and more than SkillCameraTimeLimit seconds have passed since the last skill camera.
        if (GM.current.showSlowCamera == false)
        {
            return;
        }
        if (current.lastHoldingBaller.team != teamA)
        {
            return;
        }
        //时间间隔不足
        if (UnityEngine.Time.time - lastSkillCameraTime <= SkillCameraTimeLimit)
        {
            return;
        }
        // The skip button is created once and reused until closeBreakthrowCamera destroys it.
        if (boardSkipButtonBreakthrowCamera == null)
        {
            boardSkipButtonBreakthrowCamera = CMM.current.ui.show<SkipButtonBreakthrowCamera>();
        }
        willShowBreakthrowCamera = true;

        // The time is stored before any switching, so the throttle counts from this opening.
        lastSkillCameraTime = UnityEngine.Time.time;

        // Remembered so closeBreakthrowCamera can put the previous camera back.
        lastCurrentCamera = current.switchCameras.current;
        GM.current.ScaleTimeTemporarily(timeScale, delay);
        current.switchCameras.gameObject.SetActive(false);
        // The breakthrough camera object is built once under the UI's parent; later openings only
        // reactivate it.
        if (breakthrowCamera_)
        {
            breakthrowCamera_.gameObject.SetActive(true);
        }
        else
        {
            breakthrowCamera_ = CMM.current.ui.show<BreakthrowSkillCamera>(CMM.current.ui.transform.parent);
        }
        // v1 is passed as the controller's initial local vector and v2 as its local vector.
        var breakthrowController = breakthrowCamera_.gameObject.GetComponent<BreakthrowCameraController>();
        breakthrowController.correctCamera();
        breakthrowController.setInitLocalVector(v1);
        breakthrowController.setLocalVector(v2);
        // Pointing switchCameras.current at the breakthrough camera makes any code that reads the
        // current camera use it until close restores lastCurrentCamera.
        current.switchCameras.current = breakthrowController.GetComponent<Camera>();
        // Without this flag set, closeBreakthrowCamera returns right after removing the skip
        // button and leaves the camera in place.
        needShowBreakthrowCamera = true;
        // Closing is scheduled here, so every successful opening ends by itself after delay.
        StartCoroutine(closeBreakthrowCamera0(delay));
    }

    IEnumerator closeBreakthrowCamera0(float delay)
    {
        yield return (new WaitForSeconds(delay));
        closeBreakthrowCamera();
    }

    public void closeBreakthrowCamera()
    {
        // The skip button is removed even when the camera was already closed, so a second call to
        // this method does nothing beyond that.
        if (boardSkipButtonBreakthrowCamera != null)
        {
            DestroyImmediate(boardSkipButtonBreakthrowCamera.gameObject);
            boardSkipButtonBreakthrowCamera = null;
        }
        // Makes repeated calls (skip button and coroutine both firing) restore the camera only
        // once.
        if (!needShowBreakthrowCamera)
            return;
        // The stored camera is restored before Switch re-applies currentIndex, so the switcher
        // ends on the camera it held before the opening.
        current.switchCameras.current = lastCurrentCamera;
        needShowBreakthrowCamera = false;
        willShowBreakthrowCamera = false;
        GM.current.StopScaleTime();
        var cameraIndex = current.switchCameras.currentIndex;
        current.switchCameras.Switch(cameraIndex);
        if (breakthrowCamera_)
        {
            breakthrowCamera_.gameObject.SetActive(false);
        }
        // The switcher is re-enabled only after the breakthrough camera is hidden.
        current.switchCameras.gameObject.SetActive(true);
        current.switchCameras.correctCurrentCamera();
    }



    /// <summary>
    /// //射门 
    /// </summary>
    public float getDistanseByExpression(Baller baller, float rate)
    {
       
        // Interpolates the shot distance between a near value a1 (rate 0) and a far value dis
        // (rate 1); the skill accuracy percentage adds to rate, so the result can run past dis.
        float a = 12;
        float b = 0.002f;

        float max_Dis = 22;
        float max_dis_cha = 0.003f;


        // shootingingDistanseAddition appears in both dis and a1, so it cancels out of dis1 and
        // only shifts the whole range.
        float dis = (max_Dis + baller.dataRevise.shootDistanse * max_dis_cha + baller.data.shootingingDistanseAddition);
        float dis1 = (dis - (a + baller.dataRevise.shootDistanse * b + baller.data.shootingingDistanseAddition));
        float a1 = (a + baller.dataRevise.shootDistanse * b + baller.data.shootingingDistanseAddition);

        float skml = (rate + baller.data.skillAdditionalAccuracyPer / 100);
        
        // Example: shootDistanse 1000, addition 0, skill 0 gives a1 = 14, dis = 25, dis1 = 11;
        // rate 0.5 returns 11 * 0.5 + 14 = 19.5.
        return dis1 * skml + a1;
    }


    /// <summary>
    /// //射门 
    /// </summary>

    public float getDistanseByExpression2(Baller baller, float rate)
    {
        // Same interpolation as getDistanseByExpression but read from dataTemp and dataTempRevise,
        // with a far slope of 0.0029 instead of 0.003.
        float a = 12;
        float b = 0.002f;

        float max_Dis = 22;
        float max_dis_cha = 0.0029f;


        float dis = (max_Dis + baller.dataTempRevise.shootDistanse * max_dis_cha + baller.dataTemp.shootingingDistanseAddition);
        float dis1 = (dis - (a + baller.dataTempRevise.shootDistanse * b + baller.dataTemp.shootingingDistanseAddition));
        float a1 = (a + baller.dataTempRevise.shootDistanse * b + baller.dataTemp.shootingingDistanseAddition);

        float skml = (rate + baller.dataTemp.skillAdditionalAccuracyPer / 100);
       
        // Example: shootDistanse 1000 gives a1 = 14, dis = 24.9, span 10.9; rate 0.5 returns
        // 19.45.
        return dis1 * skml + a1;
    }

    //射门按钮 ..     
    public ShootButtonColors shootButtonColor
    {
        get { return shootButtonColor_; }
        // A plain pass-through to shootButtonColor_ with no side effects.
        set
        {
            shootButtonColor_ = value;
        }
    }

    #endregion

    #region 传球成功率


    //直线传球(点到点传球) 
    public float SpotSuccessRate(Baller attackBaller, Baller defenseBaller, Baller corePersionBaller)
    {
        //1. 数值换成百分比 衰减*（1+防守拦截）/（1+传球人的传球成功率加成)
        float defenseBallerInterceptPer = defenseBaller.data.interceptPer / 100;
        // The result grows with the defender's spot and interception percentage and shrinks with
        // the passer's passBall and pass percentage.
        float attackBallerPassRate = attackBaller.data.passballPer / 100; 

        //2.  
        float disCount = defenseBaller.dataRevise.spot / attackBaller.dataRevise.passBall / 2f;

        // Example: spot 80 and passBall 100 give 0.4; interception 20% and pass bonus 10% give 0.4
        // * 1.2 / 1.1 ≈ 0.436.
        disCount = disCount * (1 + defenseBallerInterceptPer) / (1 + attackBallerPassRate);


        //3.守门员的进攻属性 设置传球太弱
        if (attackBaller.formationPosInfo.cardPosition == CardPostion.GK) //守门员 20% 断均
        {
            // A goalkeeper passer gets a fixed 0.2, whatever the stats computed above.
            disCount = 0.2f;
        }


        return disCount;

    }


    //头球传球成功率
    public float HeadSpotSuccessRate(Baller passBaller, Baller defenseBaller, Baller corePersionBaller)
    {
        //1. 数值换成百分比 衰减*（1+防守拦截）/（1+传球人的传球成功率加成)
        float defenseBallerInterceptPer = defenseBaller.data.interceptPer / 100;
        // Same formula as SpotSuccessRate but with no goalkeeper override.
        float attackBallerPassRate = passBaller.data.passballPer / 100; 

        //2.  
        float disCount = defenseBaller.dataRevise.spot / passBaller.dataRevise.passBall / 2f;

        disCount = disCount * (1 + defenseBallerInterceptPer) / (1 + attackBallerPassRate);

        return disCount;

    }


    #endregion

    #region 抢断

    /// <summary>
    /// 主盯防人的抢断值+角度衰减  协助防守人的抢断值+角度衰减   最大盯防人的技能加成  进攻人的技能加成
    /// (主盯防人的抢断值*角度衰减 + 0.5*协防人的抢断值*角度衰减之和) / 进攻方的带球值 / 3.75
    /// </summary>
    public float StealTackleSuccessRate(Baller currentBaller, Baller lastHoldingBaller)
    {  
        // Local switch for the Debug.Log traces below; set it to true to print each term of the
        // formula.
        bool isShow = false;

        float sumCoreTackle = 0;
        // Every teammate of the main defender within distance 3 of the ball holder adds its tackle
        // weighted by its angle to the holder.
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            Baller helper = currentBaller.team.ballers[i];
            if (helper == currentBaller) continue;

            var dis = currentBaller.disBetweenTwoPoints(helper.transform.position, lastHoldingBaller.transform.position);
            if (dis <= 3)
            {
                sumCoreTackle += helper.dataRevise.tackle * getAng(lastHoldingBaller, helper);
                if (isShow)
                {
                    Debug.Log("协防人:" + helper.name + ":" + helper.dataRevise.tackle);
                    Debug.Log("协防人:" + helper.name + ":角度:" + getAng(lastHoldingBaller, helper));
                    Debug.Log("协防人:" + helper.name + ":" + helper.dataRevise.tackle * getAng(lastHoldingBaller, helper)); //角度衰减 * 防守属性 
                }
            }
        }
        if (isShow)
        {
            Debug.Log("主盯防人" + currentBaller.data.name + "抢断值 tackle： " + currentBaller.dataRevise.tackle); //防守
            Debug.Log("进攻方 " + lastHoldingBaller.data.name + " dribbling： " + lastHoldingBaller.dataRevise.dribbling); //进攻
            Debug.Log("协防人sumCoreTackle：" + sumCoreTackle); //角度衰减和   
        }
        float angC = getAng(lastHoldingBaller, currentBaller); //求角度 
        float bestDefenceBallerTackle = currentBaller.dataRevise.tackle * angC; //受角度影响后的抢断值 
        float skillStealsRate = currentBaller.data.skillStealsPer / 100; //技能抢断成功率
        float skillPassRate = lastHoldingBaller.data.skillPassPer / 100; //技能过人成功率
        // Helpers count at half weight. Example: main tackle 90 in front (1.0), one helper of
        // tackle 60 at the side (0.7 → 42), dribbling 80: (90 + 21) / 80 / 3.75 = 0.37.
        float p1 = (bestDefenceBallerTackle + 0.5f * sumCoreTackle) / lastHoldingBaller.dataRevise.dribbling / 3.75f; // 3.75
        // With a 10% steal skill and no pass skill, 0.37 becomes 0.407.
        float p2 = p1 * (1 + skillStealsRate) / (1 + skillPassRate); //实际抢断率  * (1+抢断技能成功率) / （1+过人成功率);
        if (currentBaller.team.isHasYellowCard(currentBaller))
        {
            // A defender already on a yellow card keeps 70% of the chance, so 0.407 becomes about
            // 0.285.
            p2 *= 0.7f;
        }

        if (isShow == true)
        {
            Debug.Log("主盯防人角度衰減 angC： " + angC);
            Debug.Log("主盯防人抢断值*角度衰減 bestDefenceBallerTackle： " + bestDefenceBallerTackle);
            Debug.Log("技能抢断成功率加成 skillStealsRate： " + skillStealsRate);
            Debug.Log("持球人的过人成功率加成 skillPassRate： " + skillPassRate);
            Debug.Log("(主盯防人抢断值*角度衰減＋0.5*@sum(副防守人的抢断值*角度衰減))/ 进攻方的带球值/3.75： " + p1);
            Debug.Log("抢断成功概率： " + p2);
        }

        return p2;
    }

    /// <param name="lastHoldingBaller">进攻方 </param>
    /// <param name="currentBaller">防守方 </param>
    float getAng(Baller lastHoldingBaller, Baller currentBaller)
    {
        //求向量
        var tv = lastHoldingBaller.transform.InverseTransformPoint(currentBaller.transform.position);
        // The defender's position in the holder's local space gives its angle from the holder's
        // forward axis; the absolute value folds left and right into 0 to 180 degrees.
        var ang = Mathf.Atan2(tv.x, tv.z) * Mathf.Rad2Deg;
        ang = Mathf.Abs(ang);
        float angResult = 100;

        // In front (under 60) counts fully, the side band between 60 and 120 counts 0.7, and the
        // rest, behind the holder, counts 0.3. Example: a defender straight to the holder's right
        // is at 90 and gets 0.7.
        if (ang < 60)
        {
            angResult = 100;
        }
        else if (ang > 60 && ang < 120)
        {
            angResult = 70;
        }
        else
        {
            angResult = 30;
        }

        return angResult / 100;
    }




    /// <summary>
    /// 侧面铲 
    /// </summary>
    public float SideTackleSuccessRate(Baller currentBaller, Baller lastHoldingBaller, bool isUseAng)
    {
        float sumCoreTackle = 0;
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            Baller helper = currentBaller.team.ballers[i];
            if (helper == currentBaller) continue;

            var dis = currentBaller.disBetweenTwoPoints(helper.transform.position, lastHoldingBaller.transform.position);
            if (dis <= 3)
            {
                // Helpers are always weighted by angle; isUseAng only affects the main defender.
                sumCoreTackle += helper.dataRevise.tackle * getAng(lastHoldingBaller, helper);
            }
        }


        float angC = getAng(lastHoldingBaller, currentBaller);

        if (isUseAng == false)
        {
            // With isUseAng false the main defender counts fully whatever its angle.
            angC = 1;
        }

        // The slide uses 1.7 times the main defender's tackle and the slidePer skill in place of
        // skillStealsPer; otherwise it matches StealTackleSuccessRate.
        float bestDefenceBallerTackle = currentBaller.dataRevise.tackle * angC * 1.7f;

        float skillPosRate = currentBaller.data.slidePer / 100;
        float sumskillPassPosRate = lastHoldingBaller.data.skillPassPer / 100;

        // Example: tackle 90 with isUseAng false, no helpers, dribbling 80, no skills: 153 / 80 /
        // 3.75 ≈ 0.51.
        float p2 = ((bestDefenceBallerTackle + 0.5f * sumCoreTackle) / lastHoldingBaller.dataRevise.dribbling / 3.75f) * (1 + skillPosRate) / (1 + sumskillPassPosRate);
        if (currentBaller.team.isHasYellowCard(currentBaller))
        {
            p2 *= 0.7f;
        }
        return p2;

    }





    #endregion

    #region  犯规

    /// <summary>
    ///  犯规概率, 由角度决定
    /// </summary>
    /// <param name="currentBaller">犯规人</param>
    /// <param name="lastHoldingBaller">受影响人 </param>
    public float FaultRate(Baller currentBaller, Baller lastHoldingBaller, Vector3 animTarget)
    {


        // 进攻球员盯防队友
        // 180 - 160 度     15%
        // 160 - 120 度     25% 
        // 120 - 30 度      35%
        // 30 - 5 度        50%
        // 5 - 0   度       80%


        float addition = 0;
        float low0 = 5;
        float low1 = 30;
        float low2 = 120;
        float low3 = 160;
        float low4 = 180;
        float pp0 = 0.8f;
        float pp1 = 0.5f;
        float pp2 = 0.35f;
        float pp3 = 0.25f;
        float pp4 = 0.15f;

        // v1 and v2 both point toward animTarget, from the holder and from the fouling player;
        // their angle (0 to 180) picks the base chance.
        var v1 = animTarget - lastHoldingBaller.transform.position;
        var v2 = animTarget - currentBaller.transform.position;

        // Example: an angle of 20 falls in (5, 30] and gives 0.5; with foulPer 10 the result is
        // 0.6.
        float ang = Vector3.Angle(v1, v2);
        if (ang > low3 && ang <= low4)
        {
            addition = pp4;
        }
        else if (ang > low2 && ang <= low3)
        {
            addition = pp3;
        }
        else if (ang > low1 && ang <= low2)
        {
            addition = pp2;
        }
        else if (ang > low0 && ang <= low1)
        {
            addition = pp1;
        }
        else if (ang <= low0)
        {
            addition = pp0;
        }

        // The foul percentage is added after the band, so the returned value can exceed 1.
        addition += currentBaller.data.foulPer / 100;

        return addition;
    }




    #endregion

    #region 消耗体力

    /// <summary>
    /// 侧铲成功时
    /// </summary>
    public void ConsumeEnergy(Baller lastHoldingBaller, Baller currentBaller)
    {
        float p1 = 0.15f;
        // The slide tackler pays 15% of its own maximum energy; with hpMaxValue 100 that is 15.
        float consumeEnergy = currentBaller.hpMaxValue * p1;
        currentBaller.consumeEnergy(consumeEnergy, true);
    }

    /// <summary>
    /// 传球 接球后额外消耗的体力
    /// </summary>
    public void consumeExtEnergy(Baller attackBaller)
    {
        // Example: energy 100, energyAddPer 5 and energyDecrease 2 charge 5 + 2 = 7.
        float p1 = attackBaller.data.energyAddPer / 100 * attackBaller.data.energy;
        p1 += attackBaller.data.energyDecrease;
        attackBaller.consumeEnergy(p1, true);
    }

    /// <summary>
    /// 成功时
    /// </summary>
    public void ConsumeEnergyForSteal(Baller attackBaller, Baller defenderBaller, bool isSkillManHuangPower = false)
    {
        // Returns before any cost is charged when there is no attacker; defenderBaller is used
        // without a check.
        if (attackBaller == null)
        {//推测有些断腿的传球，是0~1.0的rate，传球人可能是null
            return;
        }
        float p1 = 0.1f;
        float attackBallerCompete = attackBaller.dataRevise.compete; //获得 对抗值
        float defenderCompete = defenderBaller.dataRevise.compete;

        //能量
        float attackEnergy = attackBaller.hpValue * p1;
        float defenderEnergy = defenderBaller.hpValue * p1;

        // 对抗
        float attackBallerPower = defenderCompete / attackBallerCompete * defenderEnergy;
        float defenderBallerPower = attackBallerCompete / defenderCompete * attackEnergy;

        //上限
        float attackmax = attackBaller.hpMaxValue * 0.1f;
        float defendermax = defenderBaller.hpMaxValue * 0.1f;

        // Example: attacker compete 60, hp 80, max 100; defender compete 90, hp 100, max 100.
        // Attacker: 90 / 60 * 10 = 15, capped to 10. Defender: 60 / 90 * 8 ≈ 5.33, under its cap.
        if (attackBallerPower > attackmax)
        {
            attackBallerPower = attackmax;
        }

        if (defenderBallerPower > defendermax)
        {
            defenderBallerPower = defendermax;
        }

        attackBaller.consumeEnergy(attackBallerPower, true);
        // isSkillManHuangPower spares the defender; the attacker still pays.
        if (!isSkillManHuangPower)
        {
            defenderBaller.consumeEnergy(defenderBallerPower, true);
        }
    }


    /// <summary>
    /// 争顶头球 消耗体力
    /// </summary>
    public void ConsumeEnergyForAntiHead(Baller attackBaller, Baller defenderBaller)
    {
        if (attackBaller == null)
        {//推测有些断腿的传球，是0~1.0的rate，传球人可能是null
            return;
        }
        // Same exchange as ConsumeEnergyForSteal at 5% of current energy, with the same 10% caps,
        // and both players always pay.
        float p1 = 0.05f;
        float attackBallerCompete = attackBaller.dataRevise.compete; //获得 对抗值
        float defenderCompete = defenderBaller.dataRevise.compete;

        //能量
        float attackEnergy = attackBaller.hpValue * p1;
        float defenderEnergy = defenderBaller.hpValue * p1;

        // 对抗
        float attackBallerPower = defenderCompete / attackBallerCompete * defenderEnergy;
        float defenderBallerPower = attackBallerCompete / defenderCompete * attackEnergy;

        //上限
        float attackmax = attackBaller.hpMaxValue * 0.1f;
        float defendermax = defenderBaller.hpMaxValue * 0.1f;

        if (attackBallerPower > attackmax)
        {
            attackBallerPower = attackmax;
        }

        if (defenderBallerPower > defendermax)
        {
            defenderBallerPower = defendermax;
        }

        attackBaller.consumeEnergy(attackBallerPower, true);
        defenderBaller.consumeEnergy(defenderBallerPower, true);
    }



    #endregion

    #region 局部坐标换算


    public Vector3 getGameLocalPosition(Transform trans, Vector3 position)
    {
        // The temporary object copies only position and rotation and has no parent, so the result
        // ignores the transform's scale, unlike trans.InverseTransformPoint.
        GameObject temp = new GameObject();
        temp.name = "tempGameObject" + Time.time;
        temp.transform.position = trans.position;
        temp.transform.rotation = trans.rotation;
        Vector3 localp = temp.transform.InverseTransformPoint(position);
        // DestroyImmediate removes the helper object in the same frame, so no temporary objects
        // pile up.
        DestroyImmediate(temp);
        return localp;

    }

    public Vector3 getGameWorldPosition(Vector3 initPosition, Vector3 lookAtPosition, Vector3 localPosition)
    {
        GameObject temp = new GameObject();
        temp.name = "tempGameObject" + Time.time;
        temp.transform.position = initPosition;
        // LookAt turns the helper's forward toward lookAtPosition using world up. Example: from
        // the origin looking at (10, 0, 0), local (1, 0, 2) maps to world (2, 0, -1).
        temp.transform.LookAt(lookAtPosition);
        Vector3 worldp = temp.transform.TransformPoint(localPosition);
        DestroyImmediate(temp);
        return worldp;

    }

    /// <summary>
    /// Treats p1 and p2 as a line in the XZ plane and returns the point on it whose z equals the
    /// argument named y, with y set to 0.
    /// </summary>
    public Vector3 getPointByZ(Vector3 p1, Vector3 p2, float y)
    {
        Vector3 returnp;
        float x1 = p1.x;
        float x2 = p2.x;
        float z1 = p1.z;
        float z2 = p2.z;
        if (x1 == x2)
        {
            // A line with constant x is handled first, where the slope formula cannot be used.
            returnp = new Vector3(x1, 0, y);
        }
        else
        {
            float k = (z1 - z2) / (x1 - x2);
            float b = z1 - k * x1;
            // Example: p1 at (0, 0) and p2 at (2, 4) in x, z give k = 2 and b = 0, so z = 6
            // returns (3, 0, 6).
            float x = (y - b) / k;

            returnp = new Vector3(x, 0, y);
        }
        return returnp;
    }


    /// <summary>
    /// 播放经过草坪草坪特效
    /// </summary>
    public void loadGrassFX()
    {
        // The effect spawns at the ball's current position and is not kept in any field here.
        GameObject glass = UnityEngine.Object.Instantiate(
            ZalsaRexManager.loadAsset<GameObject>("Prefabs/Skill_Effect/NewSkill/Level/Glass"),
            football.transform.position,
            Quaternion.identity
            ) as GameObject;
        // The effect's timer starts only when the prefab carries a CCFXAutoTime component.
        if (glass.gameObject.GetComponent<CCFXAutoTime>())
        {
            glass.gameObject.GetComponent<CCFXAutoTime>().Init_Start();
        }

    }

    public System.Collections.Generic.Dictionary<string, ArrayList> gameObjectPool = new Dictionary<string, ArrayList>();

    /// <summary>
    /// A plain pass-through to keepIdle_.
    /// </summary>
    public bool keepIdle
    {
        get { return keepIdle_; }
        set
        {
            keepIdle_ = value;
        }
    }

    #endregion

    public float getOutLineZ()
    {
        // Starts from the defending team's line and moves it to the ball when the ball lies
        // further toward the side opposite attackForward.
        float z = currentDefensingTeam.defenseLine.z;
        if (currentDefensingTeam.attackForward.z > 0)
        {
            // Example: attackForward.z > 0 and defenseLine.z = 10; a ball at z 4 returns 4, a ball
            // at z 15 returns 10.
            if (football.transform.position.z < z)
            {
                z = football.transform.position.z;
            }
        }
        else
        {
            if (football.transform.position.z > z)
            {
                z = football.transform.position.z;
            }
        }
        return z;
    }

    public List<ICCFixedUpdateSource> fixedUpdateList_ = new List<ICCFixedUpdateSource>();

    #region 圆相关
    /// <summary>
    /// 根据圆心和方向 获取渲染线上的点
    /// </summary>
    /// <param name="center">圆心</param>
    /// <param name="direction">方向</param>
    /// <param name="radius">半径</param>
    /// <param name="intervalAngle">间隔角度  0~360</param>
    /// <returns></returns>
    public Vector3 getPointOnCircleByCenter(Vector3 center, Vector3 direction, float radius, float intervalAngle)
    {
        // Only the x and z of the scaled direction are rotated, so the point always lies in the
        // center's XZ plane. Example: direction (1, 0, 0), radius 2, angle 90 gives center + (0,
        // 0, 2).
        direction = direction.normalized;
        direction = direction * radius;
        float radians = intervalAngle * Mathf.Deg2Rad;
        float x = direction.x * Mathf.Cos(radians) - direction.z * Mathf.Sin(radians);
        float z = direction.x * Mathf.Sin(radians) + direction.z * Mathf.Cos(radians);
        Vector3 worldPoint = new Vector3(x, 0, z);
        return center + worldPoint;
    }

    /// <summary>
    /// 绘制扇形（3d)   pointNumber越大（最大40 ） 看起来越圆 消耗性能高
    /// </summary>
    /// <param name="center">世界坐标</param>
    /// <param name="direction">直接取根目录方向?.?</param>
    public void drawCircle(Vector3 center, Vector3 direction, float radius, int pointNumber = 36)
    {
        Vector3 lastPoint = center + direction * radius;
        Vector3 nextPoint;
        Vector3 nextDir = direction;
        // Computed in integers, so the default 36 points give 10-degree steps.
        float interval = 360 / pointNumber;
        // Each segment starts at the last point and rotates the direction from the center by
        // interval; the lines stay visible for 0.1 seconds.
        for (int i = 0; i < pointNumber - 1; i++)
        {
            nextPoint = getPointOnCircleByCenter(center, nextDir, radius, interval);
            Debug.DrawLine(lastPoint, nextPoint, Color.red, 0.1f);
            lastPoint = nextPoint;
            nextDir = (lastPoint - center).normalized;
        }
    }
    #endregion


#region 数据统计
    public LeagueResultLog GetResultLog()
    {
        List<int> teamAValues = new List<int>();
        List<int> teamBValues = new List<int>();
        // Both lists follow NameKeys' key order, so the same index in A and B refers to the same
        // statistic.
        foreach (var statKey in MatchData.NameKeys.Keys.ToArray())
        {
            float statValue;
            if (teamA.teamStatisticData.isType<float>(statKey))
                statValue = (float)(teamA.teamStatisticData.getValue<float>(statKey) * 100);
            else
                statValue = teamA.teamStatisticData.getValue<int>(statKey);
            teamAValues.Add((int)statValue);
        }

        foreach (var statKey in MatchData.NameKeys.Keys.ToArray())
        {
            float statValue;
            if (teamA.teamStatisticData.isType<float>(statKey))
                statValue = (float)(teamB.teamStatisticData.getValue<float>(statKey) * 100);
            else
                statValue = teamB.teamStatisticData.getValue<int>(statKey);
            teamBValues.Add((int)statValue);
        }
        // One card per player in each team, carrying goals, name, level and position.
        LeagueResultCard[] cards1 = new LeagueResultCard[teamA.ballers.Length];
        LeagueResultCard[] cards2 = new LeagueResultCard[teamB.ballers.Length];
        for (int i = 0; i < teamA.ballers.Length; i++)
        {
            cards1[i] = new LeagueResultCard();
            cards1[i].scores = teamA.ballers[i].statisticData.goalCount;
            cards1[i].name = teamA.ballers[i].data.name;
            cards1[i].level = teamA.ballers[i].data.level;
            cards1[i].position = teamA.ballers[i].positionType;
        }

        for (int i = 0; i < teamB.ballers.Length; i++)
        {
            cards2[i] = new LeagueResultCard();
            cards2[i].scores = teamB.ballers[i].statisticData.goalCount;
            cards2[i].name = teamB.ballers[i].data.name;
            cards2[i].level = teamB.ballers[i].data.level;
            cards2[i].position = teamB.ballers[i].positionType;
        }
        // Both value lists are serialized to JSON arrays; score times and formation names come
        // from the current manager.
        return new LeagueResultLog()
        {
            scoreTimesA = listToString(current.matchScoreTimeTeamA),
            scoreTimesB = listToString(current.matchScoreTimeTeamB),
            returnValuesA = LitJson.JsonMapper.ToJson(teamAValues),
            returnValuesB = LitJson.JsonMapper.ToJson(teamBValues),
            formationA = current.teamA.data.lineup.formation.name,
            formationB = current.teamB.data.lineup.formation.name,
            leagueResultCardA = cards1,
            leagueResultCardB = cards2
        };
    }
#endregion

    #region 训练引导
    void resetTrainGame3PersonPassWithGuide()
    {
        // The pass drill is reset before the speech panel is shown with entries 59 and 60.
        resetTrainGame3PersonPass();
        CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 59, 60 });
    }

    void startAppearCeremony()
    {
        // Uses teamA ballers 8, 9 and 10, so teamA needs at least 11 ballers.
        matchState = MatchState.Unknow;
        teamA.ballers[8].stopTickMoveTo = true;
        teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;
        // Ballers 9 and 10 turn to face 8 and 8 turns to face 9, with each turn done at once.
        teamA.ballers[10].RotateToAtOnce(teamA.ballers[8].transform.position);
        teamA.ballers[9].RotateToAtOnce(teamA.ballers[8].transform.position);
        teamA.ballers[8].RotateToAtOnce(teamA.ballers[9].transform.position);
        // AppearCere1Amount 2 with AppearCere2Amount 0 sets both ceremony parameters on all three
        // animators.
        teamA.ballers[8].animator.SetFloat("AppearCere1Amount", 2f);
        teamA.ballers[8].animator.SetFloat("AppearCere2Amount", 0f);
        teamA.ballers[9].animator.SetFloat("AppearCere1Amount", 2f);
        teamA.ballers[9].animator.SetFloat("AppearCere2Amount", 0f);
        teamA.ballers[10].animator.SetFloat("AppearCere1Amount", 2f);
        teamA.ballers[10].animator.SetFloat("AppearCere2Amount", 0f);
    }

    void stopAppearCeremony()
    {
        // Sets AppearCere1Amount to -1 and leaves stopTickMoveTo true on all three ballers.
        teamA.ballers[8].animator.SetFloat("AppearCere1Amount", -1f);
        teamA.ballers[9].animator.SetFloat("AppearCere1Amount", -1f);
        teamA.ballers[10].animator.SetFloat("AppearCere1Amount", -1f);
        teamA.ballers[8].stopTickMoveTo = true;
        teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;
    }

    void resetTrainGame2PersonPassWithGuide()
    {
        // Unlike the three-person versions, the guide panel is shown before the drill is reset.
        CMM.current.ui.show<GuideStep1_23>();
        resetTrainGame2PersonPass();
    }

    void resetTrainGame3PersonPassWithSpeak()
    {
        resetTrainGame3PersonPass();
        CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 60 });
    }

    void onResetDownPassCenterGame()
    {
        resetDownPassCenterGame();
    }

    void onResetLongPassBallGame()
    {
        resetLongPassBallGame();
    }
    #endregion

    public float ShootCameraTimeLimit = 5f;
    /// <summary>
    /// Read by openBreakthrowCamera as the minimum gap, in seconds of Time.time, between two skill
    /// cameras.
    /// </summary>
    public float SkillCameraTimeLimit = 2f;
}
