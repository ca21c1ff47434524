/*
 * Builds and positions the lineup's card items inside the area, and points out cards placed away
 * from their positions. reload creates one CardItem per lineup card and then calls
 * reloadWhenFormationChange, which pairs the children by index with the formation's slots. Every
 * Update, once a lineup is loaded, counts time and every ten seconds shows a chat bubble over a
 * randomly chosen misplaced card. The lineup board calls tryGetSuitablePos during a drag to
 * highlight fitting slots, and resumeCardItemState to undo those highlights through the shared
 * cardItemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LineupArea : MonoBehaviour {
	/// <summary>
	/// Stays null until reload runs, and Update shows no bubbles while it is null.
	/// </summary>
	private Lineup 											lineup_				= null;
	private LineupBoard 									lineupBoard_		= null;
	private const float										delay_time			= 10f;
	/// <summary>
	/// Starts at 4 (10 - 6), so the first bubble appears after 6 seconds of accumulated
	/// GM.current.deltaTime rather than 10.
	/// </summary>
	private float													displayBubbleElapsed_ = delay_time - 6f;
	private RectTransform									rectChatBubble_		= null;
	/// <summary>
	/// Holds the items highlighted by tryGetSuitablePos so that resumeCardItemState can switch
	/// their effects off again.
	/// </summary>
	private List<CardItem>									cardItemList		= new List<CardItem>();
	private bool											disableBubble_		= false;

	class CardItemWrapper
	{
		public CardItem item;
		public CardPostion formationPos;
	}

	void Start ()
	{
	}

	public void reload()
	{
		lineupBoard_						= this.CCFindInParents<LineupBoard>();
		lineup_								= lineupBoard_.getLineupData();

		Card[]	cards						= GM.current.playerClub.getLineupCards(lineup_, lineupBoard_.getCards());
		GameObject								cardPrefab					= CMM.current.ui.createPrefab<CardItem>();

		// reloadWhenFormationChange matches children to formation slots by index, so the old items
		// must be gone before it runs.
		this.transform.CCRemoveAllChildrenImmediate();
		for(int i = 0; i < cards.Length; ++i)
		{
			Card card							= cards[i];
			CardItem item				= CMM.current.ui.show<CardItem>(this.transform, cardPrefab);
			item.lineupBoard		= lineupBoard_;
			item.loadData(card, true);
		}
        reloadWhenFormationChange (false);


	}

	void Update()
	{
		if(lineup_ != null)
		{
			tryDisplayChatBubble();
		}
	}

	/// <summary>
	/// The i-th child CardItem goes to formation slot i and is placed 60 units above that slot's UI
	/// position. When animated, it first moves to the area origin over 0.2s and then out to its
	/// slot over 0.3s.
	/// </summary>
	public void reloadWhenFormationChange(bool aimation = true)
	{
		CardItem[]							cardItems			= this.transform.GetComponentsInChildren<CardItem>();
		RectTransform							rect				= this.transform as RectTransform;
		Formation								formation			= lineup_.formation;

		for(int i = 0; i < cardItems.Length; ++i)
		{
			FormationPosInfo					formationPosInfo	= formation.positions[i];
			CardItem					item				= cardItems[i];
			Vector2								targetPos			= Vector2.up * 60f + formationPosInfo.toUIPosition(rect.rect);

			var												card				= item.getBagCard();
			var												cardPosition		= card.footballerPosition1;
			item.enableLineUp(formationPosInfo);

			if(aimation)
			{
			    item.transform.runAction(new CCSequence(
					new CCEaseExponentialOut(new CCMoveTo(Vector3.zero, 0.2f)),
					new CCEaseExponentialOut(new CCMoveTo(targetPos, 0.3f))));
			}
			else{
				item.transform.localPosition	= targetPos;
			}
		}
	}

	private void tryDisplayChatBubble()
	{
		if(disableBubble_)
		{
			return;
		}

		displayBubbleElapsed_ += GM.current.deltaTime;
		if(displayBubbleElapsed_ < delay_time)
		{
			return;
		}

		// Resetting here and not at the end means a tick that finds no misplaced card still waits
		// a full 10 seconds before the next check.
		displayBubbleElapsed_					= 0f;
		List<CardItemWrapper>								items				= new List<CardItemWrapper>();
		CardItem[]								cardItems						= this.transform.GetComponentsInChildren<CardItem>();
		Formation								formation						= lineup_.formation;

		// The first card's screen position is the reference point. Bubbles on cards to its right
		// are flipped so they open leftwards.
		Vector2 bubbleRightCenterScreenPos = CMM.current.ui.getScreenPosFromWorldPos(cardItems[0].transform.position);

		for(int i = 0; i < cardItems.Length; ++i)
		{
			FormationPosInfo					formationPosInfo				= formation.positions[i];
			CardItem					item							= cardItems[i];

			// A card counts as misplaced only when none of its three footballer positions equals
			// the slot's position.
			if(item.getBagCard().footballerPosition1 != formationPosInfo.cardPosition &&
			   item.getBagCard().footballerPosition2 != formationPosInfo.cardPosition &&
			   item.getBagCard().footballerPosition3 != formationPosInfo.cardPosition)
			{
				items.Add(new CardItemWrapper(){
				          	item = item,
				          	formationPos = formationPosInfo.cardPosition
				          });
			}
		}

		if(items.Count > 0)
		{
			CardItemWrapper							wrapper						= items[ UnityEngine.Random.Range(0, items.Count) ];
			ChatBubble								bubble						= CMM.current.ui.show<ChatBubble>(wrapper.item.transform);
			rectChatBubble_						= bubble.transform as RectTransform;
			rectChatBubble_.anchoredPosition    = Vector2.zero;
			Vector2 screenPos = CMM.current.ui.getScreenPosFromWorldPos(rectChatBubble_.transform.position);
			if (screenPos.x > bubbleRightCenterScreenPos.x)
			{
				rectChatBubble_.anchoredPosition = new Vector3(-14, -18, 0);
				bubble.flip();
			}
			else
			{
				rectChatBubble_.anchoredPosition = new Vector3(14, -18, 0);
			}

			// Reparenting keeps the world position and moves the bubble next in sibling order
			// after the area, so it draws on top of the cards.
			rectChatBubble_.transform.SetParent(transform.parent,true);
			rectChatBubble_.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);

			// The four arguments are the slot's colored position name followed by the card's
			// colored primary position name.
			bubble.text							= string.Format(
				l.localize("<color={0}>{1}</color>的位置并不适合我!!! 我是个<color={2}>{3}</color>啊.  求换位置!!!"),
				                              CardPostionMiniExtend.uiColor( CardPositionExtend.mini(wrapper.formationPos) ),
				                              GM.current.playerClub.getCardPosChName(wrapper.formationPos),
				                              CardPostionMiniExtend.uiColor(CardPositionExtend.mini(wrapper.item.getBagCard().footballerPosition1) ),
				                              GM.current.playerClub.getCardPosChName(wrapper.item.getBagCard().footballerPosition1) );
			// Each bubble removes itself after 5 seconds, which is less than the 10 second
			// interval between bubbles.
			GameObject.Destroy(rectChatBubble_.gameObject, 5f);
		}
	}

	public void tryGetSuitablePos()
	{
		if(lineupBoard_.getDraggingCardItem()==null)
			return;
		var targetCard = lineupBoard_.getDraggingCardItem();
		// Collects the formation slot indexes whose position matches any of the dragged card's
		// three positions.
		var formationPosIndex			= new List<int>();
		var 											formation			= lineup_.formation;

		for(int i = 0; i < formation.positions.Length; ++i)
		{
			FormationPosInfo							pos					= formation.positions[i];
			if(targetCard.footballerPosition1 == pos.cardPosition ||
				targetCard.footballerPosition2 == pos.cardPosition  ||
				targetCard.footballerPosition3 == pos.cardPosition )
			{
				formationPosIndex.Add(i);
			}
		}



		int[]									indexs					= formationPosIndex.ToArray();
		CardItem[]								items					= this.transform.GetComponentsInChildren<CardItem>();

		for(int i = 0; i < items.Length; ++i)//1阵容内卡牌
		{
			int							index				= items[i].getLineupFormationIndex();

			for(int j = 0; j < indexs.Length; ++j)//2常规位置能放卡牌
			{
				if( indexs [j] == index )
				{
					LockedCardIdInfo lockInfo = lineupBoard_.getTempLockedCardIdInfo(targetCard.id);
					// A slot is highlighted when the dragged card has no temporary lock, when the
					// lock belongs to another card, or when the slot holds the lock's borrowed
					// card.
					if (lockInfo == null || lockInfo.lockedCardId != targetCard.id ||
						items[i].getBagCard().id == lockInfo.borrowCardId)
					{
						items[i].canChangeFX_.SetActive(true);
						cardItemList.Add(items[i]);
					}
				}
			}
		}
	}

	public void resumeCardItemState()
	{
		var cardItems = cardItemList.ToArray();
		for(int i = 0; i < cardItems.Length; ++i)//1阵容内卡牌
		{
            // Entries can be null when their card items were destroyed by a reload after being
            // highlighted.
            if (cardItems [i] != null) {
			    cardItems[i].canChangeFX_.SetActive(false);
            }
		}
		cardItemList.Clear();

	}

	public void disableBubble()
	{
		disableBubble_ = true;
	}

	private void destroyBubbleImmediately()
	{
		if(rectChatBubble_!=null)
		{
			GameObject.Destroy(rectChatBubble_.gameObject);
		}
	}

	public void enableBubble()
	{
		disableBubble_ = false;
	}
}
