/*
 * A tackle variant chosen when the dribbling check passes and blockTackleRandomNumber equals 2. It
 * adds 0.1 to the inherited ratio, turns the baller square to the opposing goal and loads the
 * back-pull-ball animation and its timing.
 */
using UnityEngine;

///
/// 蹭铲2 - 抢断 - 后撤
///
public class PRIVORABlockTackle2AI : PRIVORABlockTackleAI
{
    public PRIVORABlockTackle2AI()
        : base()
    {
        ratio += 0.1f;
    }

    override protected bool think(PRIVORABaller currentBaller)
    {
        return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 2;
    }

    override protected void setParams(PRIVORABaller currentBaller, PRIVORABaller defender)
    {
        // Keeping the baller's own x makes the facing point straight along z toward the other
        // team's goalmouth, with no sideways turn.
        Vector3 skillHeroPos = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentBaller.TurnToAtOnce(skillHeroPos);

        param = PRIVORAAnimatorParam.BlockTacleBackPullBall;
        stateName = param.stateName;
        delayTime = param.hitTime + param.waitingTimeWhenEnding;
        ballStateName = "BackPullBall";
    }
}
