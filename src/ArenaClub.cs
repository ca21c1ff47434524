/// <summary>
/// Holds an arena opponent club's data, with every field marked CCAsyncResponse. This covers name,
/// rank, cups, badge, formation, coach, set-piece card ids, starting card ids, strength, tactics,
/// border, level and secretary clothing, plus nested buff, card, lineup and CommonAttribute
/// objects. Most ints default to -99, the same unset marker that ArenaWrapper and
/// ChangeArenaListWrapper compare against. jerseyId, bgImageId, societyId and supportClubId default
/// to zero. Those wrappers copy whole arrays of this type into GM.current.playerClub.arenaClubs
/// when the arrays are non-null.
/// </summary>
public class ArenaClub:CCAsyncNetEntity
{
	[CCAsyncResponse]
	public string clubName;

	[CCAsyncResponse]
	public int rank = -99;

	[CCAsyncResponse]
	public int cupNumbers = -99;

	[CCAsyncResponse]
	public int badgeId = -99;

	[CCAsyncResponse]
	public int formationId = -99;

	[CCAsyncResponse]
	public int coachId = -99;

	[CCAsyncResponse]
	public int captainCardId = -99;

	[CCAsyncResponse]
	public int penaltyKickCardId = -99;

	[CCAsyncResponse]
	public int freeKickCardId = -99;

	[CCAsyncResponse]
	public int rightCornerKickCardId = -99;

	[CCAsyncResponse]
	public int leftCornerKickCardId = -99;

	[CCAsyncResponse]
	public int jerseyId;

	[CCAsyncResponse]
	public int[] cardStartingIds;

	[CCAsyncResponse]
	public int strength = -99;

	[CCAsyncResponse]
	public int tacticsAttackId = -99;

	[CCAsyncResponse]
	public int tacticsDefendId = -99;

	[CCAsyncResponse]
	public int borderId = -99;

	[CCAsyncResponse]
	public int clubLevel = -99;

	[CCAsyncResponse]
	public int highest = -99;

	[CCAsyncResponse]
	public int bgImageId;

	[CCAsyncResponse]
	public int societyId;

	[CCAsyncResponse]
	public string societyName;

	[CCAsyncResponse]
	public int supportClubId;

	[CCAsyncResponse]
	public int secretaryClothId = -99;

	[CCAsyncResponse]
	public int secretaryFashionClothId = -99;

	[CCAsyncResponse]
	public int clothesState = -99;

	[CCAsyncResponse]
	public int viewVipLevel = -99;

	[CCAsyncResponse]
	public LotBuffInfo viewLotsBuff;

	[CCAsyncResponse]
	public int clubAreaId = -99;

	[CCAsyncResponse]
	public string clubAreaName = "";

    [CCAsyncResponse]
    public int guildSecretaryClothId = -99;


	[CCAsyncResponse]
	public TotalCards[] tmpTotalCardList;

	[CCAsyncResponse]
	public RankLineUpData lineup;

	[CCAsyncResponse]
	public RankLineUpData lineupGuest;

	[CCAsyncResponse]
	public Card[] lineupGuestCards;

	[CCAsyncResponse]
	public Card[] lineupCards;

	[CCAsyncResponse]
	public CommonAttribute commonAttribute;


}
