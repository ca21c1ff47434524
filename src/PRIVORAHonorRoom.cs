/// <summary>
/// A trophy of the honor room: its tier (level), its place in the tier (order) and the score one
/// trophy is worth.
/// </summary>
public class PRIVORAHonorRoom : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int level;
    [PRIVORATableCol]
    public int score;
    [PRIVORATableCol]
    public int qualityId;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public int order;
}
