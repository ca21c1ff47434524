/*
 * Card level row with no columns beyond PRIVORAUpgradeLevel's.
 */
using UnityEngine;

public class PRIVORACardLevel : PRIVORAUpgradeLevel {
}
