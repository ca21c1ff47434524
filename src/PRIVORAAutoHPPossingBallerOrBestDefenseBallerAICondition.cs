/// <summary>
/// Marks the team as hurting when its goalkeeper or a striker falls below 80% health, or when two
/// ballers do. The ratio is rounded to one decimal first. Readiness then needs that mark plus
/// either the inherited check or best-defender status.
/// </summary>
public class PRIVORAAutoHPPossingBallerOrBestDefenseBallerAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		PRIVORABaller[] ballers = currentBaller.team.ballers;
		bool isLowHp = false;
		int lowHpCount = 0;
		foreach (PRIVORABaller baller in ballers)
		{
			// A low goalkeeper ends the scan at once.
			if (baller == currentBaller.team.GKBaller && System.Math.Round(baller.hpValue / baller.hpMaxValue * 1.0, 1) < 0.8)
			{
				lowHpCount = 0;
				isLowHp = true;
				break;
			}
			if (System.Math.Round(baller.hpValue / baller.hpMaxValue * 1.0, 1) < 0.8)
			{
				lowHpCount++;
			}
			// The count carries over between ballers, so if two defenders are met at 0.6 and 0.7,
			// the second one triggers the mark and stops the scan.
			if ((baller.positionType == PRIVORACardPostionMini.ST && System.Math.Round(baller.hpValue / baller.hpMaxValue * 1.0, 1) < 0.8) || lowHpCount >= 2)
			{
				lowHpCount = 0;
				isLowHp = true;
				break;
			}
		}
		return (base.ready(currentBaller, ai, arg) && isLowHp) || (currentBaller == currentBaller.team.myTeamBestDefender && isLowHp);
	}
}
