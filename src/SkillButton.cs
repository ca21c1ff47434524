using UnityEngine;

/// <summary>
/// The joystick button that sends JoyState.Skill.
/// </summary>
public class SkillButton : JoystickButton
{
	/// <summary>
	/// Set on Awake, before any click can send the default state.
	/// </summary>
	private void Awake()
	{
		exeState = JoyState.Skill;
	}
}
