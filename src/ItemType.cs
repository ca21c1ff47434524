/// <summary>
/// Name and memo of an item kind; the row id is the ClassType value.
/// </summary>
public class ItemType : BaseTipData
{
}
