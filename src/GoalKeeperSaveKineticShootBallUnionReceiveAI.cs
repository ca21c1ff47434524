/*
 * Times a goalkeeper's save against a shot already in flight while the keeper stays in place. The
 * remaining flight time decides whether the shot data's normal animation can still reach its hit
 * frame in time; if it cannot, the speed variant is used. After the hit frame, extra energy is
 * consumed and doSaveBall resolves the save. The ending pause follows, and a ball held by hand
 * leads to a goal throw. Under one guide condition, the match is then frozen until the guide panel
 * closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 射门时 非对方配合 一方静止 一方运动时 守门员做的
/// </summary>
public class GoalKeeperSaveKineticShootBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
    public GoalKeeperSaveKineticShootBallUnionReceiveAI()
    {
        level++;
        ratio = 0.71f;
        param = AnimatorParam.SaveBall;
        priority = AIPriority.Medium;
        paramFixTime = 0.25f;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        GoalKeeper goalKeeper = currentBaller as GoalKeeper;
        reset();
        exePassive(goalKeeper);

        initData(goalKeeper);
        goalKeeper.setTempVelocity(Vector3.zero, 0);
        ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime();

        // This replaces param, which the constructor set to SaveBall, with the parameter set
        // chosen from the shot data.
        setAnimationParams(true);
        // This delay makes the hit frame land when the ball arrives: with 0.8 s of flight left and
        // a hitTime of 0.5, the keeper waits 0.3 s and then plays for 0.5 s.
        var waitTime = ballFlyTime_ - param.hitTime;
        // A negative delay means the normal animation would reach its hit frame too late, so the
        // speed variant is taken. If the delay is still negative, the wait loop is skipped and the
        // animation starts at once.
        if (waitTime < 0)
        {
            setAnimationParams(false);
            waitTime = ballFlyTime_ - param.hitTime;
        }
        while (waitTime > 0)
        {
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }
        goalKeeper.isHeadIKEnabled = false;
        // Head IK is turned off and root motion on, so the animation itself moves the keeper.
        goalKeeper.useRootMotionBySkill = true;
        goalKeeper.animator.Play(stateName_, 0, 0);
        goalKeeper.animator.Update(0);

        waitTime = param.hitTime;
        while (waitTime > 0)
        {
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }

        // Both calls happen at the hit frame, with the energy consumed before the save is
        // resolved.
        doConsumeExtEnergy(goalKeeper, saveType_);
        doSaveBall(goalKeeper, football);

        // 需加滞留
        waitTime = param.waitingTimeWhenEnding;
        while (waitTime > 0)
        {
            yield return new WaitForEndOfFrame();
            waitTime -= GM.current.deltaTime;
        }
        if (goalKeeper.isHoldBallByHand)
        {
            if (CoreGameManager.current.matchState == MatchState.HalfTime ||
                CoreGameManager.current.matchState == MatchState.Timeout ||
                CoreGameManager.current.matchState == MatchState.KickOff ||
                CoreGameManager.current.matchState == MatchState.Fouls ||
                CoreGameManager.current.matchState == MatchState.Fouling)
            {
                goalKeeper.hideFootballAvatar();
            }
            else
            {
                CoreGameManager.current.matchState = MatchState.GoalThrow;
            }
        }
        // The keeper's AI is stopped before any guide appears, so the pause below does not hold up
        // the save's cleanup.
        stopThisAi(goalKeeper);
        // 这个引导需要在扑救完成后，等待前端的表现时间，避免打断前端表现
        if (goalKeeper.team == CoreGameManager.current.teamB && CoreGameManager.current.yongCupGuideState && GM.current.playerClub.needGuide(603)
            && !GM.current.playerClub.needGuide(604))
        {
            // Shown only for team B's keeper while yongCupGuideState is set, when guide 603 is
            // still needed and 604 is not.
            GuideCommonMatchSpeak guide = CMM.current.ui.show<GuideCommonMatchSpeak>();
            guide.loadData(new int[] { 604 });
            while (!guide.isRealClose)
            {
                // The time scale is forced to 0 on every frame the guide is open, so the match
                // stays paused until isRealClose. After that, guide 604 is closed and the normal
                // time scale restored.
                if (Time.timeScale != 0)
                {
                    CoreGameManager.current.setTimeScale(0);
                }
                yield return new WaitForEndOfFrame();
            }
            GM.current.playerClub.closeGuide(604);
            CoreGameManager.current.resetTimeScale();

            guide.gameObject.SetActive(false);
            guide = null;
        }
    }

    private void setAnimationParams(bool isTimeOK)
    {
        // Picks the shot data's normal or speed parameter set, then the L or R state according to
        // isParamLeft; stateName_ is the state execute plays.
        if (isTimeOK) param = shootData_.param;
        else param = shootData_.speedParam;

        if (shootData_.isParamLeft)
            stateName_ = param.stateName + "L";
        else stateName_ = param.stateName + "R";
    }
}
