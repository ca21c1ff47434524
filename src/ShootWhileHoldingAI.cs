using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


//我方/敌方拿球进攻方，中路射门
public class ShootWhileHoldingAI : HoldingBallAI
{
    protected float cannotHitY;
    protected bool autoTurnAround;
    protected bool forceMatch;
    protected StringBuilder sb = new StringBuilder();
    protected string ballFlyFxid = string.Empty;
    protected string rqy;
    protected string rqz;

    public ShootWhileHoldingAI()
    {
        ratio = 0.3f;
        ++level;

        param = AnimatorParam.ShootWhileHolding;
        sqrDitanceOfExecutingAnimation = 1.0f;
        priority = AIPriority.HighesetHigher;
        colorButton = 2;
        type = AIType.Joystick;
        rqy = "ShootWhileL";
        rqz = "ShootWhileR";
    }

    protected override void onBeforeRealExecute(Baller currentBaller, Baller nextBaller)
    {
        currentBaller.tryInvokingPassiveSkill("ShootingAICondition");
        //如果在禁区内
        if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
        }

        if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
        }

        //战术流
        if (CoreGameManager.current.lastKickedBallerSecond != null
            && CoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team
            && (Time.time - CoreGameManager.current.lastKickedBallerSecondShootTime) < 2f)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
        }

        //对方五个人都在禁区内
        int notInAreaCount = 0;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                notInAreaCount++;
            }
        }
       
        if (notInAreaCount >= 5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
    }


    protected virtual void beginAnimation(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
    }

    protected virtual void endAnimation(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    }

    protected virtual Vector3 getStandPos(Vector3 fallPos, Baller currentBaller, Football football)
    {
        return fallPos + currentBaller.team.attackForward.z * param.offsetPos;
    }

    protected virtual void executeDirect(Baller currentBaller, Vector3 target)
    {
       
    }

    protected virtual DirData genDirData(Baller currentBaller, Football football)
    {
        var dir = 1f;
        var trans = currentBaller.rightFootTransform;
        if (football.transform.position.x * currentBaller.team.attackForward.z < 0.0f)
        {
            dir = -1;
            trans = currentBaller.leftFootTransform;
        }
        return new DirData() { dir = dir, trans = trans };
    }

    protected override bool think(Baller currentBaller)
    {
        //如果runTopass检测到需要射门

        if (currentBaller.isDribblingThinkShootOK)
        {
            return true;
        }

        //VS,控制球转传组
#if true
        if (currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing)
        {
            return false;
        }
#endif

        if (currentBaller.isShootSkillAiExe(currentBaller)) {
            return false;
        }

        if (currentBaller.canShoot(this))
        {
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LM || currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
            {
                if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
                {
                    //如果band存在更好的传球线路，那么左前方和右前方球员就不去射门，有可能玩家VS自动战斗里面玩家控制者左前方，右前方球员
                    if (currentBaller.canDribblingPass(currentBaller))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        return false;
    }

    protected virtual bool breakCondition(Baller currentBaller, Football football, Vector3 standPos)
    {
        var dis = currentBaller.disBetweenTwoPoints(standPos, currentBaller.transform.position);
        if ((football.GetComponent<Rigidbody>().velocity.sqrMagnitude <= currentBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude) && dis < 1.5f)
        {
            return true;
        }
        return false;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou()) {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        if (currentBaller.theOtherTeam.GKBaller.isLuoYeFeiZhan()) {
            CoreGameManager.current.addDefineBuffDelayToDefineBaller(currentBaller, currentBaller.theOtherTeam.GKBaller, 11927);
        }

        CoreGameManager.current.football.isTapShootButton = true;

        currentBaller.skillShootAIForbitStealTime = -1;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }

        currentBaller.stopTickMoveTo = false;

        //执行CAR,CENTERING,DAG,WingBack的射门被拦截卡住就导致球还飞
        currentBaller.useRootMotionBySkill = false;

        var lastPosition = CoreGameManager.current.football;

        if (CoreGameManager.current.isFlying())
        {
            var tragetForBallerRun = lastPosition.passPosition;
            var waitTime = lastPosition.flyTime - CoreGameManager.current.getKineticElapsedtime();

            var elapsedtime = 0f;
            var isFlow = false;
            while (true)
            {
                if (elapsedtime >= waitTime)
                {
                    currentBaller.resetTempVelocity(0, 0);
                    tragetForBallerRun = default(Vector3);
                    break;
                }

                if (currentBaller.isHolder() && isMatchNormal() && !currentBaller.stopAI)
                {
                    elapsedtime += GM.current.deltaTime;
                    if (!currentBaller.IsEnterArea(tragetForBallerRun, 0.2f))
                    {
                        currentBaller.ForwardTo(tragetForBallerRun, currentBaller.getMaxVelocity(), tragetForBallerRun);
                    }
                    else
                    {
                        if (!isFlow)
                        {
                            currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                        }
                    }

                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
            }
        }

        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastPosition.transform.position) > 0.5f)
        {
            if (currentBaller.isHolder() && !CoreGameManager.current.notNormalGame() && !currentBaller.stopAI)
            {
                currentBaller.ForwardTo(lastPosition.transform.position, currentBaller.getMaxVelocity(), lastPosition.transform.position);
                yield return new WaitForEndOfFrame();
            }
            else
            {
                stopThisAi(currentBaller);
                yield break;
            }
        }

        var ballPosition = lastPosition.transform.position;

        currentBaller.setBodyColliderEnabled(false);
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

        currentBaller.useRootMotionBySkill = true;

        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        var savePostion = currentBaller.getShootResult();

        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {
            savePostion = SaveType.GoalIn;
        }
        if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall && currentBaller.data.id == 90050)
        {
            if (currentBaller.transform.position.z > 35)
            {
                savePostion = SaveType.GoalIn;
            }
            else
            {
                savePostion = SaveType.UnSave;
            }
        }

        var target = currentBaller.getShootingPoint(savePostion);
        var local = currentBaller.transform.InverseTransformPoint(target);
        var isMirror = local.x < 0;
        Vector3 ballPos = Vector3.zero;

        var ratNum = UnityEngine.Random.Range(1, 101);
        if (ratNum <= 25)
        {
            param = AnimatorParam.PushShoot;
            ballPos = isMirror ? new Vector3(-0.168000317f, 0.11f, 1f) : new Vector3(0.168000317f, 0.11f, 1f);
            rqy = "ShootPushL";
            rqz = "ShootPushR";
        }
        else if (ratNum > 25 && ratNum <= 50)
        {
            param = AnimatorParam.ShootWhileHolding;
            ballPos = isMirror ? new Vector3(-0.2289996f, 0.13f, 1.278999f) : new Vector3(0.2289996f, 0.13f, 1.278999f);
            rqy = "ShootWhileL";
            rqz = "ShootWhileR";
        }
        else if (ratNum > 50 && ratNum <= 75)
        {
            param = AnimatorParam.ShootWhileHolding2;
            ballPos = isMirror ? new Vector3(-0.1620005f, 0.13f, 1.494999f) : new Vector3(0.1620005f, 0.13f, 1.494999f);
            rqy = "ShootWhile2L";
            rqz = "ShootWhile2R";
        }
        else
        {
            param = AnimatorParam.ShootWhileHolding3;
            ballPos = isMirror ? new Vector3(-0.3669995f, 0.13f, 1.494999f) : new Vector3(0.3669995f, 0.13f, 1.494999f);
            rqy = "ShootWhile3L";
            rqz = "ShootWhile3R";
        }


        var totalTime = 12.0f;
        var keepTime = currentBaller.disBetweenTwoPoints(lastPosition.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        var shootMoto = false;

        if (savePostion == SaveType.HasPushed || savePostion == SaveType.HasSaved || savePostion == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1.0f;
            shootMoto = true;
        }


        var oldDir = ballPosition;
        var info = genDirData(currentBaller, lastPosition);
        currentBaller.animator.SetFloat("OPLeg", info.dir);
        beginAnimation(currentBaller);
        string operateAniName = "";
        if (isMirror)
        {
            operateAniName = rqy;
        }
        else
        {
            operateAniName = rqz;
        }
        currentBaller.animator.Play(operateAniName, 0, 0.0f);
        currentBaller.animator.Update(0.0f);

        CoreGameManager.current.stopKinetic();
        lastPosition.resetRigidbodyVelocity();
        lastPosition.setRigiboadyfalse();
        lastPosition.transform.position = currentBaller.transform.TransformPoint(ballPos);

        yield return new WaitForSeconds(0.1f);

        var showShootCamera = false;
        if (shootMoto && keepTime > totalTime && currentBaller.team == CoreGameManager.current.teamA)
        {
            if (GetType().FullName.Equals("ShootWhileHoldingAI"))
            {
                CoreGameManager.current.isNormalShoot = true;
            }
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.playAnimKeyTime = true;
            CoreGameManager.current.AnimKeyTime = param.hitTime + 0.3f;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
            showShootCamera = true;
        }

        if (!showShootCamera && currentBaller.team == CoreGameManager.current.teamA && GM.current.playerClub.isHuangMaVSBaSaGame && !GM.current.playerClub.needGuide(20301))
        {
            GM.current.playerClub.closeGuide(20301);
        }

        onAnimationExecuting(currentBaller);
        executeDirect(currentBaller, oldDir);

        var elapsedTime = 0f;
        var footTrans = isMirror ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        while (currentBaller.disBetweenTwoPoints(footTrans.position, lastPosition.transform.position) > 0.3f)
        {
            if (!currentBaller.stopAI && CoreGameManager.current.matchState != MatchState.Fouls && CoreGameManager.current.matchState != MatchState.Fouling && CoreGameManager.current.matchState != MatchState.TrainGameBeforeStart)
            {
                if (elapsedTime >= param.hitTime)
                {
                    break;
                }

                elapsedTime += GM.current.deltaTime;

                yield return new WaitForEndOfFrame();
            }
            else
            {
                stopThisAi(currentBaller);
                yield break;
            }
        }
        onBeforeRealExecute(currentBaller, null);
        CoreGameManager.current.lastShootBaller = currentBaller;

        if (!lastPosition.gameObject.activeSelf)
        {
            stopThisAi(currentBaller);
            yield break;
        }

        CoreGameManager.current.loadGrassFX();

        if (currentBaller.isMoDiBuff())
        {
            CoreGameManager.current.ballFlyDelayTime("1159", 0.0f, 0.5f);
        }

        if (currentBaller.isSkillMessiLighting() && shootMoto)
        {
            CoreGameManager.current.ballFlyDelayTime("2242", 0.2f, 0.5f);
            currentBaller.theOtherTeam.GKBaller.cutBloodGKBallerPercentage = 0.05f;
            currentBaller.theOtherTeam.GKBaller.isGKBallerCutBlood = true;
            var cutBloodCnt = 5;
            currentBaller.theOtherTeam.GKBaller.cutBloodGKBallerCount = cutBloodCnt;
            currentBaller.theOtherTeam.GKBaller.showBuffFX("11653", cutBloodCnt);
        }

        if (currentBaller.isSkillMessiBaShaZhiWang() && shootMoto)
        {
            CoreGameManager.current.ballFlyDelayTime("2242", 0.2f, 0.5f);
            currentBaller.theOtherTeam.GKBaller.cutBloodGKBallerPercentage = 0.08f;
            currentBaller.theOtherTeam.GKBaller.isGKBallerCutBlood = true;
            var cutBloodCnt = 5;
            currentBaller.theOtherTeam.GKBaller.cutBloodGKBallerCount = cutBloodCnt;
            currentBaller.theOtherTeam.GKBaller.showBuffFX("11653", cutBloodCnt);
        }

        if (currentBaller.isSkillWingerKiller() && shootMoto)
        {
            CoreGameManager.current.addBuffDelay(currentBaller, currentBaller.theOtherTeam.GKBaller);
        }

        CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);

        CoreGameManager.current.lastHoldingBaller = currentBaller;

        lastPosition.setColliderEnabled(true);

        currentBaller.isUseOtherSHootAudio = false;

        shootBallMoveing(currentBaller);

        currentBaller.shootBallByResult(savePostion, target);
        var waitingTime = param.waitingTimeWhenEnding;
        while (waitingTime > 0)
        {
            if (!currentBaller.stopAI && CoreGameManager.current.matchState != MatchState.Fouls && CoreGameManager.current.matchState != MatchState.Fouling && CoreGameManager.current.matchState != MatchState.TrainGameBeforeStart)
            {
                waitingTime -= GM.current.deltaTime;

                yield return new WaitForEndOfFrame();
            }
            else
            {
                stopThisAi(currentBaller);
                yield break;
            }
        }
        stopThisAi(currentBaller);
        yield break;
    }

    protected virtual void shootBallMoveing(Baller currentBaller)
    {
    }

    protected virtual Vector3 getFootballPos(Baller currentBaller)
    {
        var info = genDirData(currentBaller, CoreGameManager.current.football);
        var luOrRu = info.dir > 0.0f ? Vector3.left : Vector3.right;
        return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + luOrRu * 0.2f);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.skillShootAIForbitStealTime = -1;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);

        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeShootCamera();
        }

        CoreGameManager.current.football.shootStarting = false;
    }
}
