/*
 * Arena shop purchase dialog. On start it asks the server for the contents of the selected shop
 * entry. When item infos come back, each one gets a preview row and the random-contents memo is
 * shown; otherwise the attribute text is shown and the item area is hidden. Buying runs the base
 * buy flow, then the arena buy request, and after the buy-end step opens a reward board when the
 * entry had items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopArenaConfirmBoard : ShopConfirmBoard
{
    [SerializeField]
    protected RectTransform itemsInfo_;

    [SerializeField]
    protected Text randomMemoText_;

    private int groupItemsLength_;

    IEnumerator Start()
    {
        // Both texts start hidden and the item area is emptied, so only the branch below decides
        // what becomes visible.
        attributeText_.gameObject.SetActive(false);
        randomMemoText_.gameObject.SetActive(false);
        itemsInfo_.CCRemoveAllChildren();
        
        var buyShopItemsWrapper = new BuyShopItemsWrapper();
        buyShopItemsWrapper.shopId = itemsContext_.id;
        buyShopItemsWrapper.shopType = ShopBoardType.ShopArenaBoard;
        yield return StartCoroutine(buyShopItemsWrapper.sync());
        if (buyShopItemsWrapper.hasServerError)
        {
            yield break;
        }
        buyShopItemsWrapper.syncToMemory();
        if (buyShopItemsWrapper.itemInfos != null)
        {
            // The count is kept for OnBuy. It stays 0 when no item infos arrive, and then no
            // reward board is opened.
            groupItemsLength_ = buyShopItemsWrapper.itemInfos.groupItems.Length;
            for (int i = 0; i < groupItemsLength_; i++)
            {
                ItemGroupItem itemGroupItem = buyShopItemsWrapper.itemInfos.groupItems[i];

                CMM.current.ui.show<ShopGoldenAwardsConfirmItem>((Transform)itemsInfo_)
                    .loadData(itemGroupItem);
            }

            randomMemoText_.gameObject.SetActive(true);
        }
        else
        {
            attributeText_.gameObject.SetActive(true);
            itemsInfo_.gameObject.SetActive(false);
        }
    }

    protected override IEnumerator OnBuy()
    {
        yield return StartCoroutine(base.OnBuy());
        var buyShopWrapper = new BuyShopWrapper();
        buyShopWrapper.shopId = itemsContext_.id;
        buyShopWrapper.shopType = ShopBoardType.ShopArenaBoard;
        yield return StartCoroutine(buyShopWrapper.sync());
        if (buyShopWrapper.hasServerError)
        {
            // A failed buy returns before OnBuyEnd and leaves this dialog open.
            yield break;
        }
        buyShopWrapper.syncToMemory();
        yield return StartCoroutine(OnBuyEnd());

        if (groupItemsLength_!=0)
        {
            var commonConfirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
            commonConfirmBoard.StartCoroutine(commonConfirmBoard.loadData(buyShopWrapper.itemGroup));
        }
        

        // Destroyed last, after the coroutines above have been started.
        DestroyImmediate(transform.gameObject);
    }
}
