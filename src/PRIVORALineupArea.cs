/*
 * Builds this lineup's card items as children of the transform, places them at the formation's
 * slots, and highlights the slots a dragged card or armor item fits. reload finds the parent
 * lineup board, gets its lineup and cards, clears the old children, creates one item per card,
 * then lays them out without animation through reloadWhenFormationChange. The two
 * try...SuitablePos methods read lineupBoard_ and lineup_, so reload must run first. They turn on
 * canChangeFX_ for matching items and record those items in cardItemList, and the resume methods
 * turn the effects off and empty that list.
 */
using System;
using System.Collections.Generic;
 
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORALineupArea : MonoBehaviour {

	/// <summary>
	/// Set by reload, and dereferenced without a check by the layout and highlight methods.
	/// </summary>
	private PRIVORALineup lineup_;
	private PRIVORALineupBoard lineupBoard_;
  
	// Use this for initialization
	void Start () {
        if (IFix.WrappersManagerImpl.IsPatched(9351)) { IFix.WrappersManagerImpl.GetPatch(9351).__Gen_Wrap_2(this); return; }
               
	}
	
	/// <summary>
	/// 重新加载
	/// </summary>
	public void reload() {
        if (IFix.WrappersManagerImpl.IsPatched(6173)) { IFix.WrappersManagerImpl.GetPatch(6173).__Gen_Wrap_2(this); return; }
                
		// Searches up the hierarchy, so this area must sit under a PRIVORALineupBoard.
		lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();

		lineup_ = lineupBoard_.getLineupData();

		PRIVORACard[] cards = DFCGM.current.PRIVORAPlayerClub.getLineupCards(lineup_,lineupBoard_.getCards());
        
        // The prefab is loaded once and reused for every card item.
        GameObject prefab = CMM.current.ui.createPrefab<PRIVORACardItem>("Prefabs/UI/Lineup/");

		// 清理当前所有
		transform.PRIVORARemoveAllChildrenImmediate ();
        
		for(int i=0;i < cards.Length;++i) {
			var card = cards[i];
            
            var item = CMM.current.ui.show<PRIVORACardItem>(transform, prefab);
			item.lineupBoard = lineupBoard_;
			item.loadData(card,true);

        }

        //明明不是换阵型，但是结缘，旁白，特效，动作会全没了，不要在换阵型逻辑就好了
		reloadWhenFormationChange(false);
	}

	/// <summary>
	/// 位置切换
	/// </summary>
	/// <param name="aimation">If set to <c>true</c> aimation.</param>
	public void reloadWhenFormationChange(bool aimation = true) {
        if (IFix.WrappersManagerImpl.IsPatched(6188)) { IFix.WrappersManagerImpl.GetPatch(6188).__Gen_Wrap_51(this, aimation); return; }
                
		// Items come in child order, and item i is placed at formation.lineupPositions[i], so
		// there must be no more items than positions.
		var items = transform.GetComponentsInChildren<PRIVORACardItem>();
		RectTransform rTransform = transform as RectTransform;
		var formation = lineup_.formation;
		for (int i = 0; i < items.Length; ++i) {
			var info = formation.lineupPositions[i];
			var item = items[i];
			// The formation slot is mapped into this rect and then raised 60 units.
			var position = Vector2.up * 60f + info.toLineupUIPosition(rTransform.rect);

			// Slot 0 ignores the formation and is pinned at (286, 200).
			if (i == 0){
                // 主力队长位
                position = new Vector2(286, 200);
            }

			// 可设置站位
			item.enableLineUp(info);

			if (aimation) {
				// Each item first slides to the local origin over 0.2 s, then out to its slot over
				// 0.3 s, with both moves easing out.
				item.transform.runAction (new CCSequence (
					new CCEaseExponentialOut(new CCMoveTo (Vector3.zero, 0.2f)),
					new CCEaseExponentialOut(new CCMoveTo (position, 0.3f))
				));
			} else {
				item.transform.localPosition = position;
			}
		}
	}

    private float displayBubbleElapsed_ = 4.0f;
    private const float delay_time = 10.0f;  // 延长为10秒
    private List<PRIVORACardItem> cardItemList = new List<PRIVORACardItem>();
    private RectTransform rectChatBubble_;

    /// <summary>
    /// 队员合适放置站位可用
    /// </summary>
    public void tryGetSuitablePos() {
        if (IFix.WrappersManagerImpl.IsPatched(9101)) { IFix.WrappersManagerImpl.GetPatch(9101).__Gen_Wrap_2(this); return; }
               

        // Nothing is highlighted when no card is being dragged.
        if (lineupBoard_.getDraggingCardItem() == null)
            return;

        var card = lineupBoard_.getDraggingCardItem();
        List<int> indexList = new List<int> ();
        var formation = lineup_.formation;
        for (int i = 0; i < formation.positions.Length; ++i) {
            var info = formation.positions[i];
            // A slot matches when its position equals any of the card's three positions. A card
            // with positions A, B and C against formation positions [A, D, B] gives indexes 0 and
            // 2.
            if (card.footballerPosition1 == info.cardPosition 
                || card.footballerPosition2 == info.cardPosition
                || card.footballerPosition3 == info.cardPosition) {

                indexList.Add (i);
            }
        }
        var indexes = indexList.ToArray ();
        var items = transform.GetComponentsInChildren<PRIVORACardItem> ();
        for (int i = 0; i < items.Length; ++i) {
            int index = items [i].getLineupFormationIndex ();
            for (int j = 0; j < indexes.Length; ++j) {
                // Until guide 401 is passed, only the card with id 298 is highlighted, whatever
                // slot it holds, and guide 900 does the same for id 340. These checks run inside
                // the slot loop, so they only take effect when at least one slot matched.
                if(!DFCGM.current.PRIVORAPlayerClub.passGuide(401)) {
                    //未过新手引导N季阵，不能换位
                    if(items[i].getBagCard().id != 298)
                        break;
                    items[i].canChangeFX_.SetActive(true);
                    cardItemList.Add(items[i]);
                    break;
                }
                if(!DFCGM.current.PRIVORAPlayerClub.passGuide(900)) {
                    if(items[i].getBagCard().id != 340)
                        break;
                    items[i].canChangeFX_.SetActive(true);
                    cardItemList.Add(items[i]);
                    break;
                }
                // Once both guides are passed, an item is highlighted when its formation index is
                // one of the matching slot indexes.
                if (indexes [j] == index) {
                    items [i].canChangeFX_.SetActive (true);
                    cardItemList.Add (items [i]);
                }
            }
        }
    }

    /// <summary>
    /// 羁绊结束，还原卡牌状态
    /// </summary>
    public void resumeCardItemState() {
        if (IFix.WrappersManagerImpl.IsPatched(6550)) { IFix.WrappersManagerImpl.GetPatch(6550).__Gen_Wrap_2(this); return; }
                
        var cardItemArr = cardItemList.ToArray();
        for (int i = 0; i < cardItemArr.Length; i++)
        {
            // Skips items destroyed since they were highlighted, such as those cleared by a
            // reload.
            if (cardItemArr[i] != null)
                cardItemArr[i].canChangeFX_.SetActive(false);
        }
        // Emptying the list keeps the next drag from turning off effects that are already off.
        cardItemList.Clear();
    }
    
    /// <summary>
    /// 防具合适放置站位可用
    /// </summary>
    public void tryGetArmorSuitablePos() {
        if (IFix.WrappersManagerImpl.IsPatched(9352)) { IFix.WrappersManagerImpl.GetPatch(9352).__Gen_Wrap_2(this); return; }
               

        if (lineupBoard_.getDraggingLineupItem() == null)
            return;

        var lineupItem = lineupBoard_.getDraggingLineupItem();
        List<int> indexList = new List<int> ();
        var formation = lineup_.formation;
        for (int i = 0; i < formation.positions.Length; ++i) {
            var info = formation.positions[i];
            // Armor fits a slot when any of its listed positions equals that slot's position.
            if (Array.IndexOf<PRIVORACardPostion>(lineupItem.cardPostion, info.cardPosition) != -1)
                indexList.Add (i);
        }
        var indexes = indexList.ToArray ();
        var items = transform.GetComponentsInChildren<PRIVORACardItem> ();
        for (int i = 0; i < items.Length; ++i) {
            int index = items [i].getLineupFormationIndex ();
            for (int j = 0; j < indexes.Length; ++j) {
                if (indexes [j] == index) {
                    items [i].canChangeFX_.SetActive (true);
                    cardItemList.Add (items [i]);
                }
            }
        }
    }
    /// <summary>
    /// Both resume methods clear the shared cardItemList, so either one undoes highlights made by
    /// either try method.
    /// </summary>
    public void resumeCardLineupItemState() {
        if (IFix.WrappersManagerImpl.IsPatched(9355)) { IFix.WrappersManagerImpl.GetPatch(9355).__Gen_Wrap_2(this); return; }
               
        var cardItemArr = cardItemList.ToArray();
        for (int i = 0; i < cardItemArr.Length; i++)
        {
            if (cardItemArr[i] != null)
                cardItemArr[i].canChangeFX_.SetActive(false);
        }
        cardItemList.Clear();
    }

    /// <summary>
    /// 销毁可能残留的台词
    /// </summary>
    private void destroyBubbleImmediately() {
        if (IFix.WrappersManagerImpl.IsPatched(9356)) { IFix.WrappersManagerImpl.GetPatch(9356).__Gen_Wrap_2(this); return; }
               
        if (rectChatBubble_ != null)
            GameObject.Destroy(rectChatBubble_.gameObject);
    }

    class CardItemWrapper {
        public PRIVORACardItem item;
        public PRIVORACardPostion formationPos;
    }
}
