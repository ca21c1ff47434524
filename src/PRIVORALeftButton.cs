/*
 * Subclass of PRIVORAJoystickButton that adds no members of its own.
 */
using UnityEngine;

public class PRIVORALeftButton : PRIVORAJoystickButton {
}
