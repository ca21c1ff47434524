/// <summary>
/// One entry of a PRIVORAItemGroup: what is given (type, id) and how many.
/// </summary>
public class PRIVORAItemGroupItem
{
	public int id;
	public PRIVORAClassType type;
	public int number;

	public override string ToString()
	{
		return string.Format("[PRIVORAItemGroupItem id={0}, type={1}, count={2}]", id, type, number);
	}
}
