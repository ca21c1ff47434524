/// <summary>
/// Static rule for a society task, loaded from a table. Its reward and societyReward strings are
/// parsed on demand into ItemGroupItem arrays and cached. Both getters read the same format:
/// entries are separated by ';', and each entry is 'type,id,number'.
/// </summary>
public class SocietyTaskRule : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public string content;
    [CCTableCol]
    public SocietyTaskType taskType;
    [CCTableCol]
    public int taskParameter1;
    [CCTableCol]
    public string taskParameter2;
    [CCTableCol]
    public int totalFinish;
    [CCTableCol]
    public int taskQuality;
    [CCTableCol]
    public string reward;
    [CCTableCol]
    public string societyReward;
    [CCTableCol]
    public string memo;

    /// <summary>
    /// Caches for the parsed rewards, which stay null until the first parse.
    /// </summary>
    private ItemGroupItem[] groupItems_;
    private ItemGroupItem[] societyGroupItems_;

    [CCIgnore]
    public ItemGroupItem[] groupItems
    {
        get
        {
            // An empty reward string gives null, and since nothing is cached the check runs again
            // on every access.
            if (groupItems_ == null && reward != "")
            {
                string[] substrs = reward.Split(';');
                // A trailing ';' leaves an empty last piece that is dropped: '1,5,2;3,7,1;' splits
                // into three pieces and gives count 2, and '1,5,2;3,7,1' also gives 2.
                int count = substrs.Length - 1;
                if (substrs[count] != "")
                    count = substrs.Length;
                groupItems_ = new ItemGroupItem[count];
                for (int i = 0; i < count; i++)
                {
                    string[] item = substrs[i].Split(',');
                    // An entry without exactly three comma parts leaves a null slot, and a
                    // non-numeric part makes int.Parse throw.
                    if (item.Length == 3)
                        groupItems_[i] = new ItemGroupItem()
                        {
                            type = (ClassType)int.Parse(item[0]),
                            id = int.Parse(item[1]),
                            number = int.Parse(item[2])
                        };
                }
            }
            return groupItems_;
        }
    }

    [CCIgnore]
    public ItemGroupItem[] societyGroupItems
    {
        get
        {
            if (societyGroupItems_ == null && societyReward != "")
            {
                string[] substrs = societyReward.Split(';');
                int count = substrs.Length - 1;
                // Uses the same trailing-';' handling as groupItems.
                if (substrs[count] != "")
                    count = substrs.Length;
                societyGroupItems_ = new ItemGroupItem[count];
                for (int i = 0; i < count; i++)
                {
                    string[] item = substrs[i].Split(',');
                    if (item.Length == 3)
                        societyGroupItems_[i] = new ItemGroupItem()
                        {
                            type = (ClassType)int.Parse(item[0]),
                            id = int.Parse(item[1]),
                            number = int.Parse(item[2])
                        };
                }
            }
            return societyGroupItems_;
        }
    }
}
