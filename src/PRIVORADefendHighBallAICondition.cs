/// <summary>
/// Lets the defending team's best defender respond to an opponent's header. It first checks this
/// defender's own state and skill, then the AI the last holder is running.
/// </summary>
public class PRIVORADefendHighBallAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
		// Fails unless the inherited check passes and no teammate is heading-defending already.
		// The last holder must run an AI, this defender must not already run its first skill's
		// behavior, and that skill must have type 8.
		if (!base.ready(currentBaller, ai, arg) || currentBaller.team != PRIVORACoreGameManager.current.currentDefensingTeam || currentBaller != currentBaller.team.myTeamBestDefender || !(currentBaller.team.currentHeadingDefenseBaller == null) || !(lastHoldingBaller != null) || !(lastHoldingBaller.currentExeAI != null) || (currentBaller.currentExeAI != null && currentBaller.currentExeAI.GetType().FullName.ToString().Equals(currentBaller.data.skills[0].currentExeBehavior.behavior.className)) || currentBaller.data.skills[0].skillType != 8)
		{
			return false;
		}
		string text = lastHoldingBaller.currentExeAI.GetType().FullName.ToString();
		// Passes for the heading-pass or head-shot AI. It also passes when the last holder's first
		// skill has type 5 and its behavior class is the AI now running.
		if (!text.Equals(typeof(PRIVORAHeadingPassSkillAI).ToString()) && !text.Equals(typeof(PRIVORAHeadShootAI).ToString()) && (lastHoldingBaller.data.skills[0].skillType != 5 || !text.Equals(lastHoldingBaller.data.skills[0].currentExeBehavior.behavior.className)))
		{
			return false;
		}
		return true;
	}
}
