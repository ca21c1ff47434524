/*
 * Card level table type that adds nothing to UpgradeLevel.
 */
using UnityEngine;

public class CardLevel : UpgradeLevel
{
}
