/*
 * Declares no members and inherits everything from PRIVORAActiveFlyingText_TeamA.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActiveFlyingText_Book_TeamA : PRIVORAActiveFlyingText_TeamA
{
}
