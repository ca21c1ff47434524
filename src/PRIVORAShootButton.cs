/// <summary>
/// Joystick shoot button: keeps the base click rule and plays Audio/shootTap.
/// </summary>
public class PRIVORAShootButton : PRIVORAJoystickButton
{
	protected override bool CanClick()
	{
		return base.CanClick();
	}

	protected override string getMusic()
	{
		return "Audio/shootTap";
	}
}
