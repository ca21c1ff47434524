/*
 * Plays a blocked-tackle reaction on the baller who is hit, choosing a left or right clip from
 * where the union's sourcer stands. It then holds the baller under skill root motion until the
 * parameter's hit time plus ending wait has passed. execute freezes movement, sets the animator
 * float and waits frame by frame. Unless the coroutine is halted from outside, it ends through
 * stopThisAi, which restores the float and movement flags, and a match state other than Normal
 * cuts the wait short.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAByBreakThroughTacklingFall : PRIVORAUnionReceiveAI
{
    /// <summary>
    /// Clip names are read by execute at run time, so a subclass can replace them in its
    /// constructor.
    /// </summary>
    protected string L = "BlockedTackL";
    protected string R = "BlockedTackR";
    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORAByBreakThroughTacklingFall()
        : base()
    {
        level = 18;
        priority = DFCAIPriority.HighesetHigher;
        param = PRIVORAAnimatorParam.ByTacklingFall;
        ratio += 0.4441f;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, 0.1f);
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.needWaitAnimationFinish = true;
        currentBaller.StopRigibodyMove();
        PRIVORABaller sourcer = unionBallers.sourcer;
        // This is the sourcer's position in this baller's local space: a negative x picks the R
        // clip and any other value picks L.
        Vector3 localHit = currentBaller.transform.InverseTransformPoint(sourcer.transform.position);
        string skillName = localHit.x < 0 ? R : L;
        currentBaller.animator.Play(skillName, 0, 0);
        currentBaller.animator.Update(0);
        float abortTime = 0;
        // CMM deltaTime is added after each frame, so the loop exits on the first frame where the
        // running total passes this sum.
        float waitTime = param.hitTime + param.waitingTimeWhenEnding;
        while (abortTime <= waitTime)
        {
            if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            yield return waitForEndOfFrame;
            abortTime += CMM.current.deltaTime;
        }
        if (currentBaller.team == PRIVORACoreGameManager.current.teamB
            && DFCGM.current.PRIVORAPlayerClub != null
            && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide
            && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10401)
            && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10402))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10402);
        }
        stopThisAi(currentBaller);
        yield break;
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.needWaitAnimationFinish = false;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0, 0);
    }
}
