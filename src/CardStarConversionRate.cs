/// <summary>
/// A CCTableEnity with a single int conversionRate column.
/// </summary>
public class CardStarConversionRate : CCTableEnity {
	[CCTableCol]
	public int conversionRate;
}
