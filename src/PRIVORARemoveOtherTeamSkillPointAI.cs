/*
 * Runs a skill with no body animation, whose real work happens in executeWithoutBody. That method
 * shows effect 218 attached to the baller and consumes energy as a percentage of max HP. It then
 * subtracts the baller's speed-boosted skill points from the opposing team; execute only waits for
 * one frame end.
 */
using System.Collections;
using UnityEngine;

public class PRIVORARemoveOtherTeamSkillPointAI : PRIVORASingleMatchNoramlAI
{
    public PRIVORARemoveOtherTeamSkillPointAI() : base()
    {
        level = 200;
        ratio = 0.1118f;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;

        noBody = true;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        yield return new WaitForEndOfFrame();
        yield break;
    }

    public override void executeWithoutBody(PRIVORABaller currentBaller)
    {
        GameObject effect = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 218);
        if (effect)
        {
            effect.transform.position = currentBaller.transform.position;
            effect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
        }

        // energyAddPer is a percentage of hpMaxValue, e.g. max 200 with 25 consumes 50 energy.
        float energy = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100f;
        currentBaller.consumeEnergy(energy, true);

        // Example: skillPoint 10 with a 50% speed bonus gives floor(15) = 15, and these points are
        // removed from the opposing team.
        int finalPoint = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
        currentBaller.theOtherTeam.addTeamPoint(-finalPoint);
    }
}
