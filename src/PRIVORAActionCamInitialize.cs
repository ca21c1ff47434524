/// <summary>
/// Table row holding a camera's initial position and rotation, each split into X, Y and Z.
/// </summary>
public class PRIVORAActionCamInitialize : PRIVORATableEnity
{
	[PRIVORATableCol]
	public float positionX;
	[PRIVORATableCol]
	public float positionY;
	[PRIVORATableCol]
	public float positionZ;
	[PRIVORATableCol]
	public float rotationX;
	[PRIVORATableCol]
	public float rotationY;
	[PRIVORATableCol]
	public float rotationZ;
}
