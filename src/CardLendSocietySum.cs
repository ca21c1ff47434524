/// <summary>
/// Table row pairing an id and a quality id with a SocietySum value.
/// </summary>
public class CardLendSocietySum : CCTableEnity
{
	[CCTableCol]
	public int id;

	[CCTableCol]
	public int qualityId;

	[CCTableCol]
	public int SocietySum;
}
