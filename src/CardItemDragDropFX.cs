/// <summary>
/// Declares no members of its own, so all behaviour comes from CCScaleBehaviour.
/// </summary>
public class CardItemDragDropFX : CCScaleBehaviour
{
}
