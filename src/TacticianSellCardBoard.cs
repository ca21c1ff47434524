/*
 * Lists tactician cards with prices and sells the selected ones. loadData must run first: it
 * stores both lineups, all cards and the price entries, then calls refreshData. refreshData
 * decides which cards are sellable, and reload builds one item per price entry. The sell button
 * totals the selected prices and asks for confirmation. IESell then sends the ids to the server,
 * removes the sold entries and refreshes this board and the main board.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TacticianSellCardBoard : CCMaskBehaviour
{
	[SerializeField]
	protected RectTransform contentTrans_;

	public Button sellbutton_;

	public Button closebutton_;

	[SerializeField]
	protected Text sellText_;

	/// <summary>
	/// Running total that ShowSellMoneyText adds to; the code here never resets it.
	/// </summary>
	private int sellMoney_;

	private Lineup lineup_;

	private Lineup lineupGuest_;

	private Card[] allCards_;

	private TacticianSellCards[] tacticianCardPrices_;

	private TacticianMainBoard tacticianMainBoard_;

	private List<Card> sellCardLists = new List<Card>();

	/// <summary>
	/// Starting-card ids from either lineup. These cards are still shown but cannot be sold.
	/// </summary>
	private List<int> notOKCardIds = new List<int>();

	/// <summary>
	/// Stops a second IESell from starting while a request is pending. It is set back to true both
	/// on server error and on success.
	/// </summary>
	private bool canClick = true;

	private void Awake()
	{
		// ShowSellMoneyText adds its argument, so passing 0 just writes the current total, 0 at
		// start, to the label.
		this.ShowSellMoneyText(0);
		this.sellbutton_.onClick.AddListener(new UnityAction(this.sellClick));
		this.closebutton_.onClick.AddListener(new UnityAction(this.closeClick));
	}

	private void closeClick()
	{
		UIExtend.CCClose(base.transform, true);
	}

	private void sellClick()
	{
		int i = 0;
		int totalPrice = 0;
		// For example, two selected entries priced 30 and 50 give i = 2 and totalPrice = 80 in the
		// prompt.
		for (int j = 0; j < this.tacticianCardPrices_.Length; j++)
		{
			if (this.tacticianCardPrices_[j].isSell)
			{
				i++;
				totalPrice += this.tacticianCardPrices_[j].cardPrice;
			}
		}
		if (i == 0)
		{
			CMM.current.ui.showSingletonMessage(l.localize("未选择要出售的球员！"), 1.5f);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			// The template is localized before the amount is formatted in, so the lookup key holds no number.
			string textToConvert = string.Format(l.localize("是否确定出售这些球员换取{0}战术币？"), totalPrice);
			ControllableConfirmBoard controllableConfirmBoard = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", textToConvert, "");
			// The sale starts only on confirm. The board is passed in so IESell can close it after
			// a successful sale.
			controllableConfirmBoard.OnConfirm = delegate()
			{
				base.StartCoroutine(this.IESell(controllableConfirmBoard));
			};
		}
	}

	public int getMoney()
	{
		return this.sellMoney_;
	}

	public void ShowSellMoneyText(int money)
	{
		// Adds to the total instead of setting it: calls with 20 and then 15 show 35.
		this.sellMoney_ += money;
		this.sellText_.text = this.sellMoney_.ToString();
	}

	private IEnumerator IESell(ControllableConfirmBoard board)
	{
		if (!this.canClick)
		{
			yield break;
		}
		this.canClick = false;
		SellTacticianCardWrapper wrapper = new SellTacticianCardWrapper();
		List<int> sellCardIds = new List<int>();
		// Keeps every entry so that the sold ones can be filtered out after the server call.
		List<TacticianSellCards> allPrices = new List<TacticianSellCards>();
		for (int i = 0; i < this.tacticianCardPrices_.Length; i++)
		{
			allPrices.Add(this.tacticianCardPrices_[i]);
			if (this.tacticianCardPrices_[i].isSell)
			{
				sellCardIds.Add(this.tacticianCardPrices_[i].cardId);
			}
		}
		wrapper.cardId = sellCardIds.ToArray();
		wrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return base.StartCoroutine(wrapper.sync());
		// On error the confirm board stays open and the price entries are left as they were, so
		// the user can retry.
		if (wrapper.hasServerError)
		{
			this.canClick = true;
			yield break;
		}
		wrapper.syncToMemory();
		if (this.tacticianMainBoard_ != null)
		{
			this.tacticianMainBoard_.needToGetLineUpData = true;
			this.tacticianMainBoard_.hideLineUpButton();
			this.tacticianMainBoard_.ToRefreshData();
		}
		// Removing the sold entries before refreshData means reload no longer builds items for
		// them.
		this.tacticianCardPrices_ = (from a in allPrices
			where !a.isSell
			select a).ToArray<TacticianSellCards>();
		this.refreshData();
		UIExtend.CCClose(board.gameObject.transform, true);
		this.canClick = true;
	}

	public void loadData(TacticianMainBoard tacticianMainBoard, TacticianMyTeam lineup, TacticianMyTeam lineupGuest, Card[] allCards, TacticianSellCards[] tacticianCardPrices)
	{
		this.lineup_ = lineup;
		this.lineupGuest_ = lineupGuest;
		this.allCards_ = allCards;
		this.tacticianCardPrices_ = tacticianCardPrices;
		this.tacticianMainBoard_ = tacticianMainBoard;
		this.refreshData();
	}

	public void refreshData()
	{
		this.notOKCardIds.Clear();
		this.sellCardLists.Clear();
		// Merges the starter ids of both lineups, skipping duplicates.
		for (int i = 0; i < this.lineup_.cardStartingIds.Length; i++)
		{
			this.notOKCardIds.Add(this.lineup_.cardStartingIds[i]);
		}
		for (int j = 0; j < this.lineupGuest_.cardStartingIds.Length; j++)
		{
			if (!this.notOKCardIds.Contains(this.lineupGuest_.cardStartingIds[j]))
			{
				this.notOKCardIds.Add(this.lineupGuest_.cardStartingIds[j]);
			}
		}
		// A card is sellable only if it is not a starter and has a price entry.
		for (int k = 0; k < this.allCards_.Length; k++)
		{
			Card card = this.allCards_[k];
			if (!this.notOKCardIds.Contains(card.id))
			{
				bool hasPrice = false;
				for (int l = 0; l < this.tacticianCardPrices_.Length; l++)
				{
					if (this.tacticianCardPrices_[l].cardId == card.id)
					{
						hasPrice = true;
						break;
					}
				}
				if (hasPrice)
				{
					this.sellCardLists.Add(card);
				}
			}
		}
		base.StartCoroutine(this.reload(this.sellCardLists.ToArray()));
	}

	protected IEnumerator reload(Card[] cards)
	{
		UIExtend.CCRemoveAllChildren(this.contentTrans_);
		// Each price entry gets an item. canSell is true only when the entry's card is in the
		// sellable list. Otherwise the card comes from allCards_, so starters still appear but
		// cannot be sold.
		for (int i = 0; i < this.tacticianCardPrices_.Length; i++)
		{
			TacticianSellCards price = this.tacticianCardPrices_[i];
			TacticianSellCardItem item = CMM.current.ui.show<TacticianSellCardItem>(this.contentTrans_);
			bool canSell = false;
			Card card = null;
			for (int j = 0; j < cards.Length; j++)
			{
				if (cards[j].id == price.cardId)
				{
					canSell = true;
					card = cards[j];
					break;
				}
			}
			if (card == null)
			{
				for (int k = 0; k < this.allCards_.Length; k++)
				{
					if (this.allCards_[k].id == price.cardId)
					{
						card = this.allCards_[k];
						break;
					}
				}
			}
			// If no card matches the entry's id, the item is still created but loadData is not
			// called on it.
			if (card != null)
			{
				item.loadData(card, price, canSell);
			}
		}
		yield break;
	}
}
