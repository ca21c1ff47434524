/// <summary>
/// Table row giving a skill upgrade's cost and two pairs of quality id and skill book.
/// </summary>
public class SkillUp : CCAsyncNetEntity
{

    [CCTableCol]
    public int id;

    [CCTableCol]
    public int cost;

    [CCTableCol]
    public int qualityId1;

    [CCTableCol]
    public int skillbook1;

    [CCTableCol]
    public int qualityId2;

    [CCTableCol]
    public int skillbook2;
}
