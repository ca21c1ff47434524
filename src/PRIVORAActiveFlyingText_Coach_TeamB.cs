/*
 * Declares no members and inherits all coach popup behaviour from
 * PRIVORAActiveFlyingText_Coach_TeamA.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActiveFlyingText_Coach_TeamB : PRIVORAActiveFlyingText_Coach_TeamA
{
}
