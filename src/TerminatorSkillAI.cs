/*
 * Runs a shot skill as a coroutine for the ball holder. If the ball is still in flight, the caster
 * steers to the pass point until the flight ends, then closes on the ball. It then stops, faces
 * the goal center, places the ball in front of the chosen foot and shoots according to
 * getShootResult. The body collider is disabled first, and every later exit goes through
 * stopThisAi, which restores the collider, velocity, root motion and steal window and closes the
 * shot camera. The run rewrites the animation fields param, L and R, and playFX is the overridable
 * strike-effect hook.
 */
using System.Collections;
using UnityEngine;


public class TerminatorSkillAI : LongBallSkillAI
{
	public TerminatorSkillAI()
	{
		ratio = 0.1118f;//速度70
		param = AnimatorParam.SkillTerminator;
		L = "TerminatorL";
		R = "TerminatorR";
	}

	/// <summary>
	/// Patch 20339 takes over when registered; otherwise this returns the executeSkill iterator.
	/// </summary>
	protected override IEnumerator execute(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(20339))
		{
			return IFix.WrappersManagerImpl.GetPatch(20339).__Gen_Wrap_95(this, currentBaller);
		}
		return executeSkill(currentBaller);
	}

	private IEnumerator executeSkill(Baller currentBaller)
	{
        // Calls addBuffToBFromA with the opposing goalkeeper and the caster only when isShiZiHou
        // holds for that keeper.
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        CoreGameManager.current.football.isTapShootButton = true;

        currentBaller.skillShootAIForbitStealTime = -1;//技能，禁止抢断的时间
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        var ball = CoreGameManager.current.football;
        var lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;

        // Stays off for the whole skill; only stopThisAi turns it back on, which is why every exit
        // path calls it.
        currentBaller.setBodyColliderEnabled(false);

        //如果在飞行状态，开始拖球
        if (CoreGameManager.current.isFlying())
        {
            var ballPosition = ball.passPosition;
            // Flight time still left; the loop steers toward passPosition until within 0.2 units,
            // then zeroes velocity, and aborts if the caster stops being the holder.
            var remainTime = ball.flyTime - CoreGameManager.current.getKineticElapsedtime();
            var currentTime = 0f;
            bool isEnterArea = false;

            while (currentTime < remainTime)
            {
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }

                currentTime += GM.current.deltaTime;

                if (!currentBaller.IsEnterArea(ballPosition, 0.2f)) currentBaller.ForwardTo(ballPosition, currentBaller.getMaxVelocity(), ballPosition);
                else if (!isEnterArea) currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0);

                yield return new WaitForEndOfFrame();
            }
            currentBaller.resetTempVelocity(0, 0);
            ballPosition = new Vector3();
        }

        //跟上去
        var ballOrPeople = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastHoldingBaller.transform.position);
        // Close in until within 2 units; the first distance is measured to the last holder and
        // later ones to the ball, while followTimeLimit is decremented per frame and not reset in
        // this method.
        while (ballOrPeople > 2f && followTimeLimit > 0f)
        {
            lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
            currentBaller.ForwardTo(ball.transform.position, currentBaller.getMaxVelocity(), ball.transform.position);

            // Aborts as soon as any other player becomes lastHoldingBaller.
            if (!isMatchNormal() || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller != currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();

            ballOrPeople = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, ball.transform.position);
            followTimeLimit -= GM.current.deltaTime;
        }

        //播放音效
        var soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);

        currentBaller.setTempVelocity(Vector3.zero, 0, 0);

        //转向门将
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        //射门相关参数
        var currentShootDistance = 12f; //最大射门距离
        var distanceToTarget = currentBaller.disBetweenTwoPoints(ball.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        var shootType = currentBaller.getShootResult();

        // Forces a goal result for one player id in this training match state.
        if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {
            shootType = SaveType.GoalIn;
        }

        //射门点
        Vector3 shootingPoint = currentBaller.getShootingPoint(shootType);

        //是否使用左脚
        Vector3 relativePos = currentBaller.transform.InverseTransformPoint(shootingPoint);
        // relativePos is in the player's own frame, so its x sign gives the side for either team.
        bool isLeft = relativePos.x < 0;

        //是否使用瞬间启动
        var isFastShot = false;
        // Only these three results mark a fast shot and open a 1-second steal-forbid window; any
        // other result keeps the -1 set earlier.
        if (shootType == SaveType.HasPushed || shootType == SaveType.HasSaved || shootType == SaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            isFastShot = true;
        }

        //停止拖球动作
        CoreGameManager.current.stopKinetic();
        // Waits frame by frame until stopKinetic has taken effect, logging an error on each frame
        // it has not.
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");

            yield return new WaitForEndOfFrame();
        }

        // Overwrites the fields set in the constructor, so param, L and R keep these values after
        // this run; hitTime and waitingTimeWhenEnding below come from ShootWhileHolding.
        param = AnimatorParam.ShootWhileHolding;
        // Local offset in front of the caster, mirrored on x for the foot; for an unscaled caster
        // at the origin facing +z, the left-foot ball lands at (-0.229, 0.13, 1.279).
        var ballPos = isLeft ? new Vector3(-0.22899960f, 0.13f, 1.278999f) : new Vector3(0.22899960f, 0.13f, 1.278999f);

        // 切换播放动作
        L = "ShootWhileL";
        R = "ShootWhileR";
        var currentAnimalStatus = isLeft ? L : R;

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.Play(currentAnimalStatus, 0, 0);
        currentBaller.animator.Update(0);

        //移动足球到脚前
        ball.resetRigidbodyVelocity();
        ball.setRigiboadyfalse();
        ball.transform.position = currentBaller.transform.TransformPoint(ballPos);

        yield return new WaitForSeconds(0.1f);

        //瞬间启动且超出最大射门距离时，打开射门镜头
        if (isFastShot && distanceToTarget > currentShootDistance && currentBaller.team == CoreGameManager.current.teamA)
        {
            CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            CoreGameManager.current.AnimKeyTime = param.hitTime;
            CoreGameManager.current.openShootCamera(0.15f, 3f);
        }

        //等待动作击球时间，4种情况。1：射手在停止，2：犯规，3：不足100毫秒，4：正常
        float hitCountDown = 0;
        var ballInTransform = isLeft ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Exits when the ball is within 0.3 units of the foot anchor or after param.hitTime of
        // frame time; stopAI, foul or pre-start states abort instead.
        while (currentBaller.disBetweenTwoPoints(ballInTransform.position, ball.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling || CoreGameManager.current.matchState == MatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (hitCountDown < param.hitTime)
            {
                hitCountDown += GM.current.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            else
            {
                break;
            }
        }

        CoreGameManager.current.lastShootBaller = currentBaller;

        //俩步骤合并-使用绝杀开启高光
        if (ball.gameObject.activeSelf)
        {
            CoreGameManager.current.lastHoldingBaller = currentBaller;

            ball.setColliderEnabled(true);

            playFX();

            currentBaller.isUseOtherSHootAudio = true;

            // The skill id and buff test choose between the two delay presets passed to
            // ballFlyDelayTime.
            if (currentBaller.data.skillId1 == 1165 || currentBaller.isMoDiBuff())
            {
                CoreGameManager.current.ballFlyDelayTime("1159", 0, 0.5f);
            }
            else
            {
                CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
            }

            currentBaller.shootBallByResult(shootType, shootingPoint);
        }

        //球员重新回到防守队形
        var hitTime = 0f;
        // Keeps the caster in the skill for waitingTimeWhenEnding of frame time; only stopAI cuts
        // this short.
        while (hitTime < param.waitingTimeWhenEnding)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            hitTime += GM.current.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// Undoes what executeSkill set up; it closes the camera and clears shootStarting even when no
    /// shot was taken.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        if (IFix.WrappersManagerImpl.IsPatched(20347))
        {
            IFix.WrappersManagerImpl.GetPatch(20347).__Gen_Wrap_7(this, currentBaller);
            return ;
        }

        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.skillShootAIForbitStealTime = -1;
        CoreGameManager.current.closeShootCamera();
        CoreGameManager.current.football.shootStarting = false;
    }

    /// <summary>
    /// Default strike effect loads the grass effect unless a patch or subclass replaces it.
    /// </summary>
    protected virtual void playFX()//特效函数
    {
        if (IFix.WrappersManagerImpl.IsPatched(20343))
        {
            IFix.WrappersManagerImpl.GetPatch(20343).__Gen_Wrap_2(this);
            return;
        }
        CoreGameManager.current.loadGrassFX();
    }

    #region 兼容旧IFix

	/// <summary>
	/// Calls the base execute directly, bypassing this class's override.
	/// </summary>
	public System.Collections.IEnumerator slt(Baller P0)
    {
        return base.execute( P0);
    }

    /// <summary>
    /// Calls the base stopThisAi directly, skipping the cleanup done by this class's override.
    /// </summary>
    public void slu(Baller P0)
    {
        base.stopThisAi( P0);
    }

    #endregion
}
