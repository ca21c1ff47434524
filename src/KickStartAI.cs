/*
 * Plays the kickoff pass. think fires only in the KickStart match state, and only for the player
 * who last held the ball; ready also needs the player active, grounded and not busy. execute picks
 * a receiver and plays the kick animation. After param.hitTime it calls executeTarget, which shows
 * the half-start screen once per half, passes to nextBaller_ and switches the match to Normal. It
 * then waits out param.waitingTimeWhenEnding, marks the ball as passed and stops the AI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using Spine;
using DarkTonic.MasterAudio;

public class KickStartAI : PassAI
{
    /// <summary>
    /// ratio is raised relative to the base PassAI value, and the AI is typed as Basis.
    /// </summary>
    public KickStartAI()
    {
        ratio += 0.132f;
        type = AIType.Basis;
    }

    protected override bool ready(Baller currentBaller)
    {
        return currentBaller.gameObject.activeSelf && currentBaller.onGround && !currentBaller.AIBusy;
    }

    protected override bool think(Baller currentBaller)
    {
        if (CoreGameManager.current.matchState == MatchState.KickStart
            && CoreGameManager.current.lastHoldingBaller == currentBaller) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the active, non-goalkeeper teammate closest to the kicker by straight-line distance;
    /// OrderBy is stable, so equal distances keep team order.
    /// </summary>
    protected override Baller findPassedBaller(Baller currentBaller)
    {
        //使用最接近的球员
        List<Baller> ballers_ = new List<Baller>();

        foreach (var baller in currentBaller.team.ballers) {
            if (baller.gameObject.activeSelf && baller != currentBaller && baller.positionType != CardPostionMini.GK) {
                ballers_.Add(baller);
            }
        }

        ballers_ = ballers_.OrderBy(a => Vector3.Distance(a.transform.position, currentBaller.transform.position)).ToList();
        return ballers_[0];
    }

    /// <summary>
    /// nextBaller_ must already be set because passBall uses it. The match state only becomes
    /// Normal after the pass is issued.
    /// </summary>
    protected void executeTarget(Baller currentBaller, Vector3 newPositionForBall)
    {
        currentBaller.team.exitWaittingStand();
        currentBaller.theOtherTeam.exitWaittingStand();

        if (!CoreGameManager.current.hasEnterHalfTime) {
            // The shown flags make the intro run once per half. In guide state the first-half
            // commentary and screen are skipped, but the flag is still set.
            if (!CoreGameManager.current.hasShowEnterFirstTime) {
                CoreGameManager.current.hasShowEnterFirstTime = true;
                if (!CoreGameManager.current.guideState) {
                    CMM.current.StopCommentary();
                    // Range(0, 100) < 50 picks each kickoff clip half the time.
                    if (UnityEngine.Random.Range(0, 100) < 50) {
                        CMM.current.playCommentary("1_kickoff_1", 1);
                    }
                    else {
                        CMM.current.playCommentary("2_kickoff_1", 1);
                    }
                    CMM.current.ui.show<FirstHalfStart>();
                }

            }
        }
        else {
            if (!CoreGameManager.current.hasShowEnterSecondTime) {
                CoreGameManager.current.hasShowEnterSecondTime = true;
                CMM.current.ui.show<SecondHalfStart>();
            }
        }

        currentBaller.passBall(newPositionForBall, nextBaller_, PassType.Normal);
        CoreGameManager.current.matchState = MatchState.Normal;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(false);
        Football football = CoreGameManager.current.football;

        currentBaller.setTempVelocity(Vector3.zero);

        //传球长传
        nextBaller_ = findPassedBaller(currentBaller);
        // A high ball can replace the nearest receiver with a teammate inside the kicker's heading
        // area.
        bool longpass = isNeedPassHighBall(currentBaller, nextBaller_);
        needHeading_ = longpass;
        if (longpass) {
            ballersInHeadingArea_.Clear();
            foreach (var baller in currentBaller.team.ballers) {
                //排除守门员
                if (baller.gameObject.activeSelf && baller != currentBaller && baller.positionType != CardPostionMini.GK) {
                    if (currentBaller.inHeadingArea(currentBaller, baller)) {
                        ballersInHeadingArea_.Add(baller);
                    }
                }
            }
            if (ballersInHeadingArea_.Count > 0) {
                // Candidates are sorted by header rating and the index is capped at 2, so at most
                // the third-best header is chosen.
                var ballers = ballersInHeadingArea_.OrderByDescending(a => a.data.header).ToArray();
                int countX = ballers.Length;
                int index = CCMath.RandaomA_B(0, countX);
                index = Mathf.Min(2, index);
                nextBaller_ = ballers[index];
            }
        }
        Vector3 newPositionForBall = GenerateBallNewPosition(currentBaller, football, nextBaller_);
        currentBaller.isHeadIKEnabled = true; // 传球前头转动
        currentBaller.useRootMotionBySkill = true;

        param = getParam(currentBaller, newPositionForBall);

        // The animation state is param.stateName with an L or R suffix; a target to the kicker's
        // left plays the R variant.
        L = param.stateName + "L";
        R = param.stateName + "R";
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        var firstHalfAnim = currentBaller.isLeftOfMe(newPositionForBall) ? R : L;
        currentBaller.animator.Play(firstHalfAnim, 0, 0);
        // Play restarts layer 0 at time 0, and Update(0) applies that pose right away instead of
        // on the next animator tick.
        currentBaller.animator.Update(0);

        CoreGameManager.current.nextBaller = nextBaller_;
        CoreGameManager.current.isOffLineAction = CoreGameManager.current.isBallerOffLine(nextBaller_);
        if (CoreGameManager.current.isOffLineAction) {
            newPositionForBall = nextBaller_.transform.position;
        }
        float executeTime = 0f;
        // The ball is not struck until param.hitTime has passed in the animation.
        while (executeTime < param.hitTime) {
            executeTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The integer Range excludes its maximum, so one of clips 1 to 3 is chosen.
        int randomCount = UnityEngine.Random.Range(1, 4);
        CMM.current.soundEffect.volume = 1f;
        string audioStr = "Audio/_21KickBall" + randomCount;
        CMM.current.playSoundEffect(audioStr);

        onAnimationExecuting(currentBaller);

        currentBaller.setFootIK(true);


        isKickWhenExecute = true;

        onBeforeRealExecute(currentBaller, nextBaller_);
        currentBaller.team.lastPassBaller = currentBaller;

        int randomHitSound = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1f;
        if (randomHitSound == 1) {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        // Possession is cleared before executeTarget issues the pass.
        CoreGameManager.current.possessingBaller = null;
        executeTarget(currentBaller, newPositionForBall);

        executeTime = 0f;
        while (executeTime < param.waitingTimeWhenEnding) {
            executeTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // isPassedBall is set only after the ending wait, just before the AI stops.
        CoreGameManager.current.isPassedBall = true;

        stopThisAi(currentBaller);

    }

    /// <summary>
    /// The pass always aims at the receiver's current position.
    /// </summary>
    protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        return nextBaller.transform.position;
    }


}
