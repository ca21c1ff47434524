/*
 * Drives the referee's gesture during goal kicks and corner kicks, the only states that ready
 * admits. execute plays a corner audio cue when teamB last held the ball and points the referee at
 * the ball. It then writes a value to an animator float, waits hitTime and writes the end value.
 * Each kind of gesture has a flag that is cleared after it plays and is not reset in this class,
 * so each instance gestures at most once per kind.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RefereeGoalAndCornerAI : SingleMatchNoramlAI
{
    private bool useForGoalKickExeOnceTime_ = true;
    private bool useForCornerKickExeOnceTime_ = true;
    public RefereeGoalAndCornerAI()
    {
        level++;
        priority = AIPriority.Higheset;
        param = AnimatorParam.RefereeFoul;
    }
    protected override bool ready(Baller currentBaller)
    {
        return baseReady(currentBaller) && (CoreGameManager.current.matchState == MatchState.GoalKick
            || CoreGameManager.current.matchState == MatchState.CornerKick);
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // The cue's suffix is 1 for a new club, 3 in a YoungCup match and 2 otherwise.
        if (CoreGameManager.current.matchState == MatchState.CornerKick
            && CoreGameManager.current.lastHoldingBaller.team == CoreGameManager.current.teamB)
        {
            CMM.current.backgroudMusic.Stop();
            string cornerAudio = "Audio/_40OurTeamCornerBall";
            if (GM.current.playerClub.isNewClub())
            {
                cornerAudio += "1";
            }
            else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
            {
                cornerAudio += "3";
            }
            else
            {
                cornerAudio += "2";
            }
            CMM.current.playSoundEffect(cornerAudio);
        }

        RefereeBaller rBaller = currentBaller as RefereeBaller;
        Football football = CoreGameManager.current.football;
        rBaller.ForwardTo(new Vector3(-999f, -999f, -999f), 0f, football.transform.position);

        if (CoreGameManager.current.matchState == MatchState.GoalKick && useForGoalKickExeOnceTime_)
        {
            if (CoreGameManager.current.lastHoldingBaller != null)
            {
                // The referee faces rotation 0 by default and turns 180 about y when teamA last
                // held the ball.
                rBaller.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                if (CoreGameManager.current.lastHoldingBaller.team == CoreGameManager.current.teamA)
                    rBaller.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            }
            // Goal kicks write 0.2 to the shared float, and corners write 0.1 or 0.3 depending on
            // the ball's side.
            rBaller.animator.SetFloat(param.paramName, 0.2f);
            yield return new WaitForSeconds(param.hitTime);
            rBaller.animator.SetFloat(param.paramName, param.endParamValue);
            useForGoalKickExeOnceTime_ = false;
        }
        if (CoreGameManager.current.matchState == MatchState.CornerKick && useForCornerKickExeOnceTime_)
        {

            // The corner flag is on the side opposite the ball's x, 0.2 inside the touchline, at
            // the end line on the ball's side of the halfway line.
            Vector3 cornerPos = new Vector3((GM.current.field.Width * 0.5f - 0.2f) 
                * (football.transform.position.x < 0 ?  1f : -1f),0f,(GM.current.field.Length * 0.5f - 0.2f)
                * (football.transform.position.z < 0 ? -1f : 1f));

            rBaller.TurnToAtOnce(cornerPos);
            // A ball at x exactly 0 takes the 0.3 branch.
            if (football.transform.position.x < 0f)
            {
                rBaller.animator.SetFloat(param.paramName, 0.1f);
            }
            else
            {
                rBaller.animator.SetFloat(param.paramName, 0.3f);
            }
            yield return new WaitForSeconds(param.hitTime);
            rBaller.animator.SetFloat(param.paramName, param.endParamValue);
            useForCornerKickExeOnceTime_ = false;
        }

    }
    
    
}
