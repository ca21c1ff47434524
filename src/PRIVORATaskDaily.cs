///日常任务
public class PRIVORAAsyncTaskDaily : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int taskId;        //日常任务id
    [PRIVORAAsyncResponse]
    public int progress;      //进度
    [PRIVORAAsyncResponse]
    public PRIVORATaskDailyState state;  //是否已领奖 0-未领，1-已领

    /// <summary>
    /// Cache for taskDailyTabs, created from taskId on first read. A later change to taskId does
    /// not refresh it.
    /// </summary>
    PRIVORATaskDaily taskDaily_;
    [PRIVORAIgnore]
    public PRIVORATaskDaily taskDailyTabs
    {
        get
        {
            if (taskDaily_ == null)
            {
                // Server progress for a task is paired with its configuration row by looking up
                // the PRIVORATaskDaily whose id is taskId.
                taskDaily_ = PRIVORAEntityFactory.create<PRIVORATaskDaily>(taskId);
            }

            return taskDaily_;
        }
    }

}

///日常任务（配置表）
public class PRIVORATaskDaily : PRIVORABaseTipData
{
    /// <summary>
    /// Configuration columns for one daily task. The server record above links to it through
    /// taskId.
    /// </summary>
    [PRIVORATableCol]
    public int unlockLevel;          //所需玩家等级	<
    [PRIVORATableCol]
    public PRIVORATaskDailyType reachType;       //达标类型
    [PRIVORATableCol]
    public int reachParameter1;      //达标参数1
    [PRIVORATableCol]
    public int reachParameter2;      //达标参数2	
    [PRIVORATableCol]
    public int rewardGroup;          //奖励分组id
    [PRIVORATableCol]
    public int resId;                //资源id
    [PRIVORATableCol]
    public int gotoType;             //跳转类型 -1:不跳转，0主界面, 1 营业界面, 2 商店界面, 3 备战界面, 4 对战界面, 5 引导
    [PRIVORATableCol]
    public int gotoId;               //跳转参数1 当跳转类型为1/4是0, 为2/3时，对应界面id	
    [PRIVORATableCol]
    public int integral;  //日常任务活跃值
    [PRIVORATableCol]
    public int rateAdvance;  //提前领取倍数，-1为非法

    /// <summary>
    /// Not a table column. It starts as true for every created row, and any change is made by other
    /// code.
    /// </summary>
    [PRIVORAIgnore]
    public bool isNew = true;

    PRIVORAItemGroup itemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            // The reward group is resolved from rewardGroup once and then kept, even if
            // rewardGroup changes.
            if (itemGroup_ == null)
            {
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(rewardGroup);
            }
            return itemGroup_;
        }
    }
}
