/*
 * Empty DisplayItem subclass used as the row for golden-award group entries.
 */
using UnityEngine.UI;

public class ShopGoldenAwardsConfirmItem : DisplayItem
{
}
