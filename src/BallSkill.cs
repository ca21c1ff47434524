/// <summary>
/// 球卡技能: one skill slot of a ball card. triggerType 2 marks the slot that triggers the timed
/// tactic; skillValue holds the id of the skill.
/// </summary>
public class BallSkill
{
    public int triggerType;
    public string skillValue;
}
