/// <summary>
/// Ready when a teammate whose position type is GK is below 80% health, as long as the inherited
/// check passes or this baller is the team's best defender.
/// </summary>
public class PRIVORAAutoGKHPPossingBallerOrBestDefenseBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller[] ballers = currentBaller.team.ballers;
		bool isKeeperLowHp = false;
		foreach (PRIVORABaller baller in ballers)
		{
			// The ratio is rounded to one decimal before the test, so 0.76 becomes 0.8 and is not
			// low, while 0.74 becomes 0.7 and is.
			if (baller.positionType == PRIVORACardPostionMini.GK && System.Math.Round(baller.hpValue / baller.hpMaxValue * 1.0, 1) < 0.8)
			{
				isKeeperLowHp = true;
				break;
			}
		}
		return (base.ready(currentBaller, ai, arg) && isKeeperLowHp) || (isKeeperLowHp && currentBaller == currentBaller.team.myTeamBestDefender);
	}
}
