/// <summary>
/// Holds a starting position and rotation as six CCTableCol floats, with X, Y and Z for each.
/// </summary>
public class ActionCamInitialize:CCTableEnity
{
	[CCTableCol]
	public float positionX;

	[CCTableCol]
	public float positionY;

	[CCTableCol]
	public float positionZ;

	[CCTableCol]
	public float rotationX;

	[CCTableCol]
	public float rotationY;

	[CCTableCol]
	public float rotationZ;
}
