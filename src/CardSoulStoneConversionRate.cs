/// <summary>
/// A CCTableEnity with a single float conversionRate column.
/// </summary>
public class CardSoulStoneConversionRate : CCTableEnity {
	[CCTableCol]
	public float conversionRate;
}
