/*
 * Shows the confirm dialog for a golden-awards shop entry. On start it fetches the entry's group
 * contents from the server and adds one child row per group item; if no contents come back it
 * shows the attribute text instead. Buying runs the base purchase step, sends the buy request and,
 * when rows were listed, opens a dialog with the returned item group before destroying itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldenAwardsConfirmBoard : ShopConfirmBoard
{
    [SerializeField]
    protected RectTransform itemsInfo_;

    [SerializeField]
    protected Text randomMemoText_;

    /// <summary>
    /// Stays zero until Start has listed rows, including on a server error or while the fetch is
    /// still running, so OnBuy then skips the item-group dialog.
    /// </summary>
    private int groupItemsLength_;

    // Use this for initialization
    private IEnumerator Start()
    {
        attributeText_.gameObject.SetActive(false);

        randomMemoText_.gameObject.SetActive(false);

        itemsInfo_.CCRemoveAllChildren ();

        var wrapper = new BuyShopGoldMatchItemsWrapper();

        wrapper.shopGoldId = itemsContext_.id;

        yield return StartCoroutine(wrapper.sync());

        // On a server error both texts stay hidden and the list stays empty.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        if (wrapper.itemInfos != null)
        {
            groupItemsLength_ = wrapper.itemInfos.groupItems.Length;
            for (int i = 0; i < groupItemsLength_; i++)
            {
                var item = wrapper.itemInfos.groupItems[i];

                CMM.current.ui.show<ShopGoldenAwardsConfirmItem>(itemsInfo_).loadData(item);
            }

            randomMemoText_.gameObject.SetActive(true);
        }

        // A null result hides the item list and shows the attribute text in its place.
        if (wrapper.itemInfos == null)
        {
            attributeText_.gameObject.SetActive(true);
            itemsInfo_.gameObject.SetActive(false);
        }
    }

    protected override IEnumerator OnBuy()
    {
        yield return StartCoroutine(base.OnBuy());

        var wrapper = new BuyShopGoldMatchWrapper();

        wrapper.shopGoldId = itemsContext_.id;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        yield return StartCoroutine(OnBuyEnd());

        // A non-zero count means the contents were shown, so the received group is displayed after
        // purchase.
        if(groupItemsLength_ != 0)
        {
            CommonConfirmBoard confirm = CMM.current.ui.show<CommonConfirmBoard>();
            confirm.StartCoroutine(confirm.loadData(wrapper.itemGroup));
        }

        DestroyImmediate(transform.gameObject);
    }
}
