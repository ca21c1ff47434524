/// <summary>
/// Fragment of a free armor; armorType is the slot of the armor it makes.
/// </summary>
public class FreeArmorDebris : Item
{
    [CCTableCol]
    public int armorType;

    public FreeArmorDebris() : base()
    {
        type = ClassType.FreeArmorDebris;
    }
}
