/// <summary>
/// Response entry pairing a card id with its TotalAllCardsGetDiamond state.
/// </summary>
public class TotalCards : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int cardId;

	[CCAsyncResponse]
	public TotalAllCardsGetDiamond state;
}
