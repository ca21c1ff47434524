/*
 * Declares a display item type that adds no members to its base.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchBoardItem : PRIVORADisplayItem
{

}
