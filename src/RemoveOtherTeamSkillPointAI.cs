/*
 * Applies a skill with no animation body: it shows effect 218 on the baller, calls consumeEnergy
 * with a share of the baller's maximum HP, and takes a boosted number of skill points away from
 * the opposing team. Because the constructor sets noBody, the real work happens in
 * executeWithoutBody, and execute only waits one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class RemoveOtherTeamSkillPointAI : SingleMatchNoramlAI
{
    public RemoveOtherTeamSkillPointAI()
    {
        level = 200;
        ratio = 0.1118f;
        type = AIType.Initiative;
        priority = AIPriority.HighesetHigher;
        noBody = true;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        yield return new WaitForEndOfFrame();
    }

    public override void executeWithoutBody(Baller currentBaller)
    {
        // The effect is created under the GM transform, then moved to the baller and attached to
        // the baller through its GuZhuYiZhi component.
        GameObject effect = CoreGameManager.current.showSkillEffect(GM.current.transform, 218);
        if (effect)
        {
            effect.transform.position = currentBaller.transform.position;
            effect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
        }
        // For example, a maximum of 1000 and energyAddPer of 20 give 1000 * 20 / 100 = 200, which
        // is passed with the flag true.
        var addEnergy = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100;
        currentBaller.consumeEnergy(addEnergy, true);
        // Points are skillPoint boosted by addPointSpeedPer percent, then floored; for example 10
        // * (1 + 25/100) = 12.5, which gives 12. These points are removed from the opposing team.
        var skillPoint = Mathf.FloorToInt(currentBaller.data.skillPoint * (1 + currentBaller.data.addPointSpeedPer / 100));
        currentBaller.theOtherTeam.addTeamPoint(-skillPoint);
    }

}
