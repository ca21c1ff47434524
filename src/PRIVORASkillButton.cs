/*
 * Joystick skill button: marks its state as Skill, otherwise defers to the base.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASkillButton : PRIVORAJoystickButton
{
	protected override void Awake()
	{
		base.Awake ();
		// Set after base.Awake, so it wins over any value that call assigns.
		exeState = PRIVORAJoyState.Skill;
	}

	protected override bool CanClick()
	{
		return base.CanClick ();
	}

	protected override IEnumerator SyncClick()
	{
		return base.SyncClick ();
	}
}
