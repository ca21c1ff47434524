/// <summary>
/// Table row with a single string column named dynamic.
/// </summary>
public class SocietyBeliefDynamic : CCTableEnity
{
    [CCTableCol]
    public string dynamic;
}
