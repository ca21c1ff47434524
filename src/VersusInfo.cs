/// <summary>
/// Table row placing one formation index at an X and Z position.
/// </summary>
public class VersusInfo : CCTableEnity
{
	[CCTableCol]
	public int formationId;

	[CCTableCol]
	public int index;

	[CCTableCol]
	public float posX;

	[CCTableCol]
	public float posZ;
}
