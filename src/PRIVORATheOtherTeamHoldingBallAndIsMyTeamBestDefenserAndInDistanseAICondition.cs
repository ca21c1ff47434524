/*
 * Ready only for the team's best defender while an opponent holds the ball within 10 units, and
 * the base tap check is not consulted. The possessor is tested first through its implicit bool
 * conversion, so with no possessor the remaining checks are skipped.
 */
using UnityEngine;

public class PRIVORATheOtherTeamHoldingBallAndIsMyTeamBestDefenserAndInDistanseAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
		//when have possessing baller distanse <= 10 can do this condition
		return PRIVORACoreGameManager.current.possessingBaller &&
			PRIVORACoreGameManager.current.possessingBaller.team == currentBaller.theOtherTeam &&
			currentBaller == currentBaller.team.myTeamBestDefender &&
			Vector3.Distance(PRIVORACoreGameManager.current.possessingBaller.transform.position, currentBaller.transform.position) <= 10;
    }
}
