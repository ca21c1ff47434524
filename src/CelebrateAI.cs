/*
 * Runs the goal celebration for the player who took the last shot while the match is in its
 * celebrate state. execute starts the celebration music and sends the scorer toward a corner point
 * for two seconds. Meanwhile teammates start a show routine and opponents return to their
 * formation spots. It then plays a randomly chosen celebration animation to its end. A skip flag
 * on CoreGameManager is checked every frame, and on a skip or a normal finish the match moves to
 * AfterGoal, the blackout splash runs and stopThisAi restores looking and head IK.
 */
using UnityEngine;
using System.Collections;

public class CelebrateAI : SingleAI
{
    protected override bool ready(Baller currentBaller)
    {
        return (base.ready(currentBaller) && CoreGameManager.current.matchState == MatchState.Celebrate);
    }

    protected override bool think(Baller currentBaller)
    {
        // Only the player recorded as the last shooter runs the celebration; every other player
        // gets false.
        if (currentBaller == CoreGameManager.current.lastShootBaller)
            return true;
        else
            return false;
    }
    public int celebrateIndex = -1;

    protected override IEnumerator execute(Baller currentBaller)
    {
        {
            CoreGameManager.current.clickSkipCelebrateButton = false;
            CMM.current.backgroudMusic.Stop();
            CMM.current.backgroudMusic.loop = true;
            CMM.current.backgroudMusic.volume = 1;
            string filename = "Audio/_38Celebrate";
            // The music file name gets one suffix: a new club comes first, then the YoungCup match
            // type, otherwise the default suffix.
            if (GM.current.playerClub.isNewClub())
            {
                filename += "1";
            }
            else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
            {
                filename += "3";
            }
            else
            {
                filename += "2";
            }

            CMM.current.playBackgroudMusic(filename);
        }

        Vector3 celebrateTarget = currentBaller.theOtherTeam.cornerPointByPointUseForCelebrate(currentBaller.transform.position);
        float count = 0.0f;
        float timetest = 2.0f;
        Vector3 myPos = currentBaller.transform.position;
        // A scorer in the central strip beyond z 52.5 either way is pulled 5 units back into the
        // field; for example (1, 0, 54) becomes (1, 0, 49).
        if (myPos.x > -3.2f && myPos.x < 3.2f)
        {
            if (myPos.z > 52.5f)
            {
                myPos.z -= 5;
            }
            else if (myPos.z < -52.5f)
            {
                myPos.z += 5;
            }
        }
        currentBaller.transform.position = myPos;

        int[] indexArray = { 1, 2, 3, 4, 7, 10,11, 13, 18, 22, 23, 24, 26, 27, 28, 29, 31, 32, 33, 34, 35, 36, 37 };
        int length = indexArray.Length;
        // Random.Range with int arguments excludes the upper bound, so randomIndex falls in 0 to
        // 22 and any entry of indexArray can be picked.
        int randomIndex = Random.Range(0, length);
        celebrateIndex = indexArray[randomIndex];

        // Walks both squads by the same index, expecting 11 players each. Teammates other than the
        // scorer and the keeper start the show routine. Head IK is turned off for both sides. The
        // opposing keeper halts, and other opponents jog to their formation spots at a random
        // speed of 3 to 5.
        for (int i = 0; i < 11; i++)
        {
            Baller otherBaller = currentBaller.team.ballers[i];
            Baller theOthrTeamBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller != currentBaller && otherBaller.positionType != CardPostionMini.GK)
            {
                otherBaller.tryInvokingReceiveAI<CelebrateShowUnionReceiveAI>(null);
            }
            otherBaller.isHeadIKEnabled = false;
            if (theOthrTeamBaller.positionType == CardPostionMini.GK)
            {
                theOthrTeamBaller.StopRigibodyMove();
            }
            else
            {
                theOthrTeamBaller.ForwardTo(theOthrTeamBaller.formationPosition, Random.Range(3.0f, 5f), theOthrTeamBaller.formationPosition);
            }

            theOthrTeamBaller.isHeadIKEnabled = false;
        }
        currentBaller.stopTickMoveTo = false;

        CelebrateMasks celebrateMasks = UIExtend.GetAnyComponent<CelebrateMasks>(CMM.current.ui.rootRectTrans);

        bool istarget = false;
        while (count < timetest)
        {
            currentBaller.ForwardTo(celebrateTarget, 5, celebrateTarget);
            count += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
            // Runs after the first yield, so the masks receive the target and index one frame into
            // the run.
            if (!istarget)
            {
                istarget = true;
                celebrateMasks.setTarget(celebrateTarget);
                celebrateMasks.setCelebrateIndex(celebrateIndex);
            }
            if (CoreGameManager.current.clickSkipCelebrateButton)
            {
                resetMatchStateAfterGoal(currentBaller);
                yield return StartCoroutine(CoreGameManager.current.displaySplash(celebrateMasks.blackOut));
                stopThisAi(currentBaller);
                yield break;
            }
        }
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, null);
        count = 0;
        // A non-negative index stored on CoreGameManager replaces the random pick, and the same
        // number drives the animator state name and the particle message; index 7 makes the
        // awaited state Celebrates.Celebrate7.
        if (CoreGameManager.current.celbrateIndex >= 0)
        {
            celebrateIndex = CoreGameManager.current.celbrateIndex;
        }
        string stateName = string.Format("Celebrates.Celebrate{0}", celebrateIndex);
        currentBaller.animator.SetInteger("CelebrateAmount", celebrateIndex);
        if (celebrateIndex != -1)
        {
            currentBaller.transform.Find("CelebratePar/Celebrate").gameObject.SendMessage("Move", celebrateIndex);
        }
        // a temp value
        float animationTime = 0;
        // Waits up to five seconds for the animator to enter that state and records its length. If
        // it never does, animationTime stays 0 and the countdown loop below is skipped.
        while (count < 5)
        {
            AnimatorStateInfo animatorInfo = currentBaller.animator.GetCurrentAnimatorStateInfo(0);
            if (animatorInfo.IsName(stateName))
            {
                animationTime = animatorInfo.length;
                break;
            }
            yield return new WaitForEndOfFrame();
            count += GM.current.deltaTime;
            if (CoreGameManager.current.clickSkipCelebrateButton)
            {
                resetMatchStateAfterGoal(currentBaller);
                yield return StartCoroutine(CoreGameManager.current.displaySplash(celebrateMasks.blackOut));
                stopThisAi(currentBaller);
                yield break;
            }
        }
        // make sure that the whole length of animation will play
        while (animationTime > 0)
        {
            if (CoreGameManager.current.clickSkipCelebrateButton)
            {
                resetMatchStateAfterGoal(currentBaller);
                yield return StartCoroutine(CoreGameManager.current.displaySplash(celebrateMasks.blackOut));
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
            animationTime -= GM.current.deltaTime;
        }
        // Moving to AfterGoal also ends the teammates' show routines, because they stop once the
        // state is no longer Celebrate.
        resetMatchStateAfterGoal(currentBaller);
        yield return StartCoroutine(CoreGameManager.current.displaySplash(celebrateMasks.blackOut));
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Shared by every exit path, so a skip click does not carry over into the next celebration.
    /// </summary>
    void resetMatchStateAfterGoal(Baller currentBaller)
    {
        CoreGameManager.current.clickSkipCelebrateButton = false;
        currentBaller.animator.SetInteger("CelebrateAmount", 0);
        CoreGameManager.current.matchState = MatchState.AfterGoal;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        CMM.current.backgroudMusic.loop = false;

        currentBaller.lookTarget = CoreGameManager.current.football.transform;
        // Points every teammate except the scorer at the ball, since the scorer was set just
        // above. Head IK is re-enabled for both squads, which execute turned off.
        for (int i = 0; i < 11; i++)
        {
            Baller otherBaller = currentBaller.team.ballers[i];
            Baller theOthrTeamBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller != currentBaller)
            {
                otherBaller.lookTarget = CoreGameManager.current.football.transform;
            }
            otherBaller.isHeadIKEnabled = true;
            theOthrTeamBaller.isHeadIKEnabled = true;
        }
    }
}
