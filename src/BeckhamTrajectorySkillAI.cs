/// <summary>
/// Keeps FixedPointPassSkillAI behaviour but replaces the inherited ratio with 0.2126.
/// </summary>
public class BeckhamTrajectorySkillAI : FixedPointPassSkillAI
{
    public BeckhamTrajectorySkillAI()
    {
        ratio = 0.2126f;
    }
}
