/// <summary>
/// Reuses every settlement field but sends them on the supplement route.
/// </summary>
public class SupplementFinishTacticianWrapper : TacticianSettlementWrapper
{
	public SupplementFinishTacticianWrapper()
	{
		this.route = "game.tacticianHandler.supplementFinishTactician";
		// Replaces the pair the base constructor made with fresh ones.
		our = new MatchData();
		their = new MatchData();
	}
}
