/// <summary>
/// Table row for an honor room: name, level text, score, quality, resource id and order;
/// AsyncSocietyHonorRoom finds it through typeId.
/// </summary>
public class SocietyHonorRoom : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public string level;
    [CCTableCol]
    public int score;
    [CCTableCol]
    public int qualityId;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public int order;

}
