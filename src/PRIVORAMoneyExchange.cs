/// <summary>
/// Table row of exchange coefficients: a starting value, bases per level and per count, and four
/// weights, one for each listed resource.
/// </summary>
public class PRIVORAMoneyExchange : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int initMoney;   //初始值

    [PRIVORATableCol]
    public int levelRadix;  //每级底数

    [PRIVORATableCol]
    public float countRadix;  //每对数底数

    [PRIVORATableCol]
    public int weight1;  //体力

    [PRIVORATableCol]
    public int weight2;  //勇气

    [PRIVORATableCol]
    public int weight3;  //强化石

    [PRIVORATableCol]
    public int weight4;  //体力回复液
}
