/// <summary>
/// 主教练战术的一项: whether it gives buffs, the skills it gives them from, and the buff it put on
/// while it is in play.
/// </summary>
public class TacticianSkillItem
{
    public bool isTriggerBuff;
    public TacticianSkillInfo skillInfo = new TacticianSkillInfo();
    public BUFFWrapper skillBuffWrapper;
}
