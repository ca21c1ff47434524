/*
 * Plays reaction animations while the match is in the state held by state_ (Goal here) or
 * Celebrate, for players not on the last scoring team. execute plays two consecutive MoodAmount
 * animations from a random index, then moves the player toward formationPosition until that state
 * ends. The skip button or a state change aborts either animation. stopThisAi restores root
 * motion, velocity and the body collider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoodAI : SingleMatchNoramlAI
{
    protected MatchState state_;
    protected float[] moodStateTimes;

    public MoodAI() : base()
    {
        level++;
        priority = AIPriority.High;
        state_ = MatchState.Goal;

        // Wait lengths in seconds, looked up by the animation index; MoodAmount is set to index +
        // 1.
        moodStateTimes = new float[]{ 3.56f, 4.96f, 2.63f, 5f, 5.167f, 5f, 5f, 2.63f, 2.63f, 2.63f, 2.63f};

    }

    protected override bool ready(Baller currentBaller) { return baseReady(currentBaller) && (CoreGameManager.current.matchState == state_ || CoreGameManager.current.matchState == MatchState.Celebrate); }
    protected override bool think(Baller currentBaller) { return currentBaller.team != CoreGameManager.current.lastGoalTeam; }

    /// <summary>
    ///     執行Action
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.useRootMotionBySkill = true;
        // Goalkeepers also have their side-move amount flag turned off for the reaction.
        if (currentBaller.positionType == CardPostionMini.GK)
            (currentBaller as GoalKeeper).setKeeperSideMoveAmountBool(false);

        currentBaller.animator.SetInteger("MoodAmount", -2);

        int randIndex = CoreGameManager.current.random7Index();
        int rand = randIndex + 1;
        currentBaller.animator.SetInteger("MoodAmount", rand);

        float t = moodStateTimes[randIndex];
        float timer = 0;
        // Timed with GM.current.deltaTime; on skip or state change, MoodAmount goes back to 0
        // before the AI stops.
        while (timer < t)
        {
            timer += GM.current.deltaTime;
            if (CoreGameManager.current.clickSkipCelebrateButton || (CoreGameManager.current.matchState != state_ && CoreGameManager.current.matchState != MatchState.Celebrate))  //跳过
            {
                currentBaller.animator.SetInteger("MoodAmount", 0);
                stopThisAi(currentBaller);
                yield break;
            }
            else
                yield return new WaitForEndOfFrame();
        }

        currentBaller.animator.SetInteger("MoodAmount", 0);
        yield return new WaitForEndOfFrame();


        // The second animation uses the next index, wrapping at 7. A first index of 6 plays
        // MoodAmount 7 for 2.63 seconds, then index 0 plays MoodAmount 1 for 3.56 seconds.
        randIndex++;
        if (randIndex >= 7)
            randIndex = 0;
        rand = randIndex + 1;
        currentBaller.animator.SetInteger("MoodAmount", rand);

        t = moodStateTimes[randIndex];
        timer = 0;
        while (timer < t)
        {
            timer += GM.current.deltaTime;
            if (CoreGameManager.current.clickSkipCelebrateButton || (CoreGameManager.current.matchState != state_ && CoreGameManager.current.matchState != MatchState.Celebrate))  //跳过
            {
                currentBaller.animator.SetInteger("MoodAmount", 0);
                stopThisAi(currentBaller);
                yield break;
            }
            else
                yield return new WaitForEndOfFrame();
        }

        currentBaller.animator.SetInteger("MoodAmount", 0);
        yield return new WaitForEndOfFrame();


        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity();

        // ForwardTo is called every frame with a second argument redrawn from 2 to 6; during
        // Celebrate, the last shooter stops this AI at once.
        while (CoreGameManager.current.matchState == state_ || CoreGameManager.current.matchState == MatchState.Celebrate)
        {
            if (CoreGameManager.current.matchState == MatchState.Celebrate && CoreGameManager.current.lastShootBaller == currentBaller)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            currentBaller.ForwardTo(currentBaller.formationPosition, UnityEngine.Random.Range(2.0f, 6.0f), currentBaller.formationPosition);

            yield return new WaitForEndOfFrame();
        }

        onBeforeRealExecute(currentBaller, null);


        stopThisAi(currentBaller);
    }

    /// <summary>
    /// MoodAmount is not touched here; every path in execute has already set it to 0 before calling
    /// this.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity();
        currentBaller.setBodyColliderEnabled(true);
    }
}
