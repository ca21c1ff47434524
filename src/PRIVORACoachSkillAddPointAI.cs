/*
 * Adds skill points to the baller's team when the skill runs without a body, and only plays the
 * skill's sound effect when it runs as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class PRIVORACoachSkillAddPointAI : PRIVORASingleMatchNoramlAI {

    public PRIVORACoachSkillAddPointAI() {
        level = 200;
        ratio = 0.11182f;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;

        //not use body
        noBody = true;
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller) {
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());

        yield return new WaitForEndOfFrame();

    }

    public override void executeWithoutBody(PRIVORABaller currentBaller) {
        //增加战术点数
        int curSkillPoint = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));

		// The bonus is a percentage applied before flooring. For example, skillPoint 10 with
		// addPointSpeedPer 25 gives FloorToInt(12.5), so 12 points are added.
		currentBaller.team.addTeamPoint(curSkillPoint);
    }
}
