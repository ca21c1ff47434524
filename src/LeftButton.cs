/*
 * Concrete subclass of JoystickButton that adds no members of its own.
 */
using UnityEngine;

public class LeftButton : JoystickButton {
}
