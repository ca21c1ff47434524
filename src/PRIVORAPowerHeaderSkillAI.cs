/// <summary>
/// Heading-shot skill whose only change is adding 0.313 to the inherited ratio.
/// </summary>
public class PRIVORAPowerHeaderSkillAI : PRIVORAHeadingShootSkillAI
{
    public PRIVORAPowerHeaderSkillAI() : base()
    {
        ratio += 0.313f;
    }
}
