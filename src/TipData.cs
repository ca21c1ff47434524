/// <summary>
/// Table row for a tip: title, subtitle, comment, content, price type and a price kept as a string.
/// </summary>
public class TipData : CCTableEnity
{
    [CCTableCol]
    public string title;
    [CCTableCol]
    public string subTitle;
    [CCTableCol]
    public string comment;
    [CCTableCol]
    public string content;
    [CCTableCol]
    public PriceType priceType;
    [CCTableCol]
    public string price;
}
