using System.Collections.Generic;

/// <summary>
/// The sound of each skill effect. The skill table gives every skill an effect (fxId) and a sound
/// (soundEffectId); this looks a sound up by effect id. It is built from the table on first use.
/// </summary>
public class PRIVORACardSkillFXIDSoundDic
{
    private Dictionary<string, string> sounds_;

    /// <summary>
    /// The sound of the first skill with this effect that has one, or "" when none has.
    /// </summary>
    public string getValue(string fxId)
    {
        if (sounds_ == null)
        {
            sounds_ = new Dictionary<string, string>();
            foreach (PRIVORACardSkill skill in PRIVORAEntityFactory.createBySource<PRIVORACardSkill>())
            {
                if (skill.fxId != null && !string.IsNullOrEmpty(skill.soundEffectId) && !sounds_.ContainsKey(skill.fxId))
                {
                    sounds_.Add(skill.fxId, skill.soundEffectId);
                }
            }
        }
        string sound;
        return sounds_.TryGetValue(fxId, out sound) ? sound : "";
    }
}
