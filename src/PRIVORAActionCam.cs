/// <summary>
/// Table row pairing an action name with a camera animation name.
/// </summary>
public class PRIVORAActionCam : PRIVORATableEnity
{
	[PRIVORATableCol]
	public string actionName;
	[PRIVORATableCol]
	public string camAniName;
}
