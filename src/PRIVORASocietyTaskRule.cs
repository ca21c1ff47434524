///社团任务-表格
public class PRIVORASocietyTaskRule : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string name;       //标题
    [PRIVORATableCol]
    public string content;    //详情
    [PRIVORATableCol]
    public PRIVORASocietyTaskType taskType;     //任务类型，1球员训练，2助理讲解,3典藏整卡培养，4阵容添加替补，5球员获得
    [PRIVORATableCol]
    public int taskParameter1;    //针对对象的不同进行任务匹配，1.AI球员字段"data20 模型外观2"2&3为球员品质（2球员总数+3球员品质）4&5 为国家id(4球员数量+5国家id)新增(6带出AI球员数量+7带出球员品质+8，自由球员) 
    [PRIVORATableCol]
    public string taskParameter2;    //普通球员品质
    [PRIVORATableCol]
    public int totalFinish;    //可完成次数
    [PRIVORATableCol]
    public int taskQuality;    //任务质量1~3
    [PRIVORATableCol]
    public string reward;    //奖励，类型：物品类型1-球员、2-装备、3-道具、4-贵族勋章，待使用
    [PRIVORATableCol]
    public string societyReward;    //社团贡献奖励，类型：物品类型1-球员、2-装备、3-道具、4-贵族勋章，待使用
    [PRIVORATableCol]
    public string memo;    //备注


    /// <summary>
    /// Cache for groupItems; it stays null until the first read of groupItems while reward is
    /// non-empty.
    /// </summary>
    PRIVORAItemGroupItem[] groupItems_;
    [PRIVORAIgnore]
    public PRIVORAItemGroupItem[] groupItems
    {
        get
        {
            // Parsing happens at most once per instance. When reward is the empty string nothing
            // is cached, and the getter returns null on every read.
            if (groupItems_ == null && reward != "")
            {
                // reward is a ';'-separated list of "type,id,number" entries.
                string[] tempLocalString = reward.Split(';');
                int tempLen = tempLocalString.Length - 1;
                // A trailing ';' leaves an empty last piece, and that piece is dropped. For
                // example, "1,100,2;3,5,10;" splits into three pieces but gives two items, while
                // "1,100,2;3,5,10" also gives two.
                if (tempLocalString[tempLen] != "")
                {
                    tempLen = tempLocalString.Length;
                }

                groupItems_ = new PRIVORAItemGroupItem[tempLen];
                for (int i = 0; i < tempLen; i++)
                {
                    string[] temp = tempLocalString[i].Split(',');
                    // A piece without exactly three comma parts leaves a null slot in the array. A
                    // non-numeric part makes int.Parse throw a FormatException.
                    if (temp.Length == 3)
                    {
                        groupItems_[i] = new PRIVORAItemGroupItem
                        {
                            type = (PRIVORAClassType)int.Parse(temp[0]),
                            id = int.Parse(temp[1]),
                            number = int.Parse(temp[2]),
                        };
                    }
                }
            }

            return groupItems_;
        }
    }

    /// <summary>
    /// Cache for societyGroupItems, parsed from societyReward with the same rules as groupItems.
    /// </summary>
    PRIVORAItemGroupItem[] societyGroupItems_;
    [PRIVORAIgnore]
    public PRIVORAItemGroupItem[] societyGroupItems
    {
        get
        {
            if (societyGroupItems_ == null && societyReward != "")
            {
                // Same format as reward: a ';'-separated list of "type,id,number" entries, with
                // one trailing ';' ignored and entries of the wrong length left null.
                string[] tempLocalString = societyReward.Split(';');
                int tempLen = tempLocalString.Length - 1;
                if (tempLocalString[tempLen] != "")
                {
                    tempLen = tempLocalString.Length;
                }

                societyGroupItems_ = new PRIVORAItemGroupItem[tempLen];
                for (int i = 0; i < tempLen; i++)
                {
                    string[] temp = tempLocalString[i].Split(',');
                    if (temp.Length == 3)
                    {
                        societyGroupItems_[i] = new PRIVORAItemGroupItem
                        {
                            type = (PRIVORAClassType)int.Parse(temp[0]),
                            id = int.Parse(temp[1]),
                            number = int.Parse(temp[2]),
                        };
                    }
                }
            }

            return societyGroupItems_;
        }
    }

}
