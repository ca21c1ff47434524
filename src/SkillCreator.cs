using System.Collections.Generic;

/// <summary>
/// 技能表: the skill and skill-buff rows the timed tactics (CoreGameManager.BreaksAndResultPanels) look buffs up in,
/// read once from the game's own CardSkill and Buff tables.
/// </summary>
public class SkillCreator
{
    private SkillTableRow[] skillTable_;
    private SkillBuffTableRow[] skillBuffTable_;

    /// <summary>
    /// One row per card skill: add_buff is the id of the skill's first buff ("0" when it has none).
    /// </summary>
    public SkillTableRow[] SkillTable
    {
        get
        {
            if (skillTable_ == null)
            {
                var rows = new List<SkillTableRow>();
                foreach (CardSkill skill in CCEntityFactory.createBySource<CardSkill>())
                {
                    BUFFWrapper[] buffs = skill.buffs;
                    rows.Add(new SkillTableRow
                    {
                        ID = skill.id,
                        add_buff = buffs.Length > 0 ? buffs[0].buff.id.ToString() : "0",
                    });
                }
                skillTable_ = rows.ToArray();
            }
            return skillTable_;
        }
    }

    /// <summary>
    /// One row per buff: life is its duration in milliseconds, skill_value its base value.
    /// </summary>
    public SkillBuffTableRow[] skillBuffTable
    {
        get
        {
            if (skillBuffTable_ == null)
            {
                var rows = new List<SkillBuffTableRow>();
                foreach (Buff buff in CCEntityFactory.createBySource<Buff>())
                {
                    rows.Add(new SkillBuffTableRow
                    {
                        ID = buff.id,
                        life = ((int)(buff.duration * 1000f)).ToString(),
                        skill_value = ((int)buff.seed).ToString(),
                    });
                }
                skillBuffTable_ = rows.ToArray();
            }
            return skillBuffTable_;
        }
    }
}
