/// <summary>
/// Table row giving the experience needed for the next level and the running total.
/// </summary>
public class FaithLevel : CCTableEnity
{
    [CCTableCol]
    public int levelUpExp;

    [CCTableCol]
    public int totalExp;
}
