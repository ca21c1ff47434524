/// <summary>
/// Table row used to work out the coins one diamond exchange gives.
/// </summary>
public class MoneyExchange : CCTableEnity
{
    [CCTableCol]
    public int initMoney;   //初始值

    [CCTableCol]
    public int levelRadix;  //每级底数

    [CCTableCol]
    public float countRadix;  //每对数底数
}
