/*
 * Handles a foul when the match state is Fouls. It moves the referee 6 units from the foul spot
 * (the penalty point if the spot lies in the goal area), sets the state to Fouling, counts the
 * foul and freezes both teams. The referee is turned by half and by the fouling team, and the
 * signal animation plays. The state then becomes PenaltyKick or FreeKick, the opposing team's
 * taker becomes lastHoldingBaller, and the teams are unfrozen.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAFoulAI : PRIVORASingleMatchNoramlAI
{
    public PRIVORAFoulAI()
        : base()
    {
        priority = DFCAIPriority.Higheset;
        level = 4;
        param = PRIVORAAnimatorParam.RefereeFoul;
        type = DFCAIType.Basis;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        // Only the match state is checked; baseReady is not consulted.
        return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        PRIVORARefereeBaller referee = currentBaller as PRIVORARefereeBaller;
        Vector3 foulPlace = PRIVORACoreGameManager.current.foulPlace;
        // A foul inside the fouling team's goal area becomes a penalty. result also selects the
        // animator value (0.2 instead of 0.1) and the state that follows.
        bool result = PRIVORACoreGameManager.current.foulBaller.team.isInGoalArea(foulPlace);
        if (result)
        {
            foulPlace = PRIVORACoreGameManager.current.foulBaller.team.penaltyPoint;
        }
        // Moving to Fouling at once means ready stops matching, so the foul is handled only once.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Fouling;

        PRIVORACoreGameManager.current.foulBaller.team.teamStatisticData.ruleBreakNumber++;

        PRIVORACoreGameManager.current.teamA.freezeOrUnfreezeBallers(PRIVORACoreGameManager.current.teamA.ballers, true);
        PRIVORACoreGameManager.current.teamB.freezeOrUnfreezeBallers(PRIVORACoreGameManager.current.teamB.ballers, true);

        float cacheDistance = Vector3.Distance(referee.transform.position, foulPlace);
        // The referee is placed 6 units from the foul spot on its current side. For example, a
        // referee at (10,0,0) with the foul at the origin ends at (6,0,0). If it stands exactly on
        // the spot, normalized returns zero and the referee lands on the spot.
        referee.transform.position = foulPlace + (referee.transform.position - foulPlace).normalized * 6;
        referee.TurnToAtOnce(foulPlace);
        referee.resetTempVelocity(0, 0);

        referee.setTempVelocity(Vector3.zero, 0, 0);

        onBeforeRealExecute(currentBaller, null);
        // The yaw is 180 or 0 depending on which team fouled, and the choice is swapped after half
        // time. A foul by teamB also stops the music and plays a separate sound.
        Quaternion qua = Quaternion.Euler(new Vector3(0, 180, 0));

        if (!PRIVORACoreGameManager.current.hasEnterHalfTime)
        {
            if (PRIVORACoreGameManager.current.foulBaller.team == PRIVORACoreGameManager.current.teamA)
            {
                qua = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else
            {
                CMM.current.backgroudMusic.Stop();
                CMM.current.playSoundEffect("Audio/_43OtherTeamFoul");

                qua = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
        else
        {
            if (PRIVORACoreGameManager.current.foulBaller.team == PRIVORACoreGameManager.current.teamA)
            {
                qua = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                CMM.current.backgroudMusic.Stop();
                CMM.current.playSoundEffect("Audio/_43OtherTeamFoul");

                qua = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }


        CMM.current.playSoundEffect("Audio/_12RefereeShortWhistle");
        referee.transform.rotation = qua;

        referee.animator.SetFloat(param.paramName, result ? 0.2f : 0.1f);
        // The signal value holds for param.hitTime, then endParamValue holds for another 0.5 s
        // before the restart state is set.
        yield return new WaitForSeconds(param.hitTime);

        referee.animator.SetFloat(param.paramName, param.endParamValue);
        yield return new WaitForSeconds(0.5f);

        if (result)
        {
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.PenaltyKick;
            if (PRIVORACoreGameManager.current.foulBaller != null)
            {
                // The opposing team's penalty taker becomes the holder, and the ball collider is
                // switched back on.
                PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager.current.foulBaller.theOtherTeam.penaltyBaller;
                PRIVORACoreGameManager.current.football.setColliderEnabled(true);
            }
        }
        else
        {
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.FreeKick;
            if (PRIVORACoreGameManager.current.foulBaller != null)
            {
                PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager.current.foulBaller.theOtherTeam.freeKickBaller;
                PRIVORACoreGameManager.current.football.setColliderEnabled(true);
                // The free-kick AIs run only when set ready: a shot by the free-shoot taker near
                // goal, a pass by the free-kick taker elsewhere (each one's think decides).
                PRIVORACoreGameManager.current.exeActionAI(PRIVORACoreGameManager.current.foulBaller.theOtherTeam.freeShootBaller, typeof(PRIVORAFreeKickAI).ToString());
                PRIVORACoreGameManager.current.exeActionAI(PRIVORACoreGameManager.current.foulBaller.theOtherTeam.freeKickBaller, typeof(PRIVORAFarFreeKickAI).ToString());
            }
        }
        referee.resetTempVelocity(0, 0);

        // The teams are unfrozen only after the restart state and taker are in place.
        PRIVORACoreGameManager.current.teamA.freezeOrUnfreezeBallers(PRIVORACoreGameManager.current.teamA.ballers, false);
        PRIVORACoreGameManager.current.teamB.freezeOrUnfreezeBallers(PRIVORACoreGameManager.current.teamB.ballers, false);
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Only the referee velocity is reset here.
        currentBaller.resetTempVelocity(0, 0);
    }
}
