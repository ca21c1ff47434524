/// <summary>
/// Has the same fields as ApearenceCeremonyPos: a character id, a captain flag, and start and end
/// X/Z positions.
/// </summary>
public class AppearanceCeremonyPos:CCTableEnity
{
	[CCTableCol]
	public int chracterId;

	[CCTableCol]
	public bool isChaptain;

	[CCTableCol]
	public float posX;

	[CCTableCol]
	public float posZ;

	[CCTableCol]
	public float posXEnd;

	[CCTableCol]
	public float posZEnd;
}
