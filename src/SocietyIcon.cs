/// <summary>
/// Table row linking an icon to its resource ids, its name and the jersey, secretary cloth and
/// draw-card ids.
/// </summary>
public class SocietyIcon : CCTableEnity
{
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int societyResId;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int jerseyId;
    [CCTableCol]
    public int secretaryClothId;
    [CCTableCol]
    public int drawCardId;
}
