/// <summary>
/// Award item for the shop confirm list. It adds nothing to PRIVORADisplayItem.
/// </summary>
public class PRIVORAShopAwardsConfirmItem : PRIVORADisplayItem
{
}
