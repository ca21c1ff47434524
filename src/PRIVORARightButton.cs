/*
 * A joystick button whose sound is the slide-tackle clip returned by getMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORARightButton : PRIVORAJoystickButton
{
    protected override string getMusic()
    {
        return "Audio/slideTackle";
    }
}
