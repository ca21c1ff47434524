/*
 * A side-tackle variant chosen when blockTackleRandomNumber equals 4. On a grab it passes
 * PRIVORABreakThroughBigGrabAI to the defender, and it picks an L or R clip of BlockTackle4 from
 * the defender's position relative to the baller.
 */
using UnityEngine;

///
/// 蹭铲4 - 侧抢 - 粘球
///
public class PRIVORABlockTackle4AI : PRIVORABlockTackle2AI
{
    /// <summary>
    /// Runs through the PRIVORABlockTackle2AI constructor first, so ratio rises by 0.1 + 0.4 = 0.5 over
    /// the base value.
    /// </summary>
    public PRIVORABlockTackle4AI()
        : base()
    {
        ratio += 0.4f;
    }

    override protected bool think(PRIVORABaller currentBaller)
    {
        return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 4;
    }

    override protected void exeGrab(PRIVORABaller currentBaller, PRIVORABaller defender)
    {
        exeActionAI(defender, typeof(PRIVORABreakThroughBigGrabAI).ToString());
    }

    override protected void setParams(PRIVORABaller currentBaller, PRIVORABaller defender)
    {
        Vector3 skillHeroPos = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentBaller.TurnToAtOnce(skillHeroPos);

        // A local x of exactly 0, with the defender dead ahead or behind, counts as not left and
        // uses the R clips.
        bool turnLeft = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0f;

        param = PRIVORAAnimatorParam.BlockTackle4;
        stateName = turnLeft ? (param.stateName + "L") : (param.stateName + "R");
        delayTime = param.hitTime + param.waitingTimeWhenEnding;
        // The ball state name follows the same turnLeft choice as stateName, so the baller and
        // ball clips always take the same side.
        ballStateName = turnLeft ? "BlockTackle4L" : "BlockTackle4R";
    }
}
