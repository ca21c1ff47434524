/// <summary>
/// Skill definition read from a table, plus a level that comes from async responses; points grows
/// linearly with level.
/// </summary>
[System.Serializable]
public class SkillData : CCAsyncNetEntity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public string description;
    [CCTableCol]
    public int pointsAtLevel1;
    [CCAsyncResponse]
    public int level = 1;

    public int points
    {
        get
        {
            // For example, pointsAtLevel1 of 4 at level 3 gives 12, and the default level 1 gives
            // 4.
            return pointsAtLevel1 * level;
        }
    }

    public override string ToString()
    {
        return string.Format(
            "[SkillData:id={0} name={1},description={2}, level={3}, pointsAtLevel1={4}, points={5}]",
            id, name, description, level, pointsAtLevel1, points);
    }
}
