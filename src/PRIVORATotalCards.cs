/// <summary>
/// A response pairing a card id with its diamond-claim state.
/// </summary>
public class PRIVORATotalCards : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int cardId;

	[PRIVORAAsyncResponse]
	public PRIVORATotalAllCardsGetDiamond state;
}
