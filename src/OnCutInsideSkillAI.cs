/// <summary>
/// NoticeExUnionAI variant whose constructor only adds 0.3522 to the inherited ratio.
/// </summary>
public class OnCutInsideSkillAI : NoticeExUnionAI
{
    public OnCutInsideSkillAI()
    {
        ratio += 0.3522f;
    }
}
