/*
 * Plays a short obstruct clip for a receiving player during a shot show. execute freezes the
 * player's velocity and turns it to the ball. It then picks one of four clips by distance to the
 * possessing player and waits for that clip's time unless the match leaves the Normal state.
 * stopThisAi then returns the animator to a waiting run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootOtherShowUnionReceiveAI : UnionReceiveAI
{
    /// <summary>
    /// The name and time arrays are parallel: entry i of a name array pairs with entry i of its
    /// times array, so each pair must stay the same length.
    /// </summary>
    protected string[] ObstructsOutTwoMile;
    protected float[] ObstructOutTwoMileTimes;
    protected string[] ObstructsInTwoMile;
    protected float[] ObstructInTwoMileTimes;
    public ShootOtherShowUnionReceiveAI()
    {
        level++;
        ratio = 0.678f;
        ObstructsOutTwoMile = new string[]
        {
            "Obstruct2ForShootOtherShow",
            "Obstruct3ForShootOtherShow",
            "Obstruct4ForShootOtherShow",
            "Obstruct5ForShootOtherShow",
        };
        ObstructOutTwoMileTimes = new float[]
        {
            1.5f,
            1.6f,
            1.8f,
            2.1f,
        };
        ObstructsInTwoMile = new string[]
        {
            "Obstruct2ForShootOtherShow",
            "Obstruct3ForShootOtherShow",
            "Obstruct4ForShootOtherShow",
            "Obstruct5ForShootOtherShow",
        };
        ObstructInTwoMileTimes = new float[]
        {
            1.5f,
            1.6f,
            1.8f,
            2.1f,
        };

    }
    protected override IEnumerator execute(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;

        currentBaller.TurnToAtOnce(football.transform.position);

        string aniName = "";
        float waitKeyTime = 0f;
        if (CoreGameManager.current.possessingBaller != null)
        {
            float disToPossessingBaller = currentBaller.disBetweenTwoPoints(
                CoreGameManager.current.possessingBaller.transform.position,
                currentBaller.transform.position
                );
            // Within 1.5 the in list is used, and up to 5 the out list, so a distance of 3.2 picks
            // from the out list. Beyond 5, aniName stays empty and waitKeyTime stays 0.
            if (disToPossessingBaller <= 1.5f)
            {
                int index = CoreGameManager.current.random4Index();
                aniName = ObstructsInTwoMile[index];
                waitKeyTime = ObstructInTwoMileTimes[index];
            }
            else if (disToPossessingBaller <= 5f)
            {
                int index = CoreGameManager.current.random4Index();
                aniName = ObstructsOutTwoMile[index];
                waitKeyTime = ObstructOutTwoMileTimes[index];
            }
                
        }
        else
        {
            // With no possessing player, the out list is used.
            int index = CoreGameManager.current.random4Index();
            aniName = ObstructsOutTwoMile[index];
            waitKeyTime = ObstructOutTwoMileTimes[index];
        }
        currentBaller.animator.Play(aniName, 0, 0f);
        float elapsedTime = 0f;
        bool hasOver = false;
        // Because the check is <=, the loop runs at least one frame even when waitKeyTime is 0; a
        // match state other than Normal ends it early.
        while (elapsedTime <= waitKeyTime)
        {
            elapsedTime += GM.current.deltaTime;
            if (CoreGameManager.current.matchState != MatchState.Normal)
            {
                hasOver = true;
                break;
            }
                
            yield return new WaitForEndOfFrame();
        }
        // A normal finish waits one more end of frame after teardown, while an early exit returns
        // at once.
        if (!hasOver)
        {
            stopThisAi(currentBaller);
            yield return new WaitForEndOfFrame();
        }
        else
        {
            stopThisAi(currentBaller);
        }
    }
    /// <summary>
    /// Undoes the root-motion, wait and velocity settings made in execute and forces
    /// Run6ForWaiting, with Update(0) applying it in the same frame.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.resetTempVelocity(0f, 0f);

        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0f);
    }
}
