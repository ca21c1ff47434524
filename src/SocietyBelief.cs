/// <summary>
/// Table row that pairs a resource id with a belief name.
/// </summary>
public class SocietyBelief : CCTableEnity
{
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public string name;
}
