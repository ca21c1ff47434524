/*
 * Reward row type that the board instantiates by name; it has no members of its own.
 */
using UnityEngine;

public class EliteCarrerSmallMatchBoardItem : DisplayItem
{
}
