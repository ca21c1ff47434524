/// <summary>
/// Table row whose only column is a card id, cardId.
/// </summary>
public class SignBaller : CCTableEnity
{
    [CCTableCol]
    public int cardId;
}
