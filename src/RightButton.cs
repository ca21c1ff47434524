/*
 * Joystick button that reports the slide-tackle clip as its sound.
 */
using UnityEngine;

public class RightButton : JoystickButton {
    protected override string getMusic() {
        return "Audio/slideTackle";
    }
}
