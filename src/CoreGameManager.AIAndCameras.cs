/*
 * Holds the part of the match manager that decides whether an AI pass is allowed, applies
 * pass-skill buffs and costs, triggers receive AIs on nearby opponents, and runs the temporary
 * slow-motion shoot, header and corner cameras. canPass and tryPassSkillGrabUnionReceiveAI read
 * positions and stats of both teams and either return a decision or call tryInvokingReceiveAI on
 * opposing ballers. The camera openers share state with their closers: openers save the
 * switchCameras camera into lastCurrentCamera, hide switchCameras, show a reused or newly created
 * camera, and start a real-time coroutine that later calls the matching close method to restore
 * it. LateUpdate calls CCFixedUpdate on every registered source once per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using System.Collections.Concurrent;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public partial class CoreGameManager : MonoBehaviour,ICCFixedUpdateDispatcher
{

    /// <summary>
    /// Returns true only when currentBaller holds the ball, is not also the receiver, may pass, is
    /// not the own-team player nearest the goal-line point, has no opponent close in front, and has
    /// a selected target more than 4 units away.
    /// </summary>
    public bool canPass(Baller currentBaller) {
        Baller possessingBaller = currentBaller;
        if (CoreGameManager.current.possessingBaller != possessingBaller)
        {
            return false;
        }

        if (possessingBaller == CoreGameManager.current.receivingBaller)
        {
            return false;
        }
        if (!possessingBaller.isCanPass)
        {
            return false;
        }
        // Gives the sign of the opposing goalmouth z, so +1 or -1. For example, z = -50 gives -1,
        // and the point below becomes (0, 0, -Length/2).
        float posSpace = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        float distance = float.MaxValue;
        Baller goalDefenseBaller = null;
        Baller[] ownBallers = possessingBaller.team.ballers;
        // Finds the own-team baller nearest that goal-line point. If that baller is currentBaller,
        // the pass is refused below.
        for (int i = 0; i < ownBallers.Length; i++)
        {
            Baller defenseBaller = ownBallers[i];
            float currentDistance = currentBaller.disBetweenTwoPoints(defenseBaller.transform.position, new Vector3(0, 0, posSpace * GM.current.field.Length * 0.5f));
            if (currentDistance < distance)
            {
                distance = currentDistance;
                goalDefenseBaller = defenseBaller;
            }
        }
        if (goalDefenseBaller != null && goalDefenseBaller == currentBaller)
        {
            return false;
        }
        bool willOffline = false;
        // An opponent blocks the pass when, in currentBaller's local space, its bearing is within
        // 60 degrees of forward and disBetweenTwoPoints gives less than 5. For example, a local
        // point (2, 0, 3) gives atan2(2, 3), about 33.7 degrees.
        for (int i = 1; i < possessingBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller defenseBaller = possessingBaller.theOtherTeam.ballers[i];
            float blockerDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defenseBaller.transform.position);
            Vector3 point = currentBaller.transform.InverseTransformPoint(defenseBaller.transform.position);
            float angle = Mathf.Atan2(point.x, point.z) * 180 / Mathf.PI;
            if (Mathf.Abs(angle) <= 60 && blockerDistance < 5)
            {
                willOffline = true;
                goalDefenseBaller = defenseBaller;
                break;
            }
        }
        if (willOffline)
        {
            return false;
        }
        Baller[] sourceBallers = possessingBaller.team.ballers;
        // When the draw is 5 or more, the candidate pool is narrowed to the ballers returned by
        // getNoneOffLineBallers. Otherwise the whole team is considered.
        if (CCMath.Randaom1_101() >= 5)
        {
            sourceBallers = CoreGameManager.current.getNoneOffLineBallers(possessingBaller.team.ballers, possessingBaller);
        }

        // This single draw decides, for every candidate, whether teammates not ahead of the passer
        // are dropped. They are dropped only when it exceeds 30.
        int index = CCMath.Randaom1_101();
        List<Baller> ballerList = new List<Baller>();
        foreach (var baller in sourceBallers)
        {
            if (baller.scopeOfActivities.cardPosition == CardPostion.GK)
            {
                continue;
            }
            //被抢断之后就不能再传球
            if (baller.needWaitAnimationFinish || baller.hardTime>0)
            {
                continue;
            }
            if (baller == possessingBaller)
            {
                continue;
            }
            // Projects both z values on attackForward.z. For example, with attackForward.z = 1, a
            // passer at z 10 and a teammate at z 8, the check gives 8 <= 10, so the teammate is
            // skipped when index is 31 or more.
            if (baller.transform.position.z * possessingBaller.team.attackForward.z <= possessingBaller.transform.position.z * possessingBaller.team.attackForward.z && index > 30)
            {
                continue;
            }

            ballerList.Add(baller);
        }
        Baller bestBaller = possessingBaller;
        // OrderBy sorts ascending and is stable, so the last element has the highest holdGrade.
        // Among ties, it is the one that came last in the candidate list.
        var sourceArray = ballerList.OrderBy(a => a.gradeData.holdGrade).ToArray();
        if (sourceArray.Length > 0)
        {
            bestBaller = sourceArray[sourceArray.Length - 1];
        }
        bool canPassBall = false;
        // If no candidate survived, bestBaller stays the passer and the pass is refused.
        if (bestBaller != possessingBaller && Vector3.Distance(possessingBaller.transform.position, bestBaller.transform.position) > 4)
        {
            canPassBall = true;
        }

        return canPassBall;
    }
    public void AddFixedUpdateSource(ICCFixedUpdateSource source)
    {
        fixedUpdateList_.Add(source);
    }
    public void RemoveFixedUpdateSource(ICCFixedUpdateSource source)
    {
        fixedUpdateList_.Remove(source);
    }
    /// <summary>
    /// Runs in LateUpdate, once per rendered frame. Count is read on every iteration, so a source
    /// added during the loop also runs this frame, and removing a source shifts the later entries
    /// down by one.
    /// </summary>
    private void LateUpdate()
    {
        //后处理
        if(fixedUpdateList_.Count ==0)
        {
            return;
        }
        for (int i=0;i<fixedUpdateList_.Count;i++)
        {
            fixedUpdateList_[i].CCFixedUpdate();
        }
    }
    /// <summary>
    /// Resets the football controller's AI, then swaps teamA and teamB on the shared current
    /// instance. Code that relies on teamA being a particular side sees the swap afterwards.
    /// </summary>
    public void resetAI()
    {
        Debug.Log("RESET HERE");
        FootballController fbController = football.GetComponent<FootballController>();
        fbController.resetAI();
        Team tmpTeam = CoreGameManager.current.teamA;
        CoreGameManager.current.teamA = CoreGameManager.current.teamB;
        CoreGameManager.current.teamB = tmpTeam;
    }

    void initpvpballerpos()
    {
    }
    /// <summary>
    /// Only marks the baller's priority AI for className as ReadyForExecuting. A missing AI is
    /// ignored, and an AI already executing is left running.
    /// </summary>
    public void exeActionAI(Baller baller, String className)
    {
        if (!baller)
        {
            Debug.LogWarning("baller 为空");
            return;
        }
        AI<Baller> ai = baller.getPriorityAI(className);
        if (ai != null)
        {
            if (ai.executeState != AIExecuteState.Executing)
            {
                ai.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }

    /// <summary>
    /// Like exeActionAI, but it does nothing while the baller's running AI has the same full type
    /// name as the class of the behavior its first skill is executing. Reads skills[0], so the
    /// skills array must not be empty.
    /// </summary>
    public void exeActionAIWithoutSkill(Baller baller, String className)
    {
        if (!baller)
        {
            Debug.LogWarning("baller 为空");
            return;
        }
        var skill = baller.data.skills[0];
        if (baller.currentExeAI && baller.currentExeAI && skill != null)
        {
            if (skill.currentExeBehavior != null && skill.currentExeBehavior.behavior != null && baller.currentExeAI.GetType().FullName.ToString().Equals(skill.currentExeBehavior.behavior.className))
            {
                return;
            }
        }
        AI<Baller> ai = baller.getPriorityAI(className);
        if (ai != null)
        {
            if (ai.executeState != AIExecuteState.Executing)
            {
                ai.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }

    //传球技能，添加buff
    public void addBuffDelay(Baller passBaller, Baller receiveBaller)
    {
        // Uses only the passer's first skill. Target 1101 and target 2107 both apply the buff to
        // the receiver; 2107 may also change energy.
        BUFFWrapper[] buffs = passBaller.data.skills[0].buffs;
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Length; i++)
            {
               var buffWrapper = buffs[i];
               if(buffWrapper!=null){
                    if(buffWrapper.target==1101){
                        receiveBaller.addBuffEffect(passBaller, receiveBaller, buffWrapper);
                        receiveBaller.addBuff(buffWrapper.clone());
                        receiveBaller.showBuffFlyingText(buffWrapper);
                    }
                     if (buffWrapper.target == 2107)
                    {
                        receiveBaller.addBuffEffect(passBaller, receiveBaller, buffWrapper);
                        receiveBaller.addBuff(buffWrapper.clone());
                        // For property 21, the receiver's energy changes by its own energyAdd, and
                        // the buff's isMinus chooses increase or decrease. The buff's own values
                        // do not set the amount.
                        if (buffWrapper.buff.cardPropertyId == 21)
                        {
                            float energyAdd = receiveBaller.data.energyAdd;
                            BloodChangeType bloodType = BloodChangeType.ADD;
                            if (buffWrapper.buff.isMinus)
                            {
                                bloodType = BloodChangeType.DECREASE;
                            }
                            receiveBaller.modifyEnergy(bloodType, energyAdd);
                        }
                        receiveBaller.showBuffFlyingText(buffWrapper);
                    }
               }
            }
        }
    }

    //起花技能，子弹头中的buff在接球员附近生效(中场核心v2.0)
    public void addBuffToBFromA(Baller aBaller, Baller bBaller)
    {
        // Does nothing when A has no first skill or its consumePoint is more than A's team points,
        // so an unaffordable skill neither buffs nor charges.
        if (aBaller.data.skills.Length==0 || aBaller.data.skills[0] == null || aBaller.data.skills[0].consumePoint > aBaller.team.data.points) return;

        BUFFWrapper[] buffs = aBaller.data.skills[0].buffs;
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Length; i++)
            {
               var buffWrapper = buffs[i];
               // Only buffs whose target is 1 go to B. Each buff is cloned, so B gets its own copy
               // and the skill's wrapper is left as it is.
               if(buffWrapper!=null && buffWrapper.target==1){
                    bBaller.addBuffEffect(aBaller, bBaller, buffWrapper);
                    bBaller.addBuff(buffWrapper.clone());
                    bBaller.showBuffFlyingText(buffWrapper);
               }
            }
        }
        // The skill name is shown whenever the cost check passed, even when no buff matched.
        var skillName = aBaller.data.skills[0].name;
        aBaller.showActiveFlyingText(skillName);
        //扣点
        if (aBaller.data.skills[0].consumePoint > 0)
        {
            // For example, consumePoint 3 and points 10 give changePoint -3, so points become 7.
            // The floating "-3" animation runs only for teamA and only while the gamePoint display
            // is active.
            var gamePoint  =current.gamePoint;
            int changePoint = -aBaller.data.skills[0].consumePoint;
            if (gamePoint != null && gamePoint.gameObject.activeSelf && aBaller.team==current.teamA)
            {
                StartCoroutine(gamePoint.floatingTextAnimation(Mathf.Abs(changePoint), "-", 0.5f));
            }
            aBaller.team.data.points += changePoint;
        }
    }
    //添加定向buff到指定的buff(C定向B的C)
    public void addDefineBuffDelayToDefineBaller(Baller passBaller, Baller receiveBaller, int buffId)
    {
        // Applies every buff in the passer's first skill whose id equals buffId to the receiver.
        // Any number of matching wrappers can be applied, including none.
        BUFFWrapper[] buffs = passBaller.data.skills[0].buffs;
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Length; i++)
            {
                var buffWrapper = buffs[i];
                if (buffWrapper != null && buffWrapper.buff.id==buffId)
                {
                    receiveBaller.addBuffEffect(passBaller, receiveBaller, buffWrapper);
                    receiveBaller.addBuff(buffWrapper.clone());
                    receiveBaller.showBuffFlyingText(buffWrapper);
                }
            }
        }
    }


    public void addDefineBuffDelay(Baller currentBaller, Baller lastHoldingBaller, int buffId)
    {
        BUFFWrapper[] buffs = currentBaller.data.skills[0].buffs;
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Length; i++)
            {
                var buffWrapper = buffs[i];
                if (buffWrapper != null && buffWrapper.buff.id == buffId)
                {
                    // Buff 11962 goes to every baller on currentBaller's team, currentBaller
                    // included. Each one also gets an energy change unless its
                    // forbitNormalEnergyAddPer lies strictly between 0 and 1.5.
                    if (buffWrapper.buff.id == 11962)
                    {
                        for (var bi = 0; bi < currentBaller.team.ballers.Length; bi++)
                        {
                            Baller otherBaller = currentBaller.team.ballers[bi];
                            otherBaller.addBuffEffect(currentBaller, otherBaller, buffWrapper);
                            otherBaller.addBuff(buffWrapper.clone());
                            otherBaller.showBuffFlyingText(buffWrapper);
                            if (otherBaller.data.forbitNormalEnergyAddPer > 0 && otherBaller.data.forbitNormalEnergyAddPer < 1.5f)
                            {

                            }
                            else
                            {
                                // For example, normalEnergyAddPer 20 and energy 50 give 10,
                                // applied as ADD. A negative result switches to DECREASE, but the
                                // value passed on is still the negative number.
                                float energyAdd = otherBaller.data.normalEnergyAddPer / 100f*otherBaller.data.energy;
                                BloodChangeType bloodType = BloodChangeType.ADD;
                                if (energyAdd < 0)
                                {
                                    bloodType = BloodChangeType.DECREASE;
                                }
                                otherBaller.modifyEnergy(bloodType, energyAdd);
                            }
                        }
                        Debug.Log(currentBaller.data.name + " buffId: " + buffId);
                    }

                    // Buff 11963 goes only to the baller who held the ball last. lastHoldingBaller
                    // must be non-null when the skill carries this id.
                    if (buffWrapper.buff.id == 11963)
                    {
                        lastHoldingBaller.addBuffEffect(currentBaller, lastHoldingBaller, buffWrapper);
                        lastHoldingBaller.addBuff(buffWrapper.clone());
                        lastHoldingBaller.showBuffFlyingText(buffWrapper);
                        Debug.Log(currentBaller.data.name + " buffId: " + buffId);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Triggers PassSkillUnionReceiveAI on each opponent within 5 units of currentBaller.
    /// Goalkeepers and the opposing team's best defender are skipped, because the best defender is
    /// handled by the grab logic.
    /// </summary>
    public void tryPassSkillUnionReceiveAI(Baller currentBaller)
    {
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller otherBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller.positionType == CardPostionMini.GK)
            {
                continue;
            }
            if (currentBaller.theOtherTeam.myTeamBestDefender != null && currentBaller.theOtherTeam.myTeamBestDefender == otherBaller)
            {
                continue;
            }
            if (currentBaller.disBetweenTwoPoints(otherBaller.transform.position, currentBaller.transform.position) <= 5)
            {
                otherBaller.tryInvokingReceiveAI<PassSkillUnionReceiveAI>(null);
            }
        }
    }

    /// <summary>
    /// Not random: steps a shared counter through 0–3 in a cycle. Once index4 is 0, the next calls
    /// return 1, 2, 3, 0, 1 and so on. The 5-, 6- and 7-step versions below work the same way on
    /// their own counters.
    /// </summary>
    public int random4Index()
    {
        index4++;
        if (index4 >= 4)
        {
            index4 = 0;
        }
        return index4;
    }

    public int random5Index()
    {
        index5++;
        if (index5 >= 5)
        {
            index5 = 0;
        }
        return index5;
    }

    public int random6Index()
    {
        index6++;
        if (index6 >= 6)
        {
            index6 = 0;
        }
        return index6;
    }

    public int random7Index()
    {
        index7++;
        if (index7 >= 7)
        {
            index7 = 0;
        }
        return index7;
    }

    /// <summary>
    /// Same 5-unit reaction as the pass-skill version, but only goalkeepers are skipped; the best
    /// defender can react too.
    /// </summary>
    public void tryShootOtherShowUnionReceiveAI(Baller currentBaller)
    {
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller otherBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller.positionType == CardPostionMini.GK)
            {
                continue;
            }
            if (currentBaller.disBetweenTwoPoints(otherBaller.transform.position, currentBaller.transform.position) <= 5)
            {
                otherBaller.tryInvokingReceiveAI<ShootOtherShowUnionReceiveAI>(null);
            }
        }
    }

    /// <summary>
    /// Resolves a pass skill against the opposing best defender. There is a roll only when that
    /// defender exists and is within 2 units; otherwise the pass succeeds outright. On success,
    /// nearby opponents then get the pass-skill receive AI.
    /// </summary>
    public bool tryPassSkillGrabUnionReceiveAI(Baller currentBaller, bool isForceSuccess = false)
    {
        bool isSuccess = false;
        if (currentBaller.theOtherTeam.myTeamBestDefender != null)
        {
            Baller othereBestDefender = currentBaller.theOtherTeam.myTeamBestDefender;
            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position) <= 2)
            {
                float successRate = DribblingSuccessRate(currentBaller);
                // Range(1, 101) yields an integer from 1 to 100, so the roll is 0.01–1.00. For
                // example, a rate of 0.6 succeeds on rolls 1–59, 59 percent, and a rate of 1
                // succeeds on rolls 1–99.
                isSuccess = UnityEngine.Random.Range(1, 101) / 100f < successRate;
                if (isForceSuccess)
                {
                    isSuccess = true;
                }
                if (isSuccess)
                {
                    // The defender's reaction is inverted: the passer's success plays the
                    // defender's grab-failure AI, and the passer's failure plays the grab-success
                    // AI.
                    othereBestDefender.tryInvokingReceiveAI<PassSkillGrabFailureUnionReceiveAI>(null);
                }
                else
                {
                    othereBestDefender.tryInvokingReceiveAI<PassSkillGrabSuccessUnionReceiveAI>(null);
                }
            }
            else
            {
                isSuccess = true;
            }
        }
        else
        {
            isSuccess = true;
        }
        if (isSuccess)
        {
            tryPassSkillUnionReceiveAI(currentBaller);
        }
        return isSuccess;
    }

    //传球控制球员的血量
    private float caculateHoldingBallerHP(Baller currentBaller)
    {
        // Scales the compete of currentBaller's last defender by 0.08. For example, compete 50
        // gives 4. No last defender gives 0.
        Baller currBaller = currentBaller.lastDefenseBaller;
        if (currBaller == null)
        {
            return 0;
        }
        float compete = currBaller.dataRevise.compete * 1f;
        float ratio = 0.08f * 1f;
        return compete * ratio;
    }

    //传球技能失败后，抢断方减少的HP
    private float caculateDefenderBallerHP(Baller currentBaller)
    {
        // Same 0.08 scaling as above, but on the given baller's own compete rather than its last
        // defender's.
        Baller currBaller = currentBaller;
        if (currBaller == null)
        {
            return 0;
        }
        float compete = currBaller.dataRevise.compete * 1f;
        float ratio = 0.08f * 1f;
        return compete * ratio;
    }

    //传球技能的成功率
    private float DribblingSuccessRate(Baller currentBaller)
    {
        // With no last defender the rate is 1. Otherwise the rate is half of dribbling over the
        // defender's tackle, raised by skillPassPer percent. For example, dribbling 100, tackle 50
        // and skillPassPer 20 give (2 / 2) × 1.2 = 1.2.
        Baller currBaller = currentBaller.lastDefenseBaller;
        if (currBaller == null)
        {
            return 1;
        }
        float skillPassPer = currentBaller.data.skillPassPer / 100f;
        float dribbleToTackle = (currentBaller.dataRevise.dribbling / currBaller.dataRevise.tackle) / 2.0f;
        float successRate = dribbleToTackle * (1 + skillPassPer);
        return successRate;
    }

    /// <summary>
    /// The isNormalShoot flag is cleared before the cooldown check, so a call refused by the
    /// cooldown still clears it.
    /// </summary>
    public void openShootCamera(float timeScale = 0.15f, float delay = 3f)
    {
        if(!GM.current.showSlowCamera){
            return;
        }
        if (isNormalShoot) {
            isNormalShoot = false;
        }
        // Cooldown: a new shoot camera is refused within ShootCameraTimeLimit seconds of the last
        // one. openHeadShootCamera also updates lastShootCameraTime, so it blocks this as well.
        if (Time.time - lastShootCameraTime <= ShootCameraTimeLimit)
        {
            return;
        }
        if (boardSkipButtonShootCamera==null)
        {
            boardSkipButtonShootCamera=CMM.current.ui.show<SkipButtonShootCamera>();
        }
        lastShootCameraTime = Time.time;
        // The camera saved here is what the close methods put back into switchCameras.current.
        lastCurrentCamera = current.switchCameras.current;
        shootPoint = football.transform.position;
        willShowShootCamera = true;
        // Time is slowed for delay seconds. The close coroutine waits in real time, so it still
        // fires after delay wall-clock seconds despite the 0.15 scale.
        GM.current.ScaleTimeTemporarily(timeScale, delay);
        current.switchCameras.gameObject.SetActive(false);
        if (CCMath.Randaom1_101() <= 50)
        {
            slowType = 1;
        }
        else
        {
            slowType = 2;
        }
        // Whatever the draw chose, slowType is set to 1 here, so the ShootCamera branch is the one
        // taken and closeShootCamera hides that camera.
        slowType = 1;
        if (slowType == 1)
        {
            ShootCamera shootCamera;
            // The camera is created once through the UI manager and kept in shootCamera_. Later
            // shots reactivate and re-aim the same instance.
            if (shootCamera_)
            {
                shootCamera_.gameObject.SetActive(true);
            }
            else
            {
                shootCamera = CMM.current.ui.show<ShootCamera>(CMM.current.ui.transform.parent);
                this.shootCamera_ = shootCamera;
            }
            ShootCameraController shootCameraController = shootCamera_.gameObject.GetComponent<ShootCameraController>();
            shootCameraController.correctCamera();
            current.switchCameras.current= shootCameraController.GetComponent<Camera>();
        }
        else {
            ShootGoalCenterCamera goalCenterCamera;
            if (goalCenterCamera_)
            {
                goalCenterCamera_.gameObject.SetActive(true);
            }
            else
            {
                goalCenterCamera = CMM.current.ui.show<ShootGoalCenterCamera>(CMM.current.ui.transform.parent);
                this.goalCenterCamera_ = goalCenterCamera;
            }
            ShootGoalCenterCameraController goalCenterCameraController = goalCenterCamera_.gameObject.GetComponent<ShootGoalCenterCameraController>();
            goalCenterCameraController.correctCamera();
            current.switchCameras.current = goalCenterCameraController.GetComponent<Camera>();
        }
        // closeShootCamera restores cameras only when needShowShootCamera is true, which this
        // method does not set.
        StartCoroutine(closeShootCamera0(delay));
    }

    IEnumerator closeShootCamera0(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        closeShootCamera();
    }

    public void closeShootCamera()
    {
        // The skip button is destroyed even when the early return below follows, so it never
        // outlives the timer.
        if (boardSkipButtonShootCamera != null)
        {
            GameObject.DestroyImmediate(boardSkipButtonShootCamera.gameObject);
            boardSkipButtonShootCamera = null;
        }
        if (!needShowShootCamera)
        {
            return;
        }
        // Restores the camera saved when the shoot camera opened, then reapplies the switcher's
        // current index before showing the switcher again.
        current.switchCameras.current = lastCurrentCamera;
        needShowShootCamera = false;
        willShowShootCamera = false;
        GM.current.StopScaleTime();
        int currentIndex = current.switchCameras.currentIndex;
        current.switchCameras.Switch(currentIndex);
        if (slowType == 1)
        {
            if (shootCamera_)
            {
                shootCamera_.gameObject.SetActive(false);
            }
        }
        else {
            if (goalCenterCamera_)
            {
                goalCenterCamera_.gameObject.SetActive(false);
            }
        }
   
        current.switchCameras.gameObject.SetActive(true);
        current.switchCameras.correctCurrentCamera();
    }
    /// <summary>
    /// Does the same restore as closeShootCamera without the needShowShootCamera gate, and leaves
    /// willShowShootCamera unchanged.
    /// </summary>
    public void forceCloseShootCamera(){
        if (boardSkipButtonShootCamera != null)
        {
            GameObject.DestroyImmediate(boardSkipButtonShootCamera.gameObject);
            boardSkipButtonShootCamera = null;
        }
        current.switchCameras.current= lastCurrentCamera;
        needShowShootCamera = false;
        GM.current.StopScaleTime();
        int currentIndex = current.switchCameras.currentIndex;
        current.switchCameras.Switch(currentIndex);
        if (slowType == 1)
        {
            if (shootCamera_)
            {
                shootCamera_.gameObject.SetActive(false);
            }
        }
        else
        {
            if (goalCenterCamera_)
            {
                goalCenterCamera_.gameObject.SetActive(false);
            }
        }
        current.switchCameras.gameObject.SetActive(true);
        current.switchCameras.correctCurrentCamera();
    }

    /// <summary>
    /// slowType always ends as 2 here, so the HeadShootCamera branch runs. isLookup only chooses
    /// how that camera is aimed.
    /// </summary>
    public void openHeadShootCamera(bool isLookup = false)
    {
        float timeScale = 0.15f;
        float delay = 3f;
        slowType = 1;
        UnityEngine.Random.Range(1, 101);
        slowType = 2;
        if (isLookup)
        {
            slowType = 2;
        }

        // The slowType assignments above happen even when slow cameras are off, so slowType
        // changes before this return.
        if (!GM.current.showSlowCamera)
        {
            return;
        }

        if (boardSkipButtonHeadShootCamera == null)
        {
            boardSkipButtonHeadShootCamera = CMM.current.ui.show<SkipButtonHeadShootCamera>();
        }
        // There is no cooldown check here, but the time is recorded, which starts
        // openShootCamera's cooldown.
        lastShootCameraTime = Time.time;
        lastCurrentCamera = current.switchCameras.current;

        GM.current.ScaleTimeTemporarily(timeScale, delay);
        this.switchCameras.gameObject.SetActive(false);
        if (slowType == 1)
        {
            ShootCamera shootCamera;
            if (shootCamera_)
            {
                shootCamera_.gameObject.SetActive(true);
            }
            else
            {
                shootCamera = CMM.current.ui.show<ShootCamera>(CMM.current.ui.transform.parent);
                this.shootCamera_ = shootCamera;
            }

            ShootCameraController shootCameraController = shootCamera_.gameObject.GetComponent<ShootCameraController>();
            shootCameraController.correctCamera();
            switchCameras.current = shootCameraController.GetComponent<Camera>();
        }
        else
        {
            if (headShootCamera_)
            {
                headShootCamera_.gameObject.SetActive(true);
            }
            else
            {
                headShootCamera_ = CMM.current.ui.show<HeadShootCamera>(CMM.current.ui.transform.parent);
            }
            // 头球扣篮镜头
            if (isLookup)
            {
                headShootCamera_.correctCameraForOnlyLookup();
            }
            else
            {
                headShootCamera_.correctCamera();
            }

            switchCameras.current = headShootCamera_.GetComponent<Camera>();
        }

        StartCoroutine(delayHeadShootCamera(delay));
        // Set after the coroutine starts, so a closeShootCamera call during this window passes its
        // needShowShootCamera gate.
        needShowShootCamera = true;
    }

    IEnumerator delayHeadShootCamera(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        closeHeadShootCamera();
    }

    /// <summary>
    /// Hides both the head and shoot cameras whatever slowType is, then clears the flag, restores
    /// normal time and restores the saved camera.
    /// </summary>
    public void closeHeadShootCamera()
    {
        if (boardSkipButtonHeadShootCamera != null)
        {
            GameObject.DestroyImmediate(boardSkipButtonHeadShootCamera.gameObject);
            boardSkipButtonHeadShootCamera = null;
        }
        needShowShootCamera = false;
        GM.current.StopScaleTime();
        switchCameras.current = lastCurrentCamera;
        int currentIndex = switchCameras.currentIndex;
        switchCameras.Switch(currentIndex);
        if (headShootCamera_)
        {
            headShootCamera_.gameObject.SetActive(false);
        }
        if (shootCamera_)
        {
            shootCamera_.gameObject.SetActive(false);
        }
        if (headShootCamera_)
        {
            headShootCamera_.gameObject.SetActive(false);
        }
        this.switchCameras.gameObject.SetActive(true);
        switchCameras.correctCurrentCamera();
    }

    /// <summary>
    /// Does not save lastCurrentCamera, so closing restores whatever camera a shoot or header
    /// camera saved last. Time is not slowed.
    /// </summary>
    public void openCornerCamera()
    {
        current.switchCameras.gameObject.SetActive(false);
        if (cornerKickCamera_)
        {
            cornerKickCamera_.gameObject.SetActive(true);
        }
        else {
            cornerKickCamera_ = CMM.current.ui.show<CornerKickCamera>(CMM.current.ui.transform.parent);
        }
        cornerKickCamera_.correctCamera();
        current.switchCameras.current = cornerKickCamera_.GetComponent<Camera>();
        StartCoroutine(delayCornerCamera());
    }

    IEnumerator delayCornerCamera()
    {
        // Waits cam_m.cornerCameraTime in real seconds, so the corner camera's duration does not
        // depend on the time scale.
        yield return new WaitForSecondsRealtime(GM.current.cam_m.cornerCameraTime);
        closeCornerCamera();
    }

    public void closeCornerCamera()
    {
        // Restores the camera from the last shoot or header camera opening, reapplies the switcher
        // index, and hides the corner camera.
        current.switchCameras.current = lastCurrentCamera;
        int currentIndex = current.switchCameras.currentIndex;
        current.switchCameras.Switch(currentIndex);
        if (cornerKickCamera_)
        {
            cornerKickCamera_.gameObject.SetActive(false);
        }
        current.switchCameras.gameObject.SetActive(true);
        current.switchCameras.correctCurrentCamera();
    }
}
