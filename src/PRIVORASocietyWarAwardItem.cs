using IFix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Award entry with no behaviour of its own beyond PRIVORADisplayItem.
/// </summary>
public class PRIVORASocietyWarAwardItem : PRIVORADisplayItem
{

}
