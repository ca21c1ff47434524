/// <summary>
/// Table row with a VIP level, a reward group id, a double flag and a speech id. The ignored
/// itemGroup property builds the PRIVORAItemGroup for itemGroupId through PRIVORAEntityFactory on
/// first read and keeps reusing it, so a later change to itemGroupId is not picked up.
/// </summary>
public class PRIVORASignClock : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int vipLevel;
    [PRIVORATableCol]
    public int itemGroupId;
    [PRIVORATableCol]
    public bool isDouble;
    [PRIVORATableCol]
    public int signSpeechId;

    PRIVORAItemGroup itemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            if(itemGroup_ == null)
            {
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(itemGroupId);
            }

            return itemGroup_;
        }
    }
}
