/// <summary>
/// Holds a goto class name, an active flag, a level, an index and a gotoswitch value.
/// </summary>
public class ActivitiesGoto:CCTableEnity
{
	[CCTableCol]
	public string gotoClassName;

	[CCTableCol]
	public bool isActive;

	[CCTableCol]
	public int level;

	[CCTableCol]
	public int index;

	[CCTableCol]
	public int gotoswitch;
}
