/// <summary>
/// A random-name word; type 1 the first word, type 2 the last word of a guild name.
/// </summary>
public class PRIVORAGuildRandomName : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int type;
    [PRIVORATableCol]
    public string word;
}
