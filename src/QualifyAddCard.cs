/// <summary>
/// Network entity row pairing a card id with its weight and two price columns, keyed by id.
/// </summary>
public class QualifyAddCard:PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	public int id;
	[PRIVORATableCol]
	public int cardId;
	[PRIVORATableCol]
	public int cardWeight;
	[PRIVORATableCol]
	public int cardPrice;
	[PRIVORATableCol]
	public int hetongPrice;
}
