/*
 * Runs a scrolling shop page. init stores the item list and board and item types, adds the button
 * panel when the club has more than one shop, subscribes to club data changes and starts a reload
 * coroutine. That coroutine clears the content node, spawns one item view per context, one per
 * frame, and then resets every particle setter under the UI root. Club data changes restart the
 * coroutine, and OnDestroy unsubscribes and restores the particles saved in init. onBack and
 * onForward step cyclically through the club's shop list and swap this board for the neighbouring
 * one.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text refreshNextTimeText;

    protected ForwardBackArrowBoard forwardBackArrowBoard_;

    [SerializeField]
    protected RectTransform shopBtnPanelcontent_;

    [SerializeField]
    protected RectTransform contentTrans_;

    protected ItemsContext[] shopItemsContext;

    protected ShopBoardType shopBoardType;

    protected ShopItemType shopItemType;

    protected ShopBtnPanel shopBtnPanel_;

    /// <summary>
    /// Handle of the running reload coroutine, kept so that a new reload can stop the previous one
    /// before it adds more children to the same content node.
    /// </summary>
    public IEnumerator reloadItemsIEnumerator_;

    protected void init(ItemsContext[] shopItemsContext, ShopBoardType shopBoardType, ShopItemType shopItemType)
    {
        refreshNextTimeText.text = this.calculateNextRefreshTime();

        // The button panel is created at most once per board and is skipped when the club has
        // exactly one shop, so no switching buttons appear.
        if (null == shopBtnPanel_ && GM.current.playerClub.shopList.Length != 1)
        {
            shopBtnPanel_ = CMM.current.ui.show<ShopBtnPanel>(shopBtnPanelcontent_);
            shopBtnPanel_.loadData(shopBoardType);
        }

        this.shopItemsContext = shopItemsContext;
        this.shopBoardType = shopBoardType;
        this.shopItemType = shopItemType;

        // Paired with removeEventListener in OnDestroy, so any club data change reruns reload
        // while the board exists.
        GM.current.playerClub.addEventListener(onDataChanged);

        if (null != this.reloadItemsIEnumerator_)
        {
            StopCoroutine(this.reloadItemsIEnumerator_);
        }
        this.reloadItemsIEnumerator_ = reload();
        StartCoroutine(this.reloadItemsIEnumerator_);

        GM.current.playerClub.SaveParticle(CMM.current.ui.transform);
    }

    protected void refreshItemContext(ItemsContext[] shopItemsContext)
    {
        this.shopItemsContext = shopItemsContext;
    }

    private void OnDestroy()
    {
        // Closing the golden awards shop calls OnEnable on the GoldenAwardsBoard found under the
        // UI root, if there is one, so that board runs its enable logic again.
        if (this.shopBoardType == ShopBoardType.ShopGoldenAwardsBoard)
        {
            GoldenAwardsBoard goldenAwardsBoard = CMM.current.ui.GetComponentInChildren<GoldenAwardsBoard>();
            if (null != goldenAwardsBoard)
            {
                goldenAwardsBoard.OnEnable();
            }
        }
        if (GM.IsAlive && null != GM.current.playerClub)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
            GM.current.playerClub.RestoreParticle();
        }
    }

    void onDataChanged()
    {
        if (null != this.reloadItemsIEnumerator_)
        {
            StopCoroutine(this.reloadItemsIEnumerator_);
        }
        this.reloadItemsIEnumerator_ = reload();
        StartCoroutine(this.reloadItemsIEnumerator_);
    }

    protected virtual IEnumerator reload()
    {
        if (this.shopItemsContext == null)
        {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(contentTrans_);

        for (var i = 0; i < this.shopItemsContext.Length; i++)
        {
            var itemsContext = this.shopItemsContext[i];
            (CMM.current.ui.show(Type.GetType(shopItemType.ToString()), contentTrans_) as ShopItem).loadData(itemsContext, this.shopBoardType);

            // Waiting after each item spreads the creation over frames, so 10 items take 10
            // frames.
            yield return new WaitForEndOfFrame();
        }

        SetParticlesSystems[] setParticlesSystems = CMM.current.ui.transform.GetComponentsInChildren<SetParticlesSystems>();
        if (null != setParticlesSystems)
        {
            for (int i = 0, max = setParticlesSystems.Length; i < max; i++)
            {
                setParticlesSystems[i].loadData(0, 0, 0, 0);
            }
        }
    }

    private void onBack()
    {
        // Index of the previous shop. If the current board type isn't in shopList, it stays 0 and
        // the first shop opens.
        int currnetIndex = 0;      //由index计算前进或后退的逻辑
        int currShopType;
        if (GM.current.playerClub.shopList.Length != 0)
        {
            for (int i = 0, max = GM.current.playerClub.shopList.Length; i < max; i++)
            {
                int shoptype = GM.current.playerClub.shopList[i];
                if (Convert.ToInt32(shopBoardType) == shoptype)
                {
                    currnetIndex = i - 1;
                    break;
                }
            }
        }
        else
        {
            return;
        }

        // Wraps backwards. With shopList [3, 5, 7], board 3 gives index -1, which becomes 2, so
        // shop 7 opens, and board 5 gives shop 3.
        if (currnetIndex < 0)
        {
            currnetIndex = GM.current.playerClub.shopList.Length - 1;
        }

        currShopType = GM.current.playerClub.shopList[currnetIndex];
        // A one-entry list wraps back to this same board, so nothing happens.
        if (currShopType == Convert.ToInt32(shopBoardType))
        {
            return;
        }
        ShopBoardType targetType = (ShopBoardType)currShopType;
        CMM.current.ui.show(Type.GetType(targetType.ToString()));

        UIExtend.CCClose(transform, true);
    }

    private void onForward()
    {   //根据数组的下标，实现前进或者后退
        int currnetIndex = 0;
        int currShopBoard;
        if (GM.current.playerClub.shopList.Length != 0)
        {
            for (int i = 0, max = GM.current.playerClub.shopList.Length; i < max; i++)
            {
                int shoptype = GM.current.playerClub.shopList[i];
                if (Convert.ToInt32(shopBoardType) == shoptype)
                {
                    currnetIndex = i + 1;
                    break;
                }
            }
        }
        else
        {
            return;
        }
        // Wraps forwards. With shopList [3, 5, 7], board 7 gives index 3, which becomes 0, so shop
        // 3 opens.
        if (currnetIndex >= GM.current.playerClub.shopList.Length)
        {
            currnetIndex = 0;
        }
        currShopBoard = GM.current.playerClub.shopList[currnetIndex];

        if (currShopBoard == Convert.ToInt32(shopBoardType))
        {
            return;
        }

        ShopBoardType targetType = (ShopBoardType)currShopBoard;
        CMM.current.ui.show(Type.GetType(targetType.ToString()));

        UIExtend.CCClose(transform, true);
    }

    protected virtual string calculateNextRefreshTime()
    {
        string autoRefreshTime = "21";

        // Compares the local clock with a fixed 21:00 refresh. At 20:59 the text names today, and
        // from 21:00 until midnight it names tomorrow evening.
        DateTime autoRefreshtime = System.DateTime.Now;
        string timeNumber = "今日";
        // DateTime 21 点刷新
        if (autoRefreshtime.Hour >= 21)
        {
            timeNumber = "明晚";
        }
        return "下次自动刷新时间：" + timeNumber + autoRefreshTime + "点";
    }
}
