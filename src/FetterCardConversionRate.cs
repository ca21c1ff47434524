/// <summary>
/// A CCTableEnity with a single float conversionRate column.
/// </summary>
public class FetterCardConversionRate : CCTableEnity {
	[CCTableCol]
	public float conversionRate;
}
