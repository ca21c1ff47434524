/*
 * Shows one shop item and buys it. loadData keeps the item's context and board type and fills the
 * images, the texts and the price. A click plays a sound and starts buy. buy maps the board type
 * to a shop name and to the player club's matching context array, then sends the selected
 * context's index in that array. On success it updates the sold-out state and opens a common
 * confirm board with the received item group. isExe keeps purchases from overlapping.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buy panel of the shop board: shows the selected goods and buys them (PRIVORABuyGoodsWrapper),
/// then shows what was received.
/// </summary>
public class PRIVORAShopConfirmBoard : MonoBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text itemNumberText_;
    [SerializeField]
    protected Image priceIcon_;
    [SerializeField]
    protected Text priceText_;
    [SerializeField]
    protected Button buyButton_;

    /// <summary>
    /// Set by loadData; buy does nothing while it is null, so a click before loadData is ignored.
    /// </summary>
    private PRIVORAItemsContext context_;
    private PRIVORAShopBoardType shopBoardType_;
    /// <summary>
    /// True while a purchase request is in flight, so repeated clicks start no second request. It
    /// is cleared on a server error and after the reward board opens.
    /// </summary>
    private bool isExe;

    void Start()
    {
        buyButton_.onClick.AddListener(buyClick);
    }

    public void loadData(PRIVORAItemsContext context, PRIVORAShopBoardType shopBoardType)
    {
        context_ = context;
        shopBoardType_ = shopBoardType;
        PRIVORAItemGroupItem goods = new PRIVORAItemGroupItem { type = context.itemType, id = context.itemId, number = context.itemNumber };
        DFCGM.current.loadItemGroupData(goods, qualityAvatar_, itemAvatar_, itemNumberText_, null, null, itemNameText_, debirsAvatar_);
        priceIcon_.sprite = CMM.current.ui.createSprite(context.consumeItemType);
        priceText_.text = context.consumeItemNumber.ToString();
        // A sold-out context leaves the button disabled from the start; buy sets it again from the
        // reply.
        buyButton_.interactable = !context.isSoldOut;
    }

    private void buyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(buy());
    }

    private IEnumerator buy()
    {
        if (isExe || context_ == null)
        {
            yield break;
        }
        isExe = true;
        PRIVORABuyGoodsWrapper wrapper = new PRIVORABuyGoodsWrapper();
        PRIVORAItemsContext[] contexts;
        // The board type picks both the shop name sent to the server and the player club's context
        // array the index is taken from; any other type falls back to the normal shop.
        switch (shopBoardType_)
        {
            case PRIVORAShopBoardType.ShopMysticBoard:
                wrapper.shopType = "mystic";
                contexts = DFCGM.current.PRIVORAPlayerClub.shopMysticItemsContext;
                break;
            case PRIVORAShopBoardType.ShopRichBoard:
                wrapper.shopType = "rich";
                contexts = DFCGM.current.PRIVORAPlayerClub.shopRichItemsContext;
                break;
            case PRIVORAShopBoardType.ShopSocietyBoard:
                wrapper.shopType = "society";
                contexts = DFCGM.current.PRIVORAPlayerClub.shopSocietyItemsContext;
                break;
            default:
                wrapper.shopType = "normal";
                contexts = DFCGM.current.PRIVORAPlayerClub.shopNormalItemsContext;
                break;
        }
        // Array.IndexOf compares with Equals and gives -1 when context_ is not in the chosen
        // array; that -1 is then sent unchanged.
        wrapper.shopIndex = Array.IndexOf(contexts, context_);
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        // Only a reply without a server error is written to memory, and the button then follows
        // the reply's sold-out flag.
        wrapper.syncToMemory();
        buyButton_.interactable = !wrapper.isSoldOut;
        PRIVORACommonConfirmBoard rewardBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(rewardBoard.loadData(wrapper.itemGroup));
        isExe = false;
    }
}
