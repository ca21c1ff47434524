/// <summary>
/// Pairs an action name with a camera animation name, both CCTableCol fields.
/// </summary>
public class ActionCam:CCTableEnity
{
	[CCTableCol]
	public string actionName;

	[CCTableCol]
	public string camAniName;
}
