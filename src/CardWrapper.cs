/*
 * Request wrappers for card operations, each setting its route in the constructor; most
 * syncToMemory overrides do nothing beyond the base call. Two of them write into
 * GM.current.playerClub. The unshown-card fetch stores the id arrays and rebuilds allCards with
 * those cards flagged, and the captain call stores the club id and the card selection. Each ready
 * and release pair shares the same field shape, and the ready variants also return nMoney.
 */
using System;
using UnityEngine;

//释放卡牌
public class ReleaseCardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;//卡片ID
    [CCAsyncResponse]
    public ItemGroup itemGroup;//物品集个数
    [CCAsyncResponse]
    public int isDouble = -99;//是否双倍 0没有 1表示双倍
    public ReleaseCardWrapper()
    {
        route = "game.cardHandler.releaseCard";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//消耗准备返还物品
public class ReadyReleaseCardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;//卡片ID
    [CCAsyncResponse]
    public ItemGroup itemGroup;//物品集个数
    [CCAsyncResponse]
    public int nMoney;//货币钱
    public ReadyReleaseCardWrapper()
    {
        route = "game.cardHandler.readyReleaseCard";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

//卡片锁定接口
public class ChangeCardLockStateWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;//卡片ID
    [CCAsyncRequest]
    public int isLock;//(0=未锁定,1=锁定)
    public ChangeCardLockStateWrapper()
    {
        route = "game.cardHandler.changeCardLockState";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


//批量释放卡片
public class BatchReleaseCardWrapper : SyncToMemoryObject
{

    [CCAsyncRequest]
    public int[] cardIds;//卡片集。要释放的卡片ID
    [CCAsyncResponse]
    public ItemGroup itemGroup;//物品集。释放卡片得到的奖励 

    public BatchReleaseCardWrapper()
    {
        route = "game.cardHandler.batchReleaseCard";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


//批量准备释放卡片
public class ReadyBatchReleaseCardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] cardIds;//卡片集。要释放的卡片ID
    [CCAsyncResponse]
    public ItemGroup itemGroup;//物品集。释放卡片得到的奖励 
    [CCAsyncResponse]
    public int nMoney;//钻石数量
    public ReadyBatchReleaseCardWrapper()
    {
        route = "game.cardHandler.readyBatchReleaseCard";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}


//获取隐藏卡片信息
public class GetUnShowCardInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public string[] unShowCardIdArray;//卡片集。识别码
    [CCAsyncResponse]
    public string[] unShowTeamCardIdArray;//卡片集。识别码，学院球员卡待定，协调后新加的接口

    public GetUnShowCardInfoWrapper()
    {
        route = "game.cardHandler.getUnShowCardInfo";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each array is stored only when non-null, so an omitted field keeps the ids from an
        // earlier sync, and the marking loop below then reuses those stored ids.
        if (unShowTeamCardIdArray != null)
        {
            GM.current.playerClub.unShowTeamCardIds = unShowTeamCardIdArray;
        }
        if (unShowCardIdArray != null)
        {
            GM.current.playerClub.unShowCardIds = unShowCardIdArray;
        }
        // allCards is rebuilt before marking, so the 999 limits land on the fresh instances and
        // any marks on the previous array are dropped.
        GM.current.playerClub.allCards = CCEntityFactory.createBySource<Card>();
        if (GM.current.playerClub.unShowCardIds != null)
        {
            // Nested search costing ids × cards: for each id the first card with a matching id is
            // marked and the inner loop stops. For example, ids {"7","12"} mark cards 7 and 12,
            // and an id with no card is skipped. Convert.ToInt32 throws FormatException on a
            // non-numeric id string.
            for (int i = 0; i < GM.current.playerClub.unShowCardIds.Length; i++)
            {
                for (int j = 0; j < GM.current.playerClub.allCards.Length; j++)
                {
                    if (GM.current.playerClub.allCards[j].id == Convert.ToInt32(GM.current.playerClub.unShowCardIds[i]))
                    {
                        GM.current.playerClub.allCards[j].displayLevelLimit = 999;
                        break;
                    }
                }
            }
        }
    }
}

//队长袖标
public class SetCaptionCardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;//0：取消队长袖标。非0：设置队长袖标
    [CCAsyncRequest]
    public int captionClubId;//对应的俱乐部
    public SetCaptionCardWrapper()
    {
        route = "game.cardHandler.setCaptionCard";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // captionClubId starts at 0, so it is copied unless a caller set it to -99. cards is
        // copied only when non-null, which otherwise leaves the previous selection in place.
        if (captionClubId != -99)
        {
            GM.current.playerClub.captionClubId = captionClubId;
        }
        if(cards != null)
        {
            GM.current.playerClub.selectCaptionCard = cards; 
        }
    }
}

// V3.2.20 获取印有队长袖标的卡组信息
public class GetCaptionCardGroupWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int[] cardsId;

    public GetCaptionCardGroupWrapper()
    {
        route = "game.cardHandler.getCaptionCardGroup";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
