/*
 * Performs a throw-in for the side that did not put the ball out. think picks the correct sideline
 * thrower for the half the ball left from. Behind a splash transition, execute places the thrower,
 * the ball and both teams. It may then divert to an active skill; otherwise it throws to a
 * teammate. State is shared through CoreGameManager.current flags such as canPress,
 * isShowCountImage, isClickCountImage and matchState. The throw ends only once the ball is back
 * inside the field, after which matchState returns to Normal and stopThisAi restores the thrower.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineHandBallAI : SingleMatchNoramlAI
{
    private string stateName = "LineThrowBallWaiting";

    public LineHandBallAI() : base()
    {
        param = AnimatorParam.LineThrowBall;
        priority = AIPriority.Higher;
        level++;
        ratio = 0.33f;
    }

    protected override bool ready(Baller currentBaller) { return baseReady(currentBaller) && CoreGameManager.current.matchState == MatchState.LineHandBall; }
    protected override bool think(Baller currentBaller)
    {
        bool isAttackLeft = false;
        // The product is positive when attack z and exit x share a sign. For example,
        // attackForward.z = 1 and outSidePoint.x = 30 give 30, so the right-side thrower is
        // expected; outSidePoint.x = -30 gives -30 and selects the left-side thrower.
        if (currentBaller.team.attackForward.z * CoreGameManager.current.football.outSidePoint.x > 0)
        {
            isAttackLeft = true;
        }

        bool isRightBaller = false;
        if (isAttackLeft)
        {
            // Throwers are matched by data.id, not by object reference.
            if (currentBaller.team.rightLineThrowBaller.data.id == currentBaller.data.id)
            {
                isRightBaller = true;
            }
        }
        else
        {
            if (currentBaller.team.leftLineThrowBaller.data.id == currentBaller.data.id)
            {
                isRightBaller = true;
            }
        }

        // Also needs an active football and a recorded lastOutSideBaller from the other team, so
        // the side that put the ball out never takes the throw.
        return CoreGameManager.current.football.gameObject.activeSelf && CoreGameManager.current.lastOutSideBaller != null 
            && currentBaller.team != CoreGameManager.current.lastOutSideBaller.team && isRightBaller;
    }

    /// <summary>
    ///     執行Action
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        bool isNeedChhangeBaller  = false;
        // The splash callback may swap team ballers; in that case the coroutine ends right after
        // the splash, with no repositioning, no throw and no stopThisAi call.
        yield return StartCoroutine(CoreGameManager.current.openDisplaySplash(() =>
        {
            if (GM.current.playerClub.isChangeBaller)
            {
                GM.current.playerClub.isChangeBaller = false;
                CoreGameManager.current.changeTeamBaller();
                CoreGameManager.current.isYellowCardNeedShow = true;
                isNeedChhangeBaller = true;
            }
        }));
        if (isNeedChhangeBaller)
        {
            yield break;

        }

        var football = CoreGameManager.current.football;
        // The flag is set for any non-empty pvpState or when the thrower's team object is named
        // TeamA; otherwise it keeps its current value.
        if (GM.current.playerClub.pvpState != "" || currentBaller.team.gameObject.name.Equals("TeamA"))
        {
            football.flagOfLineBall = true;  //用於輔助足球海碰撞的判斷
        }

        CoreGameManager.current.canPress = true;

        currentBaller.setTempVelocity(Vector3.zero);
        CMM.current.playCommentary("_37throw_in" + UnityEngine.Random.Range(1, 3), 1);
        Vector3 outSidePosition = football.outSidePoint; //足球際外的位置
        // Pulls an exit point beyond either end line back inside. With field.Length 100 and z =
        // -55, the half-length is 50, so z becomes -(50 - 3) = -47 and y is set to 0.
        if (Mathf.Abs(outSidePosition.z) > GM.current.field.Length * 0.5f)
        {
            outSidePosition.z = (Mathf.Sign(outSidePosition.z) * (GM.current.field.Length * 0.5f - 3));
            outSidePosition.y = 0;
        }
        CoreGameManager.current.stopKinetic();

        currentBaller.ResetAnimatorData();

        currentBaller.transform.position = outSidePosition;
        float xDir = 0;
        // Only the sign matters here: it matches outSidePosition.x, the side of the field the
        // thrower stands on.
        if (outSidePosition.x > 0)
        {
            xDir = 5;
        }
        else
        {
            xDir = -5;
        }

        currentBaller.TurnToAtOnce(new Vector3(xDir, 0, 0));
        CoreGameManager.current.lastHoldingBaller = currentBaller;
        CoreGameManager.current.switchCameras.current.transform.LookAt(currentBaller.transform);  //修正切換攝影機的方向
        currentBaller.displayFootballAvatar();  //足球外形大小設置為原始大小

        // Velocity is cleared and physics turned off before the ball goes to the left hand, so it
        // stays put while the thrower waits.
        football.resetRigidbodyVelocity();
        // 設定足球為不受物理引擎影響
        football.setRigiboadyfalse();

        football.transform.position = currentBaller.leftHandTransform.position;
        // Both teams are repositioned relative to the thrower while the splash still covers the
        // screen; it closes on the next step.
        currentBaller.team.lineBallResetOurBallersPosition(currentBaller);
        currentBaller.theOtherTeam.lineBallResetTheirBallersPosition(currentBaller);

        Baller reciver = null;

        // The change-baller board is shown only when the opening callback set
        // isYellowCardNeedShow.
        yield return StartCoroutine(CoreGameManager.current.closeDisplaySplash(() => { if (CoreGameManager.current.isYellowCardNeedShow) CoreGameManager.current.ShowChangeTeamBallerBoard(); }));

        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play("LineThrowBallWaiting", 0, 0);
        currentBaller.animator.Update(0);

        // The skill branch runs only when skills[0] has a behavior and its skillType is 9; every
        // other case goes straight to the throw.
        if (currentBaller.data.skills[0] != null && currentBaller.data.skills[0].currentExeBehavior != null && currentBaller.data.skills[0].currentExeBehavior.behavior != null)
        {
            if (currentBaller.data.skills[0].skillType == 9)
            {
                // In auto-play or for teamB, the skill fires by chance. randomSkillRate is
                // compared with MatchSkillHomeOdds for teamA or skillGuestOdds for teamB, and the
                // team's points must cover activeSkillPoints.
                if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
                {
                    BallerAICondition bc = currentBaller.data.skills[0].triggerAICondition;
                    if (bc != null)
                    {

                        AI<Baller> ai = currentBaller.findSkillAI();
                        bool hasBallerSkill = false;
                        if (currentBaller.team == CoreGameManager.current.teamA && currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
                        {
                            hasBallerSkill = true;
                        }
                        else if (currentBaller.team == CoreGameManager.current.teamB && currentBaller.randomSkillRate < currentBaller.data.skillGuestOdds)
                        {
                            hasBallerSkill = true;
                        }

                        if (hasBallerSkill && bc.ready(currentBaller, ai, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                        {
                            // The throw is abandoned: this AI stops, the skill's cost is spent,
                            // and the behavior's class is flagged to run instead.
                            stopThisAi(currentBaller);
                            exeActiveSkill(currentBaller);
                            exeActionAI(currentBaller, currentBaller.data.skills[0].currentExeBehavior.behavior.className);
                            yield break;
                        }
                    }
                }
                else
                {
                    // On the manual path leftTime stays 0 unless the skill is unlocked, ready and
                    // affordable, so without those the countdown is skipped.
                    float leftTime = 0;
                    BallerAICondition bc = currentBaller.data.skills[0].tapAICondition;
                    if (bc != null)
                    {
                        AI<Baller> ai = currentBaller.findSkillAI();
                        if (currentBaller.isUnLock(1) && bc.ready(currentBaller, ai, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                        {
                            // Opens a 3-second window counted with GM.current.deltaTime. A click
                            // on the count image stops this AI before the throw; expiry hides the
                            // image and falls through to the throw.
                            leftTime = 3;
                            CoreGameManager.current.isShowCountImage = true;
                            CoreGameManager.current.isClickCountImage = false;
                        }
                    }

                    while (leftTime > 0)
                    {
                        leftTime -= GM.current.deltaTime;

                        if (CoreGameManager.current.isClickCountImage )
                        {
                            CoreGameManager.current.isShowCountImage = false;
                            stopThisAi(currentBaller);
                            yield break;
                        }

                        yield return new WaitForEndOfFrame();
                    }

                    CoreGameManager.current.isShowCountImage = false;
                    CoreGameManager.current.isClickCountImage = false;
                }

            }

        }

        /*
         * ball out
         */
         reciver = currentBaller.team.findBallerNearestBall(currentBaller);

        // The receiver is the baller findBallerNearestBall returns; head IK stays off until
        // stopThisAi turns it back on.
        currentBaller.isHeadIKEnabled = false;
        currentBaller.lookTarget = reciver.transform;

        currentBaller.TurnToAtOnce(reciver.transform.position);
        
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.animator.Play(param.stateName, 0, 0);
        currentBaller.animator.Update(0);
        /*
         * 球飛起來
         */
        yield return new WaitForSeconds(param.hitTime);

        football.setColliderEnabled(false);

        currentBaller.hideFootballAvatar();
        currentBaller.setBodyColliderEnabled(false);
        isKickWhenExecute = true;
        currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");
        football.transform.position = currentBaller.footballAvatarPosition;

        // The pass target is the receiver's current position raised to y = 0.5.
        Vector3 ballInFeild = reciver.transform.position;
        ballInFeild.y = 0.5f;
        currentBaller.passBall(ballInFeild, reciver, PassType.LineHand);

        
        //set首次拿球
        CoreGameManager.current.possessingBaller = null;

        // A receiver outside the field clears the flag immediately rather than after the ball
        // re-enters.
        if (GM.current.field.isOutSide(reciver.transform.position))
        {
            football.flagOfLineBall = false;
        }
        
        /*
         * ball in
         */
        while (GM.current.field.isOutSide(football))
            yield return new WaitForEndOfFrame();

        // Runs only after the loop above sees the ball inside the field. Both teams are unfrozen,
        // and after 0.1 seconds the flag is cleared and play set to Normal; the collider and AI
        // state follow 0.35 seconds later.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        yield return new WaitForSeconds(0.1f);

        football.flagOfLineBall = false;
        // 設置比賽狀態
        CoreGameManager.current.matchState = MatchState.Normal;

        yield return new WaitForSeconds(0.35f);

        /*
         * end
         */
        currentBaller.setBodyColliderEnabled(true);
        stopThisAi(currentBaller);
    }
    private void exeActionAI(Baller baller, string className)
    {
        // Unity's bool conversion makes this return for a null or destroyed baller.
        if (!baller)
            return;

        var ai = baller.getPriorityAI(className);
        // An AI that is already executing is left alone; any other state is changed to
        // ReadyForExecuting.
        if (ai != null && ai.executeState != AIExecuteState.Executing)
        {
            ai.executeState = AIExecuteState.ReadyForExecuting;
        }

    }

    private void exeActiveSkill(Baller currentBaller)
    {
        CMM.current.playSoundEffect("Audio/exeSkill");
        string skillName = currentBaller.data.skills[0].name;
        currentBaller.showActiveFlyingText(skillName);
        if (currentBaller.data.skills[0].consumePoint > 0)
        {
            // The cost is activeSkillPoints, applied only when consumePoint is positive. For
            // example, with a cost of 3 and team points of 10, teamA sees "-" with 3 when the
            // point display is active, and points drop to 7.
            int delta = -currentBaller.data.activeSkillPoints;
            GamePoint gp = CoreGameManager.current.gamePoint;
            if (gp != null && gp.gameObject.activeSelf)
            {
                if (currentBaller.team == CoreGameManager.current.teamA)
                {
                    StartCoroutine(gp.floatingTextAnimation((int)Mathf.Abs(delta), "-", 0.5f));
                }
            }
            currentBaller.team.data.points += delta;
        }
        currentBaller.tryInvokingSkill0ExAI();
    }


    void resetShootButton()
    {
        CoreGameManager.current.canPress = true;
    }

    /// <summary>
    /// Reached from the skill, click and normal-throw paths. It hides the count image, restores
    /// head IK and the end animator value, looks at the football, clears velocity and re-enables
    /// canPress.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        CoreGameManager.current.isShowCountImage = false;

        currentBaller.lookTarget = CoreGameManager.current.football.transform;
        currentBaller.isHeadIKEnabled = true;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.lookTarget = football.transform;
        currentBaller.resetTempVelocity();

        resetShootButton();
    }
}
