/*
 * Carries out a close-range push shot by a player holding the ball. If the ball is still in
 * flight, the player first runs to the pass point and waits out the flight. The player then walks
 * up to the ball, turns to goal, plays a left or right push clip chosen by the side of the shot
 * target, and after hitTime fires the ball with shootBallByResult. The shot result comes from
 * getShootResult, with overrides in some training states. stopThisAi undoes the animation,
 * collider, root motion and camera changes. The two subclasses at the end only change constructor
 * values.
 */
using UnityEngine;
using System.Collections;

public class PushShootAI : ShootWhileHoldingAI
{

    public PushShootAI()
    {
        ratio = 0.331f;
        // Raises level one step above the base.
        level++;
        param = AnimatorParam.PushShoot;

        // Clip names for the left and right pushes, chosen in execute by the side of the target.
        rqy = "ShootPushL";
        rqz = "ShootPushR";
    }

    /// <summary>
    /// Places the stand point next to the ball, offset by fractions of attackForward. The offset
    /// depends on whether the ball is behind the player along attack z and on which side of x = 0
    /// it lies. For example, with attackForward (0,0,1) and the ball behind the player at negative
    /// x, the offset is (0,0,-0.25).
    /// </summary>
    protected override Vector3 getStandPos(Vector3 fallPos, Baller currentBaller, Football football)
    {
        Vector3 firstPosition = football.transform.position;
        Vector3 secondPosition = Vector3.zero;

        //球在身后 好隐秘射门
        if ((football.transform.position - currentBaller.transform.position).z * currentBaller.team.attackForward.z < 0)
        {
            //左边顶角
            if (football.transform.position.x * currentBaller.team.attackForward.z < 0)
            {
                secondPosition = new Vector3(currentBaller.team.attackForward.x * -0.5f, currentBaller.team.attackForward.y * 0, currentBaller.team.attackForward.z * -0.25f);
            }
            else
            {
                secondPosition = new Vector3(currentBaller.team.attackForward.x * 0.5f, currentBaller.team.attackForward.y * 0, currentBaller.team.attackForward.z * -0.25f);
            }
        }
        //球在身前
        else
        {
            if (football.transform.position.x * currentBaller.team.attackForward.z < 0)
            {
                secondPosition = new Vector3(currentBaller.team.attackForward.x * 0.2f, currentBaller.team.attackForward.y * 0, currentBaller.team.attackForward.z * -0.25f);
            }
            else
            {
                secondPosition = new Vector3(currentBaller.team.attackForward.x * -0.2f, currentBaller.team.attackForward.y * 0, currentBaller.team.attackForward.z * -0.25f);
            }
        }
        return firstPosition + secondPosition;
    }

    /// <summary>
    /// Left empty, so the call just before shootBallByResult does nothing for this class.
    /// </summary>
    protected override void shootBallMoveing(Baller currentBaller)
    {

    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // -1 means no steal-forbid window until a scoring-type result sets it to 1.
        currentBaller.skillShootAIForbitStealTime = -1;
        currentBaller.stopTickMoveTo = false;
        currentBaller.useRootMotionBySkill = false;

        var football = CoreGameManager.current.football;

        // Waits out the aerial phase: runs to the pass point, then holds still there. The time
        // check comes after the yield, so at least one frame passes.
        if (CoreGameManager.current.isFlying())
        {
            Vector3 passPoint = football.passPosition;

            float standToExecuteFrameCount = football.flyTime - CoreGameManager.current.getKineticElapsedtime();

            float standCount = 0;
            bool isForbitMove = false;
            while (true)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }

                standCount += GM.current.deltaTime;
                if (!currentBaller.IsEnterArea(passPoint, 0.2f))
                {
                    currentBaller.ForwardTo(passPoint, currentBaller.getMaxVelocity(), passPoint);
                }
                else
                {
                    if (!isForbitMove)
                        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);
                }
                yield return new WaitForEndOfFrame();

                if (standCount >= standToExecuteFrameCount)
                    break;
            }
            currentBaller.resetTempVelocity(0, 0);
            passPoint = Vector3.zero;
        }

        // Records the ball position before the approach; executeDirect later uses it to judge the
        // kicking leg.
        Vector3 defaultfinalPosition = football.transform.position;

        //隐私射门乱动就无法触发施法
        currentBaller.setBodyColliderEnabled(false);

        // Walks onto the ball until within 0.5, aborting if possession is lost or the match stops
        // being normal.
        while (true)
        {
            if (!currentBaller.isHolder() || CoreGameManager.current.notNormalGame()
                || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);

            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position)
                             <= 0.5f)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        Vector3 judgeKickLeg = defaultfinalPosition;

        var dirData = genDirData(currentBaller, football);
        int probability = UnityEngine.Random.Range(1, 101);

        var forceShoot = currentBaller.getShootResult();

        // Training overrides: specific player ids in these states get a fixed result. In
        // TrainLongPassBall the result is a goal only when the player is beyond z = 35.
        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter
            && currentBaller.data.id == 90010)
        {
            forceShoot = SaveType.GoalIn;
        }

        if (CoreGameManager.current.matchState == MatchState.TrainLongPassBall
            && currentBaller.data.id == 90050)
        {
            if (currentBaller.transform.position.z > 35)
            {
                forceShoot = SaveType.GoalIn;
            }
            else
            {
                forceShoot = SaveType.UnSave;
            }
        }

        Vector3 targetPosition = currentBaller.getShootingPoint(forceShoot);

        Vector3 temp = currentBaller.transform.InverseTransformPoint(targetPosition);
        // Push side follows the target's lateral side in the player's own frame, and picks both
        // the clip and the foot transform.
        bool isLPush = temp.x < 0;

        bool isS = false;
        // Goal, push and save results open a 1-unit steal-forbid window and qualify for the shot
        // camera.
        if (forceShoot == SaveType.HasPushed ||
            forceShoot == SaveType.HasSaved || forceShoot == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1;
            isS = true;
        }

        //处理掉出场外的情况  可是如果门前准备射门时修改rootmotion的值 那么会导致动作异常 还原时也没成功 所以放在这里
        currentBaller.useRootMotionBySkill = true;

        // OPLeg comes from genDirData; it is set before the push clip starts so the animator uses
        // it from the first frame.
        currentBaller.animator.SetFloat("OPLeg", dirData.dir);
        beginAnimation(currentBaller);
        string name = isLPush ? rqy : rqz;
        currentBaller.animator.Play(name, 0, 0);
        currentBaller.animator.Update(0);

        // Kinetic flight must stop before the rigidbody is zeroed and disabled. Otherwise the
        // ball's transform placement below would be overwritten.
        CoreGameManager.current.stopKinetic();

        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        // A mirrored offset in the player's local frame, so the ball sits on the pushing foot's
        // side.
        Vector3 targetPos = isLPush
            ? new Vector3(-0.1680003f, 0.11f, 1f)
            : new Vector3(0.1680003f, 0.11f, 1f);

        football.transform.position = currentBaller.transform.TransformPoint(targetPos);

        float fxKickBallNeedTime = 12f;

        float lastShootBallerGoalMouthPointDis = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        // The camera needs teamA, a scoring-type result and a ball more than 12 from the goal
        // center. For example, 15 away opens it and 10 does not.
        if (isS && probability <= 100 && lastShootBallerGoalMouthPointDis > fxKickBallNeedTime &&
            currentBaller.team == CoreGameManager.current.teamA)
        {
            // FullName matches only the exact class, so PushShootSkillAI never sets isNormalShoot.
            if (GetType().FullName.Equals("PushShootAI"))
            {
                CoreGameManager.current.isNormalShoot = true;
            }


            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);

            CoreGameManager.current.playAnimKeyTime = true;
            CoreGameManager.current.AnimKeyTime = param.hitTime + 0.3f;

            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }

        onAnimationExecuting(currentBaller);
        executeDirect(currentBaller, judgeKickLeg);

        float playCounter = 0;
        Transform realYesBallT = isLPush ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Has no time cap: it waits until both hitTime has passed and the ball is within 0.3 of
        // the foot transform, leaving early only on stopAI or foul or pre-start states.
        while (true)
        {
            if (currentBaller.stopAI
                     || CoreGameManager.current.matchState == MatchState.Fouls
                     || CoreGameManager.current.matchState == MatchState.Fouling
                     || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (playCounter >= param.hitTime && currentBaller.disBetweenTwoPoints(realYesBallT.position, football.transform.position) <= 0.3f)
            {
                break;
            }
            playCounter += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        onBeforeRealExecute(currentBaller, null);

        CoreGameManager.current.lastShootBaller = currentBaller;

        //守门员有可能已经扑到球了
        if (!football.gameObject.activeSelf)
        {
            stopThisAi(currentBaller);
            yield break;
        }

        CoreGameManager.current.loadGrassFX();

        CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
        CoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);

        currentBaller.isUseOtherSHootAudio = false;
        shootBallMoveing(currentBaller);
        currentBaller.shootBallByResult(forceShoot, targetPosition);

        // The ending wait is shortened by 0.3. If waitingTimeWhenEnding is 0.3 or less, the loop
        // is skipped.
        playCounter = param.waitingTimeWhenEnding - 0.3f;

        while (playCounter > 0)
        {
            if (currentBaller.stopAI
                     || CoreGameManager.current.matchState == MatchState.Fouls
                    || CoreGameManager.current.matchState == MatchState.Fouling)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            playCounter -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        stopThisAi(currentBaller);
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        //恢复正常球员
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        //基本都是已经传球完毕了的状态
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeShootCamera();
        }
        CoreGameManager.current.football.shootStarting = false;
    }
}

/// <summary>
/// Adds one more level on top of PushShootAI and marks the AI as Initiative.
/// </summary>
public class PushShootSkillAI : PushShootAI
{
    public PushShootSkillAI()
    {
        ratio = 0.331f;
        level++;
        type = AIType.Initiative;
    }

}

/// <summary>
/// Differs from its base only by ratio 0.4.
/// </summary>
public class ShootAI : ShootWhileHoldingAI
{
    public ShootAI()
    {
        ratio = 0.4f;
    }
}
