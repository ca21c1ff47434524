/// <summary>
/// 技能表的一行 as the timed-tactic buffs read it: a skill and the buff it adds.
/// </summary>
public class SkillTableRow
{
    public int ID;
    public string add_buff;
}
