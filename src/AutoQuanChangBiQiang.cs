/*
 * Holds for any baller of the team marked currentDefensingTeam. The last holder must be an
 * opponent, checked for null, and someone must possess the ball now.
 */
using System.Runtime.CompilerServices;

public class AutoQuanChangBiQiang : TapAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return currentBaller.team == CoreGameManager.current.currentDefensingTeam &&
		       CoreGameManager.current.lastHoldingBaller != null &&
		       CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam &&
		       CoreGameManager.current.possessingBaller != null;
	}
}
