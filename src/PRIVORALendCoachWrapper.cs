/*
 * Lends coach coachId, then adds a contribution amount to the player's own entry in the in-memory
 * society member list. The amount comes from the PRIVORACoachLendSocietySum row whose qualityId
 * matches quality, a field marked PRIVORAIgnore, unlike coachId.
 */
using UniLinq;
public class PRIVORALendCoachWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int coachId;

    [PRIVORAIgnore]
    public PRIVORACoachQuality quality;

    public PRIVORALendCoachWrapper()
	{
		route = "game.societyLeaseHandler.lendCoach";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        ChangeSocietyClubsSum();
    }

    //改变个人公会贡献之和
    private void ChangeSocietyClubsSum()
    {
        if (DFCGM.current.PRIVORAPlayerClub.society == null || DFCGM.current.PRIVORAPlayerClub.society.clubs == null || DFCGM.current.PRIVORAPlayerClub.society.clubs.Length < 0) return;

        var playerSocietyClub = DFCGM.current.PRIVORAPlayerClub.society.clubs.FirstOrDefault(a => a.id == DFCGM.current.PRIVORAPlayerClub.id);

        var societySum = PRIVORAEntityFactory.createBySource<PRIVORACoachLendSocietySum>().FirstOrDefault(a => a.qualityId == (int)quality);

        // If the player's club or the matching quality row is missing, nothing changes; otherwise,
        // for example, an allSocietySum of 100 with a SocietySum of 20 becomes 120.
        if (playerSocietyClub != null && societySum != null)
        {
            playerSocietyClub.allSocietySum += societySum.SocietySum;
        }
    }
}
