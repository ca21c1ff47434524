/*
 * Runs a curved shot skill for the ball holder. The baller first runs to a stand position by the
 * ball. The baller then freezes, faces the opposing goal, fetches a free-kick shot result and
 * plays a left or right shooting animation chosen by the side the goal lies on. The ball is kicked
 * by that result after the animation reaches param.hitTime, and the effect stays until
 * param.waitingTimeWhenEnding runs out. Every exit from execute goes through stopThisAi, which
 * restores the root motion, the collider, the steal protection and the camera state changed here.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 月牙弯弓
/// </summary>
public class PRIVORACurveOfACrescentMoonAI : PRIVORAShootWhileHoldingAI {
    /// <summary>
    /// Set fresh on each run from the goal's local side. It chooses both the animation name and
    /// which foot's effect is shown.
    /// </summary>
    private bool left;
    public PRIVORACurveOfACrescentMoonAI() {
        level = 200;
        ratio = 0.1118f;
        type = DFCAIType.Initiative;
        param = PRIVORAAnimatorParam.ShootWhileHolding;
        leftShootAnimName = "ShootWhileL";		//动画左
        rightShootAnimName = "ShootWhileR";	//动画右
        ballFlyFxid = "3072";
    }


    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        // Steal protection is cleared at the start. It is raised to 1 only after a saved, pushed
        // or goal result is known.
        currentBaller.skillShootAIForbitStealTime = -1;
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        //盘带到射门的距离
        Vector3 standPos = football.transform.position;

        //一上来就要站在球前面
        currentBaller.resetTempVelocity(0, 0);
        // The stand position is recomputed on each pass from the ball's targetPosition, because
        // the ball may still be moving. The run is abandoned as soon as the baller loses the ball
        // or stopAI is set. The loop ends once breakCondition holds.
        while (true) {
            standPos = getStandPos(football.targetPosition, currentBaller, football);
            if (!breakCondition(currentBaller, football, standPos)) {
                currentBaller.ForwardTo(standPos, currentBaller.getMaxVelocity(), standPos);
                if (!currentBaller.isHolder() || currentBaller.stopAI) {
                    stopThisAi(currentBaller);
                    yield break;
                }
                yield return mms;
                continue;//让球员向目标位置跑
            } else {
                break;
            }
        }

        // A free kick taken with this skill returns the match to Normal before the shot. The Fouls
        // and Fouling checks below then only react to new interruptions.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick) {
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        }

        // Velocity is zeroed, the body collider is turned off and root motion is switched on so
        // the animation moves the baller. stopThisAi reverses all three.
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.useRootMotionBySkill = true;

        //这时候球员已经在射门位置
        //朝向对方的球门
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);


        //射门结果 region
        PRIVORASaveType shootResult = currentBaller.getFreeKickShootResult();
        // Only HasPushed, HasSaved and GoalIn results get steal protection and the shoot camera.
        // Any other result shoots without them.
        bool needShowcamera = false;
        if( shootResult == PRIVORASaveType.HasPushed||shootResult == PRIVORASaveType.HasSaved ||shootResult == PRIVORASaveType.GoalIn){
            
            //穿透传球让射门AI 在成功时禁止断球
            currentBaller.skillShootAIForbitStealTime = 1f;
            needShowcamera = true;
        }
        //endregion

        ///脚下转方法
        Vector3 footPos = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);

        left = false;
        if (footPos.x < 0) {
            left = true;
        }

        string aniName = left ? leftShootAnimName : rightShootAnimName;

        // Playing from normalized time 0 and then calling Update(0) applies the first pose in this
        // frame, before onAnimationExecuting and the effect lookup run.
        currentBaller.animator.Play(aniName, 0, 0);
        currentBaller.animator.Update(0);
        onAnimationExecuting(currentBaller);
        GameObject effectTransform = getFX(currentBaller, left);
        PRIVORACoreGameManager.current.showOrHideEffect(effectTransform, true);

        PRIVORACoreGameManager.current.stopKinetic();
        //至关重要的语句！
        while (PRIVORACoreGameManager.current.isKineticUpdate()) {
            UnityEngine.Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return mms;
        }

        //物理开关
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        /**
        * 实现球员之间的配合
        * 一个射门的时候另外一个球员马上向前面跑你，无球跑位，无球射门
        */
        if (needShowcamera && currentBaller.team == PRIVORACoreGameManager.current.teamA)//只有玩家自己射才有这个过程出现
        {
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.playAnimKeyTime = true;
            // The key time covers the hit plus 0.30 seconds of flight. For example, a hitTime of
            // 0.5 gives 0.8.
            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime + 0.30f;//这个时间为了等待球飞出去
            PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
        }
        //先等动画播放到位
        float totalTime = param.hitTime;
        // Counts down the hit time using CMM.current.deltaTime. With a hitTime of 0.5 and a step
        // of 0.02 this takes about 25 passes. stopAI or a foul state aborts the skill before the
        // ball is kicked.
        while (totalTime > 0) {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls
                || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling) {
                stopThisAi(currentBaller);
                yield break;
            }
            totalTime -= CMM.current.deltaTime;
            yield return mms;
        }

        onBeforeRealExecute(currentBaller);

        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;

        // An inactive ball is not kicked, but the ending wait below still runs.
        if (football.gameObject.activeSelf) {
            PRIVORACoreGameManager.current.loadGrassFX();
            PRIVORACoreGameManager.current.ballFlyDelayTime("3072", 0.2f, 0.5f);
            PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
            football.setColliderEnabled(true);
            currentBaller.freeKickBallByResult(shootResult);
        }

        float waitingTime = param.waitingTimeWhenEnding;

        while (waitingTime > 0f) {

            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls
                || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling) {
                // stopThisAi does not hide the foot effect, so each exit after the effect is shown
                // hides it first.
                PRIVORACoreGameManager.current.showOrHideEffect(effectTransform, false);
                stopThisAi(currentBaller);
                yield break;
            }
            waitingTime -= CMM.current.deltaTime;
            yield return mms;
        }
        PRIVORACoreGameManager.current.showOrHideEffect(effectTransform, false);
        stopThisAi(currentBaller);

    }

    /// <summary>
    /// Parses the first skill's fxId as an int, so a non-numeric id makes int.Parse throw. Returns
    /// null when the chosen foot has no matching child.
    /// </summary>
    protected virtual GameObject getFX(PRIVORABaller currentBaller, bool left) {
        GameObject effectTransform = null;
        int fxId = int.Parse(currentBaller.data.skills[0].fxId);
        if (left) {
            effectTransform = getFootTransform(currentBaller.leftFootTransform, fxId);
        } else {
            effectTransform = getFootTransform(currentBaller.rightFootTransform, fxId);
        }
        return effectTransform;
    }

    protected GameObject getFootTransform(Transform footTransform, int fxId) {
        GameObject effectTransform = null;
        if (footTransform != null) {
            for (int i = 0, length = footTransform.childCount; i < length; i++) {
                Transform child = footTransform.GetChild(i);
                // Matches clones named after the id, for example "12(Clone)" for fxId 12. The loop
                // does not stop at a match, so the last matching child wins.
                if (child != null && child.name.Equals(fxId + "(Clone)")) {
                    effectTransform = child.gameObject;
                }
            }
        }
        return effectTransform;
    }

    /// <summary>
    /// Undoes everything execute changes on the baller: velocity, root motion, the body collider
    /// and steal protection. It also closes the shoot camera if one is shown and clears the ball's
    /// shootStarting flag.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller){
        //至关重要的状态还原
		currentBaller.resetTempVelocity(0, 0);
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled(true);
        currentBaller.skillShootAIForbitStealTime = -1;
        if (PRIVORACoreGameManager.current.needShowShootCamera) {
            PRIVORACoreGameManager.current.closeShootCamera();
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }

}
