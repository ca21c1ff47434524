/*
 * Fills a content container with one ItemBagBaller widget per card, handing each the item, the
 * card, the CardLevel row matching the card's level and the card level limit of the player's club
 * level. The container is cleared first, then a coroutine adds one widget per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class ItemBagUseItem : CCMaskBehaviour 
{
	[SerializeField] protected RectTransform contentTrans_;
    public int maxNumber_;
    public void loadData(Item item , Card[] cards)
    {
        this.contentTrans_.CCRemoveAllChildren();
        StartCoroutine(showItems(item, cards));
    }

    private IEnumerator showItems(Item item, Card[] cards)
    {
        ClubLevel club = CCEntityFactory.createBySource<ClubLevel>().FirstOrDefault(a => a.id == GM.current.playerClub.level);
        var cardLevelMasterData = CCEntityFactory.createBySource<CardLevel>();
        var maxLevel = club.cardLevelLimit;

        // maxNumber_ records the item's owned count and is set only here.
        maxNumber_ = item.number;
        foreach (var itemData in cards) {
            var widget = CMM.current.ui.show<ItemBagBaller>(this.contentTrans_);
            var cardLevel = cardLevelMasterData.FirstOrDefault(a => a.id == itemData.level);
            widget.loadData(item, itemData, cardLevel, maxLevel);
            yield return new WaitForEndOfFrame();
        }
    }
}
