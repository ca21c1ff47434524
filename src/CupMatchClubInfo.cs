/// <summary>
/// Response bundle for a cup match club: cards, common attributes, card totals, and a home and a
/// guest lineup, each paired with its own card array.
/// </summary>
public class CupMatchClubInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public Card[] cupMatchCards;
	[CCAsyncResponse]
	public CommonAttribute commonAttribute;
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
}
