/// <summary>
/// Configuration-only long pass; all of its behaviour comes from PRIVORAPassAI, and think keeps it from
/// being picked automatically.
/// </summary>
public class PRIVORAPrecisionLongPassSkillAI : PRIVORAPassAI
{
    protected float height_;
    public PRIVORAPrecisionLongPassSkillAI() : base()
    {
        ratio = 0.2123f;
        level = 100;
        param = PRIVORAAnimatorParam.LongpassNew;
        priority = DFCAIPriority.HighesetHigher;
        colorButton = 3;
        type = DFCAIType.Initiative;

        L = "LongpassNewL";
        R = "LongpassNewR";
    }
    protected override bool think(PRIVORABaller baller)
    {
        return false;
    }
}
