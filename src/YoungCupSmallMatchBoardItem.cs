/*
 * Output entry created by the small-match board, with all its behaviour inherited from
 * DisplayItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class YoungCupSmallMatchBoardItem : DisplayItem
{

}
