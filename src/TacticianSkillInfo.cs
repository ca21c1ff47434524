/// <summary>
/// 战术技能: the skills of one tactician tactic (an empty slot is null).
/// </summary>
public class TacticianSkillInfo
{
    public SkillTableRow[] skillId = new SkillTableRow[0];
}
