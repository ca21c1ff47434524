/// <summary>
/// Holds shared club display data marked CCAsyncResponse: jersey, home strength, background,
/// society, secretary clothing, lent cards, cup icon and lots buff. Only clubLevel, supportClubId,
/// clothesState and vipLevel default to -99; the other ints default to zero.
/// </summary>
public class CommonAttribute:CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int jerseyId;

	[CCAsyncResponse]
	public int homeStrength;

	[CCAsyncResponse]
	public int bgImageId;

	[CCAsyncResponse]
	public int societyId;

	[CCAsyncResponse]
	public string societyName;

	[CCAsyncResponse]
	public int secretaryClothId;

	[CCAsyncResponse]
	public int secretaryFashionClothId;

	[CCAsyncResponse]
	public Card[] tmpLendCardIdInfos;

	[CCAsyncResponse]
	public int cupIconId;

	[CCAsyncResponse]
	public LotBuffInfo lotsBuff;

	[CCAsyncResponse]
	public int clubLevel = -99;

	[CCAsyncResponse]
	public int supportClubId = -99;

	[CCAsyncResponse]
	public int clothesState = -99;

	[CCAsyncResponse]
	public int vipLevel = -99;
}
