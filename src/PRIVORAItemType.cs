using UnityEngine;
/// <summary>
/// Carries no fields of its own beyond PRIVORABaseTipData.
/// </summary>
public class PRIVORAItemType : PRIVORABaseTipData
{
}
