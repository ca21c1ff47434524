/*
 * Empty DisplayItem subclass that is instantiated by name for each reward cell.
 */
using UnityEngine;

public class CupMatchRewardItemCell : DisplayItem
{

}
