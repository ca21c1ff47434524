/*
 * Declares CupMatchBoardItem as a DisplayItem subtype with no members of its own.
 */
using UnityEngine.UI;

public class CupMatchBoardItem : DisplayItem
{
}
