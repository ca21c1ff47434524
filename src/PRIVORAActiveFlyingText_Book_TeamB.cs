/*
 * Declares no members and inherits everything from PRIVORAActiveFlyingText_TeamB.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActiveFlyingText_Book_TeamB : PRIVORAActiveFlyingText_TeamB
{
}
