/// <summary>
/// Adds typeId and steps columns to CardAttributeFactor's twelve attribute properties.
/// </summary>
public class CardStepsAttribute : CardAttributeFactor {

	[CCTableCol]
	public int typeId;
	[CCTableCol]
	public int steps;
}
