/// <summary>
/// Table row keyed by typeId and star, carrying the same twelve float attribute columns as
/// CardFetter, from header through energy.
/// </summary>
public class CardStar : CCTableEnity
{
	[CCTableCol]
	public int typeId;

	[CCTableCol]
	public int star;

	[CCTableCol]
	public float header;

	[CCTableCol]
	public float shootStrength;

	[CCTableCol]
	public float shoot;

	[CCTableCol]
	public float passBall;

	[CCTableCol]
	public float dribbling;

	[CCTableCol]
	public float spot;

	[CCTableCol]
	public float compete;

	[CCTableCol]
	public float tackle;

	[CCTableCol]
	public float catchSaves;

	[CCTableCol]
	public float kickOff;

	[CCTableCol]
	public float speed;

	[CCTableCol]
	public float energy;
}
