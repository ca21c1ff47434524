using UnityEngine;

/// <summary>
/// Adds no members to PRIVORACommonConfirmAccessory.
/// </summary>
public class PRIVORASpecialConfirmAccessory : PRIVORACommonConfirmAccessory {
}
