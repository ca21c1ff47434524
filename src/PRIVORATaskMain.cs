/*
 * Holds main-line task data in three parts. PRIVORAAsyncTaskMain carries one task's server state
 * and resolves its configuration row. PRIVORATaskMain is that configuration row.
 * PRIVORATaskMainWrapper requests the task list and stores it on the player club. PRIVORATaskMain
 * resolves its reward group lazily and swaps in its English caption and explanation columns when
 * the language setting is English; UnityEngine is imported for SystemLanguage.
 */
using UnityEngine;

///主线任务
public class PRIVORAAsyncTaskMain : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int taskId;        //主线任务id
    [PRIVORAAsyncResponse]
    public int progress;      //进度
    [PRIVORAAsyncResponse]
    public PRIVORATaskMainState state;   //状态 0进行中 1已领取 2完成

    /// <summary>
    /// Cache for taskMainTabs, created from taskId on the first read only.
    /// </summary>
    PRIVORATaskMain taskMain_;
    [PRIVORAIgnore]
    public PRIVORATaskMain taskMainTabs
    {
        get
        {
            if (taskMain_ == null)
            {
                taskMain_ = PRIVORAEntityFactory.create<PRIVORATaskMain>(taskId);
            }

            return taskMain_;
        }
    }
}

///主线任务（配置表）
public class PRIVORATaskMain : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int taskIndex;           //任务序号
    [PRIVORATableCol]
    public int reachType;           //达标类型
    [PRIVORATableCol]
    public int reachParameter1;     //达标参数1
    [PRIVORATableCol]
    public int reachParameter2;     //达标参数2
    [PRIVORATableCol]
    public int rewardGroup;         //奖励分组id
    [PRIVORATableCol]
    public int rateAdvance;         //提前领取倍数，-1为非法
    [PRIVORATableCol]
    public int gotoType;            //跳转类型 -1:不跳转，0主界面, 1 营业界面, 2 商店界面, 3 备战界面, 4 对战界面
    [PRIVORATableCol]
    public int gotoId;              //跳转参数1 当跳转类型为1/4是0, 为2/3时，对应界面id
    [PRIVORATableCol]
    public int resId;               //资源id

    /// <summary>
    /// Not a table column; it starts as true for every created row.
    /// </summary>
    [PRIVORAIgnore]
    public bool isNew = true;

    PRIVORAItemGroup itemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            if (itemGroup_ == null)
            {
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(rewardGroup);
            }

            return itemGroup_;
        }
    }

    string taskCaption_;
    /// <summary>
    /// The table fills this column through the setter into taskCaption_. The getter returns the
    /// enTaskCaption column instead whenever CMM.current.useSystemLanguage is
    /// SystemLanguage.English.
    /// </summary>
    [PRIVORATableCol]
    public string taskCaption
    {
        get
        {
            // Only English is special-cased. Any other language value returns the stored
            // default-language text.
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return enTaskCaption;
            }

            return taskCaption_;
        }
        set
        {
            taskCaption_ = value;
        }
    }
    [PRIVORATableCol]
    public string enTaskCaption;  //任务名称

    string explain_;
    /// <summary>
    /// Same switch as taskCaption: the setter stores the default text, and the getter returns
    /// enExplain under English.
    /// </summary>
    [PRIVORATableCol]
    public string explain
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return enExplain;
            }

            return explain_;
        }
        set
        {
            explain_ = value;
        }
    }
    [PRIVORATableCol]
    public string enExplain;          //任务明细
}

///获取主线任务
public class PRIVORATaskMainWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncTaskMain[] taskMain;
    public PRIVORATaskMainWrapper()
    {
        // Route of the handler that returns the full main-task list.
        route = "game.taskMainHandler.getTaskMainList";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // A response without a task list leaves the club's previous taskMains in place instead of
        // clearing them.
        if (taskMain != null)
        {
            DFCGM.current.PRIVORAPlayerClub.taskMains = taskMain;
        }
    }
}
