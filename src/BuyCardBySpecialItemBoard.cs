/*
 * Lets the player sign a card by spending one special consumable item. LoadData keeps the
 * buyCardBySpecialItem entries that match the card's ability, compose id and card id, orders them
 * by priorityLevel, and keeps those the club owns at least one of. IEReload then builds a
 * BuyCardItem row for each. A row calls showIntroduce to make its item the selected costItem_,
 * which the use button spends after a confirm dialog. gain sends the request, shows the rewards,
 * refreshes the CardAllBoard and closes the board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using GFDataCenter;

public class BuyCardBySpecialItemBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text attributeText_;
    [SerializeField]
    protected Text countText_;
    [SerializeField]
    protected Button btnUse_;
    [SerializeField]
    protected Button btnClose_;

    private Card card_;
    private CardAllBoard cardAllBoard_;
    /// <summary>
    /// Null until a row is selected; the use button asks for nothing while it is null or has a
    /// count of zero.
    /// </summary>
    private Item costItem_ = null;
    private List<Item> itemList;
    private List<BuyCardItem> buyCardItems_;

    /// <summary>
    /// Blocks repeated taps: set on click, cleared on cancel, on a server error or after success.
    /// </summary>
    private bool gainButtonIsClicked = false;

    void Start()
    {
        btnUse_.onClick.AddListener(gainButton_Click);
        btnClose_.onClick.AddListener(closeClick);
    }
    


    private void gainButton_Click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (gainButtonIsClicked)
            return;
        gainButtonIsClicked = true;
        if (costItem_ != null && costItem_.number > 0)
        {
            string confirmInfo = string.Format(l.localize("确定消耗1张<color=red>{0}</color>签约<color=red>{1}</color>吗？"), costItem_.name, card_.name);
            var confirm = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", confirmInfo, "");
            confirm.OnConfirm = () =>
            {
                // The request starts only from the confirm callback.
                StartCoroutine(gain());
            };
            confirm.OnCancel = () =>
            {
                gainButtonIsClicked = false;
            };
        }
    }

    private IEnumerator gain()
    {
        buyCardBySpecialItemWrapper wrapper = new buyCardBySpecialItemWrapper();
        wrapper.cardId = card_.id;
        // Uses whichever item is selected when the request runs.
        wrapper.itemId = costItem_.id;
        yield return StartCoroutine(wrapper.sync());
        if(wrapper.hasServerError)
        {
            gainButtonIsClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        CMM.current.ui.showSingletonMessage(l.localize("签约成功!"), 1.5f);
        gainButtonIsClicked = false;

        CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
        // The reward board loads the returned itemGroup on its own coroutine while this board goes
        // on to close.
        StartCoroutine(board.loadData(wrapper.itemGroup));

        cardAllBoard_.gainBackRefresh();
        transform.CCClose(true);
    }

    /// <summary>
    /// 加载显示可购买球员的物品列表
    /// </summary>
    public void LoadData(Card card, CardAllBoard cardAllBoard)
    {
        card_ = card;
        cardAllBoard_ = cardAllBoard;

        // The card's ability, computed with false as the second argument, is matched against each
        // entry's qualitys.
        int cardAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);

        var itemArray = CCEntityFactory.createBySource<buyCardBySpecialItem>().Where(entry =>
        {
            return entry.qualitys.Contains(cardAbility) && entry.composeIds.Contains(card_.composeId) && entry.isConstains(card_.id);
        }).OrderBy(entry => { return entry.priorityLevel; }).ToArray();
        // With no matching entry, itemList and buyCardItems_ stay unset and no rows are built.
        if (itemArray != null && itemArray.Length > 0)
        {
            itemList = new List<Item>();
            buyCardItems_ = new List<BuyCardItem>();
            for (int i = 0, max = itemArray.Length; i < max; ++i)
            {
                Item item = GM.current.playerClub.getSpecificItem(ClassType.ConsumeItem, itemArray[i].id);
                if(item != null && item.number > 0)
                    itemList.Add(item);
            }
        }

        if (itemList != null && itemList.Count > 0)
            StartCoroutine(IEReload(itemList));
    }

    /// <summary>
    /// 刷新物品
    /// </summary>
    protected IEnumerator IEReload(List<Item> items)
    {
        // Clears the old rows first; the first row gets isFirst so it selects itself and fills in
        // the description, and one frame passes between rows.
        contentTrans_.CCRemoveAllChildren();
        buyCardItems_.Clear();
        for (int i = 0, max = items.Count; i < max; ++i)
        {
            Item item = items[i];
            BuyCardItem buyCardItem = CMM.current.ui.show<BuyCardItem>(contentTrans_);
            buyCardItems_.Add(buyCardItem);
            buyCardItem.loadData(item, this, i == 0);
            yield return new WaitForEndOfFrame();
        }
    }


    public void showIntroduce(Item item)
    {
        costItem_ = item;
        attributeText_.text = item.memo;
        // The count text is left empty when the player owns none.
        countText_.text = item.number > 0 ? string.Format("拥有{0}件", item.number) : "";
        // Every row is told the new selection so only the matching one shows its effect.
        for (int i = 0,max= buyCardItems_.Count; i < max; i++)
        {
            buyCardItems_[i].ShowFx(costItem_);
        }
    }

    private void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.CCClose(true);
    }

}
