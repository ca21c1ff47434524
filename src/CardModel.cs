/// <summary>
/// A card as it stands in one lineup slot of the match service: the card id (mid), its name, the
/// slot and its skills.
/// </summary>
public class CardModel
{
    public int mid;
    public string name;
    public int slotIndex;
    public Skill[] skills;

    /// <summary>
    /// One skill of the card and the level it is played at.
    /// </summary>
    public class Skill
    {
        public int skillId;
        public string skillName;
        public int activeSkillLevel;
    }
}
