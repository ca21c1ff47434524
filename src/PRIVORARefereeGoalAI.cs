/*
 * After a goal, this moves the referee back 30 units against the scoring team's attack direction,
 * turns it to the origin and plays the signal animation. Each frame it then steers toward the
 * origin until kick-off, and it ends early if a foul is called.
 */
using UnityEngine;
using System.Collections;

public class PRIVORARefereeGoalAI : PRIVORASingleMatchNoramlAI
{
    public PRIVORARefereeGoalAI()
        : base()
    {
        priority = DFCAIPriority.Medium;
        level = 4;
        param = PRIVORAAnimatorParam.RefereeFoul;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return baseReady(currentBaller) && (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Goal || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // For example, a referee at (20,0,0) with attackForward (1,0,0) is sent toward (-10,0,0).
        Vector3 target = currentBaller.transform.position - PRIVORACoreGameManager.current.lastGoalTeam.attackForward * 30;
        currentBaller.ForwardTo(target, 9, target);

        onBeforeRealExecute(currentBaller, null);
        currentBaller.TurnToAtOnce(Vector3.zero);
        currentBaller.ForwardTo(new Vector3(-999, -999, -999), 0, Vector3.zero);

        currentBaller.animator.SetFloat(param.paramName, 0.2f);
        yield return new WaitForSeconds(param.hitTime);

        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);

        // The loop steers toward the origin at 0.5 once per frame until the state is KickOff.
        while (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.KickOff)
        {
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(Vector3.zero, 0.5f, Vector3.zero);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Nothing is held by this AI, so there is nothing to undo.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
    }
}
