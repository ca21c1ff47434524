/// <summary>
/// Table row of the experience a free armor needs per level.
/// </summary>
public class FreeArmorLevel : CCTableEnity
{
    [CCTableCol]
    public int levelUpExp;

    [CCTableCol]
    public int totalExp;
}
