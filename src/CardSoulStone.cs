/// <summary>
/// Soul stone item; the constructor sets its ClassType.
/// </summary>
public class CardSoulStone : Item
{
    /// <summary>
    /// 魂石
    /// </summary>
    public CardSoulStone()
    {
        type = ClassType.CardSoulStone;
    }
}
