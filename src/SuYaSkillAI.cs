/// <summary>
/// Normal shoot skill whose ratio is raised by 0.36221 over the base value.
/// </summary>
public class SuYaSkillAI : NormalShootSkillAI
{
    public SuYaSkillAI()
    {
        this.ratio += 0.36221f;
    }
}
