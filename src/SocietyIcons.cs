/// <summary>
/// Table row whose only column is societyResId.
/// </summary>
public class SocietyIcons : CCTableEnity
{
    [CCTableCol]
    public int societyResId;
}
