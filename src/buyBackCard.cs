/// <summary>
/// A CCTableEnity with three int columns: quality, wanNeng and diamond.
/// </summary>
public class buyBackCard : CCTableEnity
{
    [CCTableCol]
    public int quality;
    [CCTableCol]
    public int wanNeng;
    [CCTableCol]
    public int diamond;
}
