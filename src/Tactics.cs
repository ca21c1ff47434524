/// <summary>
/// Table row for one tactic: name, level, type, resource, memo, an AI item id and two triples of
/// card position, property and value.
/// </summary>
public class Tactics : CCTableEnity
{
    [CCIgnore]
    public AIItem aiItem
    {
        get
        {
            // Rebuilds the cached AIItem when none is held or its id no longer matches aiId; e.g.
            // changing aiId from 3 to 5 makes the next read create item 5.
            if (this.aiItem_ == null || this.aiItem_.id != this.aiId)
            {
                this.aiItem_ = CCEntityFactory.create<AIItem>(this.aiId);
            }
            return this.aiItem_;
        }
    }
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int level;
    [CCTableCol]
    public int type;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int aiId;
    private AIItem aiItem_;
    [CCTableCol]
    public string cardPositionId1;
    [CCTableCol]
    public int property1;
    [CCTableCol]
    public int value1;
    [CCTableCol]
    public string cardPositionId2;
    [CCTableCol]
    public int property2;
    [CCTableCol]
    public int value2;
}
