/// <summary>
/// ConsumeItem.goodsType of the items an upgrade board lists.
/// </summary>
public static class UpgradeGoodsType
{
    /// <summary>
    /// 成长卡: card experience items.
    /// </summary>
    public const int CardExp = 101;
}
