/*
 * Drives a headed shot by the player receiving an aerial pass. While the ball flies, the player
 * runs to the ground point under the pass, faces the opponent goal, holds a heading pose until the
 * clip must start, then plays a left or right heading clip and sends the ball on with
 * headShootBall. getParam chooses the clip from the goal's angle and sets playSoundTime, which the
 * animation loop later reads. currentMagnitude holds last frame's ball-to-pass-point distance, so
 * a growing distance ends the attempt. Every exit from execute goes through stopThisAi, which
 * restores collider, root motion and camera state.
 */
using UnityEngine;
using System.Collections;

public class HeadShootAI : UnionReceiveAI
{
    protected bool isGoalKickResetPos_;

    protected Baller nextBaller_;

    protected Vector3 finalStandPos_;

    /// <summary>
    /// Holds only a fixed default within this class.
    /// </summary>
    protected float canNotGetBallHight = 1f;

    //当前缓慢计算的最小速度方差
    protected float currentMagnitude = 999999f;

    //是否是边卫抢顶
    private bool isLastDefenseBallerExe = false;

    /// <summary>
    /// Delay into the hit animation before the heading sound plays; written by getParam and read
    /// only in execute's hit loop.
    /// </summary>
    private float playSoundTime = 0;

    public HeadShootAI()
    {
        param = AnimatorParam.HeadReceive;
        // Adds 0.001 to whatever ratio the base constructor set, so this AI sits just above its
        // base.
        ratio = ratio + 0.001f;
        colorButton = 3;
        priority = AIPriority.HighesetHigher;
    }

    protected float landPointY(Baller currentBaller)
    {
        return 2.4f;
    }

    /// <summary>
    /// Fires passive-skill hooks just before contact; execute calls it with a null nextBaller.
    /// Exactly one of the in-area and out-of-area hooks fires, since they test the same position.
    /// </summary>
    protected override void onBeforeRealExecute(Baller currentBaller, Baller nextBaller)
    {
        currentBaller.tryInvokingPassiveSkill("ShootingAICondition");
        if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
        }
        if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
        }

        // The flow hook needs the previous kicker to be a teammate who shot less than 2 seconds
        // ago.
        if (CoreGameManager.current.lastKickedBallerSecond != null)
        {
            if (CoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team
                && Time.time - CoreGameManager.current.lastKickedBallerSecondShootTime < 2f)
            {
                currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
            }
        }
        // Counts opponents standing inside their own goal area; five or more fires the
        // crowded-area hook.
        int count = 0;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                count++;
            }
        }
        if (count >= 5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;

        Vector3 passPoint = football.passPosition;
        Vector3 passPointXZ = passPoint;
        passPointXZ.y = 0;

        football.needChangeVelicity = false;

        // Time left in the ball's flight, accumulated later in the same unit as deltaTime.
        // waitCount is the time left before the hit clip must start so its hit frame meets the
        // ball: for example 1.5 flight minus 0.5 elapsed gives 1.0, and with hitTime 0.4 the
        // player has 0.6 to get into place.
        float standToExecuteFrameCount = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
        //标识球员一进入攻防便执行到落地那个动作所使用的事件 因为有提踵所使用的事件无法计算
        param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        float waitCount = standToExecuteFrameCount - param.hitTime;

        currentBaller.resetTempVelocity(0, 0);
        currentMagnitude = 999999;

        float standCount = 0;
        // Abort if the ball is moving away from the pass point, the player already has the ball,
        // another player became the last holder, or the run took longer than waitCount.
        while (true)
        {
            if (currentBaller.disBetweenTwoPoints(football.transform.position, passPoint)
                 > currentMagnitude || CoreGameManager.current.possessingBaller == currentBaller
                 || currentBaller != CoreGameManager.current.lastHoldingBaller
                 || standCount > waitCount)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            // Stands still once within 0.2 of the pass point projected to the ground (y = 0).
            if (currentBaller.IsEnterArea(passPointXZ, 0.2f))
            {
                break;
            }

            currentBaller.ForwardTo(passPointXZ, currentBaller.getMaxVelocity(), passPointXZ);

            currentMagnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPoint);
            standCount += GM.current.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        //站好后面朝门 获取当前动作属性
        Vector3 faceDirection = currentBaller.theOtherTeam.goalmouthCenterPoint;
        currentBaller.TurnToAtOnce(faceDirection);
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);

        isLastDefenseBallerExe = false;
        currentMagnitude = 999999;
        currentBaller.setBodyColliderEnabled(false);
        // Subtracts the time spent running, so the wait ends when the hit clip must start. In the
        // example above, a 0.25 run leaves 0.35 of waiting.
        float waitingToPlayCount = standToExecuteFrameCount - param.hitTime - standCount;
        
        float waitingToPlayStartCount = 0f;

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play("HeadingWaitting", 0, 0);
        // Update(0) applies the new state this frame instead of on the next animator tick.
        currentBaller.animator.Update(0);

        while (waitingToPlayStartCount <= waitingToPlayCount)
        {
            //边卫抢顶
            if (currentBaller.lastDefenseBaller != null && !isLastDefenseBallerExe
                && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.lastDefenseBaller.transform.position) <= 1f)
            {
                isLastDefenseBallerExe = true;
                string _stateName12 = "A";
                if (currentBaller.transform.InverseTransformPoint(currentBaller.lastDefenseBaller.transform.position).x < 0)
                {
                    _stateName12 = "B";
                }
                string _stateName321 = "ChestBattle" + CoreGameManager.current.getChestingRandomIndex() + _stateName12;
                currentBaller.animator.Play(_stateName321, 0, 0);
                currentBaller.animator.Update(0);
            }

            if (currentBaller.stopAI 
                || currentBaller.disBetweenTwoPoints(football.transform.position, passPoint)
                > currentMagnitude || currentBaller != CoreGameManager.current.lastHoldingBaller
                || CoreGameManager.current.possessingBaller == currentBaller 
                || (CoreGameManager.current.matchState != MatchState.LineHandBall 
                && CoreGameManager.current.notNormalGame()))
            {
                currentBaller.animator.Play("Run6ForWaiting");
                currentBaller.animator.Update(0);

                stopThisAi(currentBaller);
                yield break;
            }

            currentMagnitude = currentBaller.disBetweenTwoPoints(football.transform.position, passPoint);
            waitingToPlayStartCount += GM.current.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        //执行动作 如果是敌方则播放动画 无论如何都会计算能否踢到球
        if (!currentBaller.isLastHoldingBallerStealed)
        {
            // A stolen ball still plays the clip, but contact is skipped.
            isKickWhenExecute = true;
        }
        else
        {
            isKickWhenExecute = false;
        }

        //不是自由发挥的球员 且是我方的顶球
        bool bestCamera = false;

        CMM.current.soundEffect.volume = 1;

        // The result is fixed before the clip plays and is passed to headShootBall at contact.
        var result = currentBaller.getHeadShootResult();

        if (isKickWhenExecute)
        {
            // Only a goal, push or save outcome by teamA gets the key-time slow-down and heading
            // camera. bestCamera then picks the heading sound over the random kick sounds.
            if (result == SaveType.HasPushed ||
                result == SaveType.HasSaved || result == SaveType.GoalIn)
            {
                if (currentBaller.team == CoreGameManager.current.teamA)
                {
                    CoreGameManager.current.playAnimKeyTime = true;
                    CoreGameManager.current.AnimKeyTime = param.hitTime;
                    CoreGameManager.current.openHeadShootCamera(false);
                    bestCamera = true;
                }
            }
        }

        // The L or R clip follows the side the goal lies on in the player's local frame.
        bool isLeft = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
        string stateName = param.stateName + (isLeft ? "L" : "R");
        currentBaller.animator.Play(stateName, 0, 0);
        currentBaller.animator.Update(0);

        onAnimationExecuting(currentBaller);

        float animationCount = 0;
        float playSoundCounter = 0;
        bool playSoundIsComing = false;

        while (animationCount < param.hitTime)
        {
            animationCount += GM.current.deltaTime;
            //执行动画时球员必须处于free状态 否则该执行不执行
            if (currentBaller != CoreGameManager.current.lastHoldingBaller
                || currentBaller.stopAI
                || (CoreGameManager.current.matchState != MatchState.Normal
                && CoreGameManager.current.matchState != MatchState.CornerKick
                && CoreGameManager.current.matchState != MatchState.CornerKickNext
                && CoreGameManager.current.notTrainGame()))
            {
                stopThisAi(currentBaller);
                yield break;
            }

            playSoundCounter += GM.current.deltaTime;

            //自己播放声效
            if (bestCamera && playSoundCounter > playSoundTime && !playSoundIsComing)
            {
                playSoundIsComing = true;
                CMM.current.playSoundEffectBackup4("Audio/headShootNormal");
            }

            yield return new WaitForEndOfFrame();
        }

        onBeforeRealExecute(currentBaller, null);

        //如果执行那么顶球
        if (isKickWhenExecute)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            CoreGameManager.current.stopKinetic();
            // Contact snaps the ball to the head transform after kinetic flight stops, so the new
            // flight starts from the head.
            football.transform.position = currentBaller.ballHeadTranform.position;

            // If the first skill slot holds id 1162 and its active skill really ran, that flag is
            // consumed and "1162" is used as the fly-delay key instead of "320".
            if (currentBaller.data.skills[0] != null && currentBaller.data.skills[0].id == 1162 && currentBaller.isRealExeActiveSkill)
            {
                currentBaller.isRealExeActiveSkill = false;
                CoreGameManager.current.ballFlyDelayTime("1162", 0.2f, 0.5f);
            }
            else
            {
                CoreGameManager.current.ballFlyDelayTime("320", 0.2f, 0.5f);
            }

            string _stateName11 = "CardName/" + currentBaller.baseData.sound;
            CMM.current.playCommentary(_stateName11, 1);
            CMM.current.playCommentary("_40head_shoot", 1);
            currentBaller.team.teamStatisticData.passSuccessNumber++;
            CoreGameManager.current.lastShootBaller = currentBaller;
            CoreGameManager.current.lastHoldingBaller = currentBaller;
            CoreGameManager.current.football.setColliderEnabled(true);
            currentBaller.headShootBall(result);
            CoreGameManager.current.football.isFx = true;
        }

        // An int Range with an exclusive upper bound yields 1 or 2, choosing one of two kick
        // sounds.
        int soundEffectEx2 = UnityEngine.Random.Range(1, 3);
        if (!bestCamera)
        {
            if (soundEffectEx2 == 1)
            {
                CMM.current.playSoundEffect("Audio/_21KickBall1");
            }
            else
            {
                CMM.current.playSoundEffect("Audio/_21KickBall2");
            }
        }
        //等待动作播放完毕
        animationCount = 0;
        while (animationCount < param.waitingTimeWhenEnding)
        {
            animationCount += GM.current.deltaTime;
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Atan2(x, z) of the goal in this.transform's frame gives the signed angle from forward, and
    /// the absolute value makes left and right symmetric. For example, local (1,0,1) gives 45° and
    /// HeadingFace, (1,0,-0.5) gives about 117° and HeadingSide, and (0.2,0,-1) gives about 169°
    /// and HeadingBack. The branch also sets playSoundTime.
    /// </summary>
    protected AnimatorParam getParam(Vector3 targetDirection)
    {
        AnimatorParam result = param;
        Vector3 player_fwd = this.transform.InverseTransformPoint(targetDirection);
        //当计算角度的值接近于 0 的时候 会产生方向突变 比如从187 转向 -170时突然变成 10度 导致动作与预期不符 

        float _angle_ = Mathf.Atan2(player_fwd.x, player_fwd.z);//这个是弧度  
        float absPlayerFwdX = Mathf.Abs(player_fwd.x);
        float absPlayerFwdZ = Mathf.Abs(player_fwd.z);

        // When both components are below 0.01 the goal is at the player's own position, so the
        // angle is forced to 0 (face heading).
        if (absPlayerFwdX >= 0f && absPlayerFwdX < 0.01f
            && absPlayerFwdZ >= 0f && absPlayerFwdZ < 0.01f)
        {
            _angle_ = 0f;
        }

        float angle = _angle_ * Mathf.Rad2Deg;//这个是角度
        angle = Mathf.Abs(angle);

        if (angle <= 60)//头前方面
        {
            result = AnimatorParam.HeadingFace;
            playSoundTime = 0.04f;
        }
        else if (angle <= 120)//头左侧面
        {
            result = AnimatorParam.HeadingSide;
            playSoundTime = 0.32f;
        }
        else//头侧后方面
        {
            result = AnimatorParam.HeadingBack;
            playSoundTime = 0.26f;
        }
        return result;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        // Leaves the chest challenge clip by switching to the run clip.
        if (isLastDefenseBallerExe)
        {
            currentBaller.animator.Play("Run6ForWaiting");
            currentBaller.animator.Update(0);
        }

        CoreGameManager.current.football.shootStarting = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0, 0);
        // Clears the receiver and the steal flag so the next receive starts fresh.
        CoreGameManager.current.receivingBaller = null;
        currentBaller.isLastHoldingBallerStealed = false;
        //基本都是已经传球完毕了的状态
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeHeadShootCamera();
        }
    }
}
