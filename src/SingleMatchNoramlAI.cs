/*
 * Base class for match AIs. Its readiness and normal-match checks accept the normal match state
 * and three training states. DirData holds a direction sign and a foot transform.
 */
using UnityEngine;


//基础 比赛可用AI
public abstract class SingleMatchNoramlAI : SingleAI
{
    protected float sqrDitanceOfExecutingAnimation = 0.49f;

    protected SingleMatchNoramlAI() : base()
    {

    }

    protected override bool ready(Baller currentBaller)
    {

        // In these three training states the match-state requirement is dropped, so only the base
        // readiness decides.
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
            || CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter|| CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
        {
            return base.ready(currentBaller);
        }

        return base.ready(currentBaller) && CoreGameManager.current.matchState == MatchState.Normal;
    }

    /// <summary>
    /// Lets subclasses get the base readiness without the match-state check.
    /// </summary>
    protected bool baseReady(Baller currentBaller)
    {
        return base.ready(currentBaller);
    }


    protected bool isMatchNormal()
    {
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
            || CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter || CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
        {
            return true;
        }
        return CoreGameManager.current.matchState == MatchState.Normal;
    }
}

public sealed class DirData
{
    public float dir;
    public Transform trans;
}
