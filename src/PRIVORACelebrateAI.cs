/*
 * Runs the goal celebration for the last shooter once the match enters the Celebrate state. It
 * starts celebration music, turns the shooter toward a point by the goal, and picks a celebration
 * clip with its length. It sends the shooter's outfield teammates into the show reaction and
 * opponents back toward formation, then plays the clip while counting frame time. When time runs
 * out or skip is pressed, it sets the match to AfterGoal and starts the splash that blacks out the
 * masks. Only the timeout path then calls stopThisAi to restore look targets and head IK.
 */
using UnityEngine;
using System.Collections;
using System.Text;
public class PRIVORACelebrateAI : PRIVORASingleAI
{
    /// <summary>
    /// Stays at -1 until execute picks a clip number.
    /// </summary>
    public int celebrateIndex = -1;
    StringBuilder sb = new StringBuilder();
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return base.ready(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate;
    }
    protected override bool think(PRIVORABaller currentBaller)
    {
        return currentBaller == PRIVORACoreGameManager.current.lastShootBaller;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.clickSkipCelebrateButton = false;
        CMM.current.backgroudMusic.Stop();
        CMM.current.backgroudMusic.loop = true;
        // The suffix picks the track: 1 for a new club, 3 for a YoungCup match and 2 otherwise.
        string soundResPath = "Audio/_38Celebrate";

        if (DFCGM.current.PRIVORAPlayerClub.isNewClub())
        {
            soundResPath += "1";
        }
        else if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
        {
            soundResPath += "3";
        }
        else
        {
            soundResPath += "2";
        }

        CMM.current.playBackgroudMusic(soundResPath);

        // towardZ and towardX keep only the sign (+1 or -1) of the goal's z and the shooter's x.
        // For example, a shooter at x = -3 facing a goal at negative z gets the direction (-34, 0,
        // -50).
        float towardZ = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        float towardX = currentBaller.transform.position.x / Mathf.Abs(currentBaller.transform.position.x);
        Vector3 goalDirection = new Vector3(34 * towardX, 0, 50 * towardZ);
        currentBaller.RotateToAtOnce(goalDirection);
        int[] atkCelebrateIndex =
                                {
                                     2,     3,     4,     5,     7,     9,
                                    10,    11,    12,    13,    17,    19,
                                    24,    25,    28,    30,    31,    32,
                                    33,    34,    35,    37,    38
                                };
        // Each duration matches the entry of atkCelebrateIndex at the same position, so both
        // arrays must keep the same length and order.
        float[] atkCelebrateTime =
                                {
			           7.033f,3.633f, 3.3f, 5.0f, 4.5f, 6.233f,
                     4.0f, 4.233f, 5.33f, 3.833f, 9.333f, 2.6f,
                     3.543f, 2.633f, 5.8f, 5.667f, 8.3f, 3.167f,
			        2.567f, 5.067f, 4.0f, 2.133f, 5.333f
                                };

        int atkCelebrateLength = atkCelebrateIndex.Length;
        int randomIndex = Random.Range(0, atkCelebrateLength);
        // The pick is redrawn only once when it repeats the team's previous celebration, so the
        // second draw can still repeat it.
        if (currentBaller.team.lastCelebrateIndex == atkCelebrateIndex[randomIndex])
        {
            randomIndex = Random.Range(0, atkCelebrateLength);
        }
        // These two baller ids get fixed slots: slot 20 is clip 35 lasting 4.0 s, and slot 19 is
        // clip 34 lasting 5.067 s.
        if (currentBaller.data.id == 453)
        {
            randomIndex = 20;
        }
        if (currentBaller.data.id == 456)
        {
            randomIndex = 19;
        }
        celebrateIndex = atkCelebrateIndex[randomIndex];
        currentBaller.team.lastCelebrateIndex = celebrateIndex;
        // The wait ends 0.3 s before the clip's listed length; for example, slot 0 gives 7.033 -
        // 0.3 = 6.733 s.
        float finishTime = atkCelebrateTime[randomIndex] - 0.3f;
        // Walks the first 11 ballers of both teams. Outfield teammates other than the shooter join
        // the show reaction, the opposing keeper stops, and other opponents move back to their
        // formation spots.
        for (int i = 0; i < 11; i++)
        {
            PRIVORABaller b = currentBaller.team.ballers[i];
            PRIVORABaller otherB = currentBaller.theOtherTeam.ballers[i];
            if (b != currentBaller && b.positionType != PRIVORACardPostionMini.GK)
            {
                b.tryInvokingReceiveAI<PRIVORACelebrateShowUnionReceiveAI>();
            }
            b.isHeadIKEnabled = false;
            if (otherB.positionType == PRIVORACardPostionMini.GK)
            {
                otherB.StopRigibodyMove();
            }
            else
            {
                otherB.ForwardTo(otherB.formationPosition, Random.Range(3, 5), otherB.formationPosition);
            }
            otherB.isHeadIKEnabled = false;
        }
        currentBaller.stopTickMoveTo = false;
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, null);
        // A manager index of 0 or more replaces the chosen clip, but finishTime still comes from
        // the random slot.
        if (PRIVORACoreGameManager.current.celbrateIndex >= 0)
        {
            celebrateIndex = PRIVORACoreGameManager.current.celbrateIndex;
        }
        string celebrateClipName = "CelebrateAI" + celebrateIndex;
        currentBaller.animator.Play(celebrateClipName, 0, 0);
        currentBaller.animator.Update(0);
        float abortTime = 0;
        var celebrateMasks = UIDFCExtend.PRIVORAGetAnyComponent<PRIVORACelebrateMasks>(CMM.current.ui.rootRectTrans);
        celebrateMasks.setCelebrateIndex(celebrateIndex);
        celebrateMasks.setTarget(goalDirection);
        bool hasTriggeredBackCameraMove = false;

        while (abortTime < finishTime)
        {
            abortTime += CMM.current.deltaTime;
            // The celebration camera under the shooter starts moving once, on the first frame past
            // 0.5 s.
            if (abortTime > 0.5f && !hasTriggeredBackCameraMove)
            {
                hasTriggeredBackCameraMove = true;
                if (celebrateIndex != -1)
                {
                    PRIVORACelebrateCameraController camera = currentBaller.transform.transform.GetComponentInChildren<PRIVORACelebrateCameraController>();
                    if (camera != null)
                    {
                        camera.setMove();
                    }
                }
            }
            // After a skip the coroutine yields every frame and never returns, so stopThisAi is
            // not reached on this path.
            if (PRIVORACoreGameManager.current.clickSkipCelebrateButton)
            {
                resetMatchStateAfterGoal(currentBaller);
                StartCoroutine(PRIVORACoreGameManager.current.displaySplash(() =>
                {
                    celebrateMasks.blackOut();
                }));
                while (true)
                {
                    yield return waitForEndOfFrame;
                }
            }
            yield return waitForEndOfFrame;
        }
        resetMatchStateAfterGoal(currentBaller);
        StartCoroutine(PRIVORACoreGameManager.current.displaySplash(() =>
        {
            celebrateMasks.blackOut();
        }));
        stopThisAi(currentBaller);
        yield break;
    }

    /// <summary>
    /// Shared by the timeout and skip paths, it clears the skip flag and moves the match to
    /// AfterGoal.
    /// </summary>
    void resetMatchStateAfterGoal(PRIVORABaller currentBaller)
    {
        PRIVORACoreGameManager.current.clickSkipCelebrateButton = false;
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.AfterGoal;
    }
    /// <summary>
    /// Stops the music from looping, points the shooter and teammates at the football, and turns
    /// head IK back on for the first 11 ballers of each team, undoing what execute switched off.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        CMM.current.backgroudMusic.loop = false;
        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        for (int i = 0; i < 11; i++)
        {
            PRIVORABaller b, c;
            b = currentBaller.team.ballers[i];
            c = currentBaller.theOtherTeam.ballers[i];
            if (b != currentBaller)
            {
                b.lookTarget = PRIVORACoreGameManager.current.football.transform;
            }
            b.isHeadIKEnabled = true;
            c.isHeadIKEnabled = true;
        }
    }
}
