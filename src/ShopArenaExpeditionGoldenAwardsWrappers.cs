/*
 * Wrappers for the arena, expedition and golden awards shops: fetch and refresh for all three, and
 * buy for arena and expedition. Fetch and refresh replace that shop's item array on
 * GM.current.playerClub when the response has one. refreshCurrencyShop and shopList are single
 * fields shared by all three shops, so the latest sync of any shop decides them. The buy wrappers
 * need the matching item array loaded by an earlier fetch, refresh or ShopWrapper sync. They flip
 * isSoldOut on one item in place, then invoke the club's listeners.
 */
using System;
using UnityEngine;

//竞技场商店
public class ShopArenaWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int[] shopList;   //商店ID
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    public ShopArenaWrapper()
    {
        route = "game.shopHandler.getShopArena";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each field is applied only when present: a null array or a -99 cost keeps the previous
        // value, and an empty shopList is ignored like a null one.
        if (itemsContext != null)
        {
            GM.current.playerClub.shopArenaItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }
}

//刷新竞技场商店
public class RefreshShopArenaWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    public RefreshShopArenaWrapper()
    {
        route = "game.shopHandler.refreshShopArena";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Refresh replaces items and cost but never shopList, which keeps the value from the last
        // fetch.
        if (itemsContext != null)
        {
            GM.current.playerClub.shopArenaItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}

//购买竞技场商店
public class BuyShopArenaWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopArenaId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;
    public BuyShopArenaWrapper()
    {
        route = "game.shopHandler.buyShopArena";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Precondition: the arena array must already be loaded, since its Length is read with no
        // null check. Entries are matched by ItemsContext.id, first hit only. For example,
        // itemContextId 5 with isSoldOut true marks the entry with id 5 sold out and leaves the
        // rest unchanged.
        ItemsContext[] itemsContexts = GM.current.playerClub.shopArenaItemsContext;
        for (int i = 0,max = itemsContexts.Length; i < max; i++)
        {
            if(itemsContexts[i].id == itemContextId)
            {
                itemsContexts[i].isSoldOut = isSoldOut;
                break;
            }
        }
        // Called even when no entry matched, so listeners are notified on every purchase response.
        GM.current.playerClub.invokeEventListeners();
    }
}


//远征商店
public class ShopExpeditionWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int[] shopList;   //商店ID
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    public ShopExpeditionWrapper()
    {
        route = "game.shopHandler.getShopExpedition";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Stores into the expedition array, but the cost and shopList go to the same shared fields
        // as the arena shop.
        if (itemsContext != null)
        {
            GM.current.playerClub.shopExpeditionItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }
}

//刷新远征商店
public class RefreshShopExpeditionWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    public RefreshShopExpeditionWrapper()
    {
        route = "game.shopHandler.refreshShopExpedition";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        if (itemsContext != null)
        {
            GM.current.playerClub.shopExpeditionItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}

//购买远征商店
public class BuyShopExpeditionWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopExpeditionId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;
    public BuyShopExpeditionWrapper()
    {
        route = "game.shopHandler.buyShopExpedition";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Same in-place update as the arena buy, run against the expedition array, which must
        // already be loaded.
        ItemsContext[] itemsContexts = GM.current.playerClub.shopExpeditionItemsContext;
        for (int i = 0, max = itemsContexts.Length; i < max; i++)
        {
            if (itemsContexts[i].id == itemContextId)
            {
                itemsContexts[i].isSoldOut = isSoldOut;
                break;
            }
        }
        GM.current.playerClub.invokeEventListeners();
    }
}


//黄金奖赏商店
public class ShopGoldenAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int[] shopList;   //商店ID
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;

    public ShopGoldenAwardsWrapper()
    {
        route = "game.shopHandler.getShopGoldenAwards";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (itemsContext != null)
        {
            GM.current.playerClub.shopGoldenAwardsItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
        // Only this shop's fetch also carries serverCurrentTime; the sentinel check keeps the
        // club's time when the response omits it.
        if (default_time != serverCurrentTime)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}

//刷新黄金奖赏商店
public class RefreshGoldenAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;//物品
    [CCAsyncResponse]
    public int refreshCurrency = -99;//刷新需要的钻石
    public RefreshGoldenAwardsWrapper()
    {
        route = "game.shopHandler.refreshShopGoldenAwards";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Like the other refreshes, this leaves shopList and serverCurrentTime untouched.
        if (itemsContext != null)
        {
            GM.current.playerClub.shopGoldenAwardsItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
