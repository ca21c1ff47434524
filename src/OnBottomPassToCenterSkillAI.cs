/// <summary>
/// NoticeExUnionAI variant whose constructor only adds 0.35111 to the inherited ratio.
/// </summary>
public class OnBottomPassToCenterSkillAI : NoticeExUnionAI
{
    public OnBottomPassToCenterSkillAI()
    {
        ratio += 0.35111f;
    }
}
