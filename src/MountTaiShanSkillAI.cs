/// <summary>
/// Heading shot skill whose ratio is 0.312 higher than its base's.
/// </summary>
public class MountTaiShanSkillAI : HeadingShootSkillAI
{
    public MountTaiShanSkillAI()
    {
        this.ratio += 0.312f;
    }
}
