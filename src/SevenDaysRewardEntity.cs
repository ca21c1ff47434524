/*
 * Entities for seven-day task gifts and the full card collection reward. AsyncTaskDailyAward and
 * SevendayItemGroup each build a linked entity from one of their int fields through
 * CCEntityFactory. They do this on first read and cache the result.
 */
using UnityEngine;

//七天模块任务礼包
public class AsyncTaskDailyAward : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int taskId;

    [CCAsyncResponse]
    public SevendayTaskDailyState state;


    private SevendayItemGroup sevendayItemGroup_;
    [CCIgnore]
    public SevendayItemGroup SevendayItemGroup
    {
        get
        {
            // Built from taskId on first access. A later change to taskId does not rebuild it, and
            // a null result is retried on the next read.
            if (sevendayItemGroup_ == null)
                sevendayItemGroup_ = CCEntityFactory.create<SevendayItemGroup>(taskId);
            return sevendayItemGroup_;
        }
    }
}

//七天任务奖励
public class SevendayItemGroup : CCTableEnity
{
    [CCTableCol]
    public int integration;
    [CCTableCol]
    public int contexts;


    private ItemGroup itemGroup_;
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // contexts is the key for the ItemGroup, with the same build-once caching.
            if (itemGroup_ == null)
                itemGroup_ = CCEntityFactory.create<ItemGroup>(contexts);
            return itemGroup_;
        }
    }
}


//客户端版本，卡牌全收集领奖组物品
public class CardAllAwardItemGroup : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int taskId;

    [CCAsyncResponse]
    public CardAllAwardState state;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    [CCAsyncResponse]
    public int costCount = -99;
 
}
