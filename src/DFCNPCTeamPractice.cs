/*
 * Practice opponent lineup read from the config table, resolving card ids in the player club's
 * npcCards list, or null if none matches.
 */
using System;
using System.Linq;

[Serializable, Existed("DFCNPCTeamPractice"), ConfigRoot("DFCNPCTeamPractice")]
public class DFCNPCTeamPractice : PRIVORALineup
{
    [PRIVORATableCol]
    public int jerseyId;

    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.npcCards.FirstOrDefault(a => a.id == id);
    }
}
