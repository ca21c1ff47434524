/// <summary>
/// A heading-shoot skill AI that raises its inherited ratio by 0.311.
/// </summary>
public class AirBombSkillAI : HeadingShootSkillAI
{
	public AirBombSkillAI()
	{
		ratio += 0.311f;
	}
}
