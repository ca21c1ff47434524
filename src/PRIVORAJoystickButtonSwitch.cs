/*
 * Left-side joystick button whose sound is the hit-button audio path.
 */
using UnityEngine;

public class PRIVORAJoystickButtonSwitch : PRIVORALeftButton {

	protected override string getMusic(){
		return "Audio/hitButton";
	}
}
