/*
 * Match-state AI behaviours for ballers. PRIVORAMoodAI plays two timed mood animations after a
 * goal for players not on the scoring team, then walks them back to formation while the goal or
 * celebrate state lasts. Its foul subclasses reuse the same coroutine for the fouling player, or
 * hold the other players in a waiting stand. Each behaviour is checked through ready then think
 * before execute runs, and stopThisAi undoes what execute changed on the baller.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using DG.Tweening;


public class PRIVORAMoodAI : PRIVORASingleMatchNoramlAI {

    /// <summary>
    /// The match state this behaviour follows; subclasses overwrite it after the base constructor
    /// has set Goal, and the execute loops compare against it.
    /// </summary>
    protected PRIVORAMatchState state_;
    /// <summary>
    /// Seconds each mood animation runs, indexed by mood index; MoodAmount on the animator is the
    /// index plus one.
    /// </summary>
    protected float[] moodStateTimes;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORAMoodAI() {
        // Each constructor in the chain adds one, so this class ends one level above its base, the
        // foul AI two and the other-baller foul AI three.
        level++;
        priority = DFCAIPriority.High;
        state_ = PRIVORAMatchState.Goal;
        
        moodStateTimes = new float[] { 3.56f, 4.96f, 2.63f, 5f, 5.167f, 5f, 5f, 2.63f, 2.63f, 2.63f, 2.63f };
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        // Celebrate is accepted too, so the behaviour stays eligible when a goal moves on to
        // celebration.
        return baseReady(currentBaller) && (PRIVORACoreGameManager.current.matchState == state_ || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate);
    }


    protected override bool think(PRIVORABaller currentBaller) {
        // Only players whose team did not score the last goal take this behaviour.
        return currentBaller.team != PRIVORACoreGameManager.current.lastGoalTeam;
    }


    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        // The baller is stopped and its body collider turned off for the mood sequence; stopThisAi
        // turns the collider back on on every exit path.
        currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.useRootMotionBySkill = true;

        //守门员胜利时需要归位
        if (currentBaller.positionType == PRIVORACardPostionMini.GK) {
            (currentBaller as PRIVORAGoalKeeper).setKeeperSideMoveAmountBool(false);
        }

        currentBaller.animator.SetInteger("MoodAmount", -2);
        // Example: an index of 2 sets MoodAmount 3 and waits moodStateTimes[2] = 2.63 s.
        int moodIndex = PRIVORACoreGameManager.current.random7Index();
        int moodAmount = moodIndex + 1;
        currentBaller.animator.SetInteger("MoodAmount", moodAmount);

        float nextMoodStateTime = moodStateTimes[moodIndex];
        float currentMoodStateTime = 0;

        // Time is summed from the game's own delta time, one step per frame, until it reaches the
        // mood's duration.
        while (currentMoodStateTime < nextMoodStateTime) {
            currentMoodStateTime += CMM.current.deltaTime;
            //庆祝状态预先跳出所有动作控制
            if (PRIVORACoreGameManager.current.clickSkipCelebrateButton || (PRIVORACoreGameManager.current.matchState != state_ && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)) {
                // Setting MoodAmount to 0 before leaving stops the mood animation on the animator.
                currentBaller.animator.SetInteger("MoodAmount", 0);
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }
        currentBaller.animator.SetInteger("MoodAmount", 0);
        yield return new WaitForEndOfFrame();

        // The second mood is the next index, wrapping past 6 to 0; from index 6 it plays
        // MoodAmount 1 for 3.56 s.
        moodIndex++;
        if (moodIndex >= 7) moodIndex = 0;
        moodAmount = moodIndex + 1;
        currentBaller.animator.SetInteger("MoodAmount", moodAmount);

        nextMoodStateTime = moodStateTimes[moodIndex];
        currentMoodStateTime = 0;

        while (currentMoodStateTime < nextMoodStateTime) {
            currentMoodStateTime += CMM.current.deltaTime;
            //庆祝状态预先跳出所有动作控制
            if (PRIVORACoreGameManager.current.clickSkipCelebrateButton || (PRIVORACoreGameManager.current.matchState != state_ && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)) {
                currentBaller.animator.SetInteger("MoodAmount", 0);
                stopThisAi(currentBaller);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
        currentBaller.animator.SetInteger("MoodAmount", 0);
        yield return new WaitForEndOfFrame();
        // Root motion and the temporary velocity are released here so ForwardTo below can move the
        // baller.
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);

        // Each frame the baller heads back to its formation position with a new random speed
        // between 2 and 6, until the match leaves the goal and celebrate states.
        while (PRIVORACoreGameManager.current.matchState == state_ || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate) {
            //庆祝状态需要中途退出循环
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate && PRIVORACoreGameManager.current.lastShootBaller == currentBaller) {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(currentBaller.formationPosition, UnityEngine.Random.Range(2f, 6f), currentBaller.formationPosition);
            yield return waitForEndOfFrame;
        }
        onBeforeRealExecute(currentBaller, null);
        stopThisAi(currentBaller);
    }


    /// <summary>
    /// Undoes the start of execute: root motion off, temporary velocity reset and body collider
    /// re-enabled.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller) {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.setBodyColliderEnabled(true);
    }
}

public class PRIVORAMoodFoulAI : PRIVORAMoodAI {
    public PRIVORAMoodFoulAI() {
        level++;
        state_ = PRIVORAMatchState.Fouling;
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        // Unlike the goal version, only the Fouling state is accepted, not Celebrate.
        return baseReady(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling;
    }


    protected override bool think(PRIVORABaller currentBaller) {
        // Only the player who committed the foul plays the moods; everyone else is handled by
        // PRIVORAMoodFoulOtherBallerAI.
        return currentBaller == PRIVORACoreGameManager.current.foulBaller;
    }
}

public class PRIVORAMoodFoulOtherBallerAI : PRIVORAMoodFoulAI {
    /// <summary>
    /// Records whether this behaviour has started the waiting stand, so it starts only once and
    /// exitWaittingStand runs only after playWaittingStand.
    /// </summary>
    bool isArr = false;
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORAMoodFoulOtherBallerAI() {
        level++;
        state_ = PRIVORAMatchState.Fouling;
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        return baseReady(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling;
    }


    protected override bool think(PRIVORABaller currentBaller) {
        return currentBaller != PRIVORACoreGameManager.current.foulBaller;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        // One frame passes before the foul state is first checked.
        yield return new WaitForEndOfFrame();
        while (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling)
        {
            if (!isArr)
            {
                isArr = true;
                currentBaller.playWaittingStand();
            }
            // A baller flagged stopAI ends the wait early, with the stand exited through
            // stopThisAi.
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
        }
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// Replaces the base cleanup, since this behaviour never changes root motion, velocity or the
    /// collider.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)

    {
        if (isArr)
        {
            currentBaller.exitWaittingStand(currentBaller);
            isArr = false;
        }
    }
}

public abstract class PRIVORANonHoldingBallAI : PRIVORAAttackAI {

    public PRIVORANonHoldingBallAI() {
        // This attack AI does not target holding; each constructor adds one to level.
        againstHolding = false;
        level++;
    }
}

public class PRIVORANotImplementAI : PRIVORASingleAI {
    public PRIVORANotImplementAI() {
        // NextDouble gives a ratio in [0, 1).
        ratio = (float)new System.Random().NextDouble();
    }

    protected override bool ready(PRIVORABaller currentBaller) {
        // With ready and think both false, the behaviour reports itself as never ready or chosen.
        return false;
    }

    protected override bool think(PRIVORABaller currentBaller) {
        return false;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        onBeforeRealExecute(currentBaller, null);
        throw new NotImplementedException();
    }
}
