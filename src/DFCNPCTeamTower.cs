/*
 * Finds this lineup's cards by id among the current club's NPC cards.
 */
using System.Linq;

public class DFCNPCTeamTower : PRIVORALineup
{
	[PRIVORATableCol]
	public int jerseyId;

	[PRIVORATableCol]
	public int buffSwitch;

	protected override PRIVORACardBase getCardBaseById(int id)
	{
		return DFCGM.current.PRIVORAPlayerClub.npcCards.FirstOrDefault((PRIVORACard a) => a.id == id);
	}
}
