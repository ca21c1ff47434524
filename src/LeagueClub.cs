/// <summary>
/// Holds a league opponent's club data marked CCAsyncResponse: identity, arena lineup, jersey,
/// badge, level, society, coach, cards, lineups and VIP level. The jersey property creates a
/// CardJersey through CCEntityFactory on first read. It creates one again whenever the cached
/// jersey's id stops matching jerseyId, so changing jerseyId refreshes the jersey on the next
/// access. badgeId, clubLevel, borderId and highest default to -99.
/// </summary>
public class LeagueClub:CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int clubId;

	[CCAsyncResponse]
	public ArenaTeam arenaLineup;

	[CCAsyncResponse]
	public string clubName;

	[CCAsyncResponse]
	public int jerseyId;

	private CardJersey jersey_;
	
	public CardJersey jersey
	{
		get
		{
			if(this.jersey_ == null || this.jersey_.id != this.jerseyId)
			{
				this.jersey_ = CCEntityFactory.create<CardJersey>(this.jerseyId);
			}
			return this.jersey_;
		}
	}

	[CCAsyncResponse]
	public int badgeId = -99;

	[CCAsyncResponse]
	public int clubLevel = -99;

	[CCAsyncResponse]
	public int borderId = -99;

	[CCAsyncResponse]
	public int highest = -99;

	[CCAsyncResponse]
	public int bgImageId;

	[CCAsyncResponse]
	public int societyId;

	[CCAsyncResponse]
	public string societyName;

	[CCAsyncResponse]
	public int coachId;

	[CCAsyncResponse]
	public int secretaryClothId;

	[CCAsyncResponse]
	public int cupIconId;

	[CCAsyncResponse]
	public Card[] tmpLendCardId;

	[CCAsyncResponse]
	public TotalCards[] tmpTotalCardList;

	[CCAsyncResponse]
	public RankLineUpData lineup;

	[CCAsyncResponse]
	public RankLineUpData lineupGuest;

	[CCAsyncResponse]
	public Card[] arenaCards;

	[CCAsyncResponse]
	public Card[] lineupCards;

	[CCAsyncResponse]
	public int viewVipLevel;


}
