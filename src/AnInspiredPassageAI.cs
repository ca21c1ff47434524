/// <summary>
/// Keeps the ShootWhileHoldingAI behaviour but sets level 200, ratio 0.1118 and the Initiative AI
/// type.
/// </summary>
public class AnInspiredPassageAI : ShootWhileHoldingAI
{
    public AnInspiredPassageAI()
    {
        level = 200;
        ratio = 0.1118f;
        type = AIType.Initiative;
    }
}
