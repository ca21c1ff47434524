/// <summary>
/// LeftButton whose getMusic override returns the Audio/hitButton resource path.
/// </summary>
public class JoystickButtonSwitch: LeftButton
{
	protected override string getMusic ()
	{
		return "Audio/hitButton";
	}
}
