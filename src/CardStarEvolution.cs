/// <summary>
/// CCTableEnity of int columns: soul stone counts, money amounts, FIFAAbilityLevel and starLevel.
/// </summary>
public class CardStarEvolution : CCTableEnity {

	[CCTableCol]
	public int soulStoneCount;
	[CCTableCol]
	public int money;
	[CCTableCol]
	public int callSoulStoneCount;
	[CCTableCol]
	public int callMoney;
	[CCTableCol]
	public int transformSoulStoneCount;
	[CCTableCol]
	public int FIFAAbilityLevel;
	[CCTableCol]
	public int starLevel;
}
