/*
 * Heading-shot skill with a fixed scorpion animation and a landing height of 1.5. It moves the
 * take-off point a little past the shot point, away from the goal, and plays a waiting run state
 * before the base class cleanup.
 */
using UnityEngine;

public class ScorpionSkillAI : HeadingShootSkillAI
{
    public ScorpionSkillAI()
    {
        ratio += 0.303f;
        param = AnimatorParam.SkillScorpion;
        landPointY = 1.5f;
    }

    protected override AnimatorParam getParam(Vector3 targetDirection)
    {
        // Returns the same animation parameters whatever the target direction.
        return param;
    }

    protected override Vector3 getForwardPoint(Baller currentBaller, Vector3 shootPoint)
    {
        var goalPosition1 = currentBaller.theOtherTeam.goalmouthCenterPoint;
        var goalPosition = new Vector3(goalPosition1.x, 0, goalPosition1.z);
        var shootPoint2 = new Vector3(shootPoint.x, 0, shootPoint.z);
        // With the heights flattened, the goal at (0, 0, 50) and the shot point at (0, 2, 45) give
        // direction (0, 0, -1). The returned point is (0, 0, 44.5) plus 0.1 along the direction
        // from the ball to the baller.
        var dirShootPoint = shootPoint2 - goalPosition;
        var dirShootPointNor = dirShootPoint.normalized;
        var football = CoreGameManager.current.football;
        var dir = currentBaller.transform.position - football.tickPosition;
        var dirFootball = dir.normalized;
        var offset = 0.5f; //横移
        var offset2 = 0.1f;//步距（防止向后）
        return shootPoint2 + dirShootPointNor * offset + dirFootball * offset2;
    }


    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.animator.Play("Run6ForWaiting");
        currentBaller.animator.Update(0);
        base.stopThisAi(currentBaller);
    }
}
