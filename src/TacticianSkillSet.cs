/// <summary>
/// 主教练战术: the tactics of the tactician match in the order they come into play.
/// </summary>
public class TacticianSkillSet
{
    public TacticianSkillItem[] tacticianSkillList = new TacticianSkillItem[0];
}
