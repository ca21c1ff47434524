/*
 * Runs a heading-shoot variant with the scorpion animation parameter, which getParam returns
 * whatever the direction. getForwardPoint sets where the baller moves before the shot: just behind
 * the shoot point, on the side away from the goal. stopThisAi forces a run state before the base
 * cleanup.
 */
using UnityEngine;

public class PRIVORAScorpionSkillAI : PRIVORAHeadingShootSkillAI
{
    public PRIVORAScorpionSkillAI() : base()
    {
        // Adds to the ratio set by the base constructor instead of replacing it.
        ratio += 0.303f;
        param = PRIVORAAnimatorParam.SkillScorpion;
        landPointY = 1.5f;
    }

    protected override PRIVORAAnimatorParam getParam(Vector3 targetDirection)
    {
        return param;
    }

    /// <summary>
    /// Both points are flattened to y = 0. The result is pushed 0.5 units from the shoot point away
    /// from the goal centre and 0.1 units from the ball's tickPosition toward the baller. Example:
    /// goal (0,_,50) and shoot point (0,_,45) put the point near z = 44.5, before the 0.1 offset.
    /// </summary>
    override protected Vector3 getForwardPoint(PRIVORABaller currentBaller, Vector3 shootPoint)
    {
        Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;

        Vector3 gaokongPosition = new Vector3(goalCenter.x, 0f, goalCenter.z);        

        Vector3 shootPointPosition = new Vector3(shootPoint.x, 0f, shootPoint.z);

        Vector3 gaokongPositionToShootPointVector3 = shootPointPosition - gaokongPosition;
        Vector3 gaokongPositionToShootPointVector3Normalized = gaokongPositionToShootPointVector3.normalized;

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        Vector3 ballToBallerDirectionNormalized = (currentBaller.transform.position - football.tickPosition).normalized;

        float n = 0.5f;
        float m = 0.1f;

        return shootPointPosition + gaokongPositionToShootPointVector3Normalized * n + ballToBallerDirectionNormalized * m;
    }

    override protected void stopThisAi(PRIVORABaller currentBaller)
    {
        // The run state is played and applied with Update(0) before the base cleanup, so the
        // baller leaves the skill animation at once.
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0f);

        base.stopThisAi(currentBaller);
    }
}
