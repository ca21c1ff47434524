/// <summary>
/// Display item that adds no members of its own to DisplayItem.
/// </summary>
public class TopspeedSmallMatchBoardItem : DisplayItem
{
}
