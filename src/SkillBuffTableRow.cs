/// <summary>
/// 技能buff表的一行 as the timed-tactic buffs read it: a buff, how long it lasts (ms) and its value.
/// </summary>
public class SkillBuffTableRow
{
    public int ID;
    public string life;
    public string skill_value;
}
