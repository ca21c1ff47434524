/*
 * Fetches the round's reward choices from the server, shows one selectable item per reward and
 * sends the chosen one back. loadData stores the lineup board and starts the fetch. Each item
 * calls setSelectImg, which records the chosen reward's index and type. The buy button then
 * validates that choice and sends it. On success the matching part of the lineup board is
 * refreshed and the board closes. Start also places the worn assistant jersey's model under
 * role3D_ when one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChooseRewardBoard : MonoBehaviour
{
	private void Start()
	{
		// itemList is created here, and both the fetch coroutine and setSelectImg add to or read
		// from it.
		itemList = new List<PRIVORAChooseRewardBoardItem>();
		buyBtn.onClick.AddListener(buyClick);
		PRIVORAAssistantJerseyFashion getWearAssistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
		if (getWearAssistantJersey != null)
		{
			// Loads the model prefab named by the jersey, places it under role3D_ keeping local
			// transform values, and dresses it in that jersey.
			GameObject girlModel = UnityEngine.Object.Instantiate<GameObject>(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORADressingGirl/" + getWearAssistantJersey.modelName));
			girlModel.transform.SetParent(role3D_.transform, false);
			girlModel.GetComponent<DFCgirlClothChose>().changeCloth(getWearAssistantJersey, 0);
		}
	}

	public void loadData(PRIVORALineupBoardTop PRIVORALineupBoardTop)
	{
		privoRaLineupBoard = PRIVORALineupBoardTop.privoRaLineupBoard;
		StartCoroutine(IEloadCardInfo());
	}

	private IEnumerator IEloadCardInfo()
	{
		PRIVORAGetRoundRewardListWrapper wrapper = new PRIVORAGetRoundRewardListWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		// Old reward items are removed before the new list is built, so calling loadData again
		// does not stack duplicates.
		UIDFCExtend.PRIVORARemoveAllChildren(cardRectTransform.transform);
		for (int i = 0; i < wrapper.roundRewardList.Length; i++)
		{
			PRIVORARewardInfo rewardInfo = wrapper.roundRewardList[i];
			// Cards, armor, skill books, props and position properties are built from itemId
			// first. Currency rewards pass only the reward info. A reward of any other type gets
			// no item.
			if (rewardInfo.itemType == PRIVORAClassType.Card)
			{
				PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(rewardInfo.itemId);
				PRIVORAChooseRewardBoardItem cardItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				cardItem.loadData(card, rewardInfo, this);
				itemList.Add(cardItem);
			}
			else if (rewardInfo.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
			{
				PRIVORACoreGameArmor armor = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(rewardInfo.itemId);
				PRIVORAChooseRewardBoardItem armorItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				armorItem.loadData(armor, rewardInfo, this);
				itemList.Add(armorItem);
			}
			else if (rewardInfo.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
			{
				PRIVORACoreGameSkillBook skillBook = PRIVORAEntityFactory.create<PRIVORACoreGameSkillBook>(rewardInfo.itemId);
				PRIVORAChooseRewardBoardItem skillBookItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				skillBookItem.loadData(skillBook, rewardInfo, this);
				itemList.Add(skillBookItem);
			}
			else if (rewardInfo.itemType == PRIVORAClassType.PRIVORACoreGameProp)
			{
				PRIVORACoreGameProp prop = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(rewardInfo.itemId);
				PRIVORAChooseRewardBoardItem propItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				propItem.loadData(prop, rewardInfo, this);
				itemList.Add(propItem);
			}
			else if (rewardInfo.itemType == PRIVORAClassType.PRIVORACoreGameCardPositionProperty)
			{
				PRIVORACardPositionProperty positionProperty = PRIVORAEntityFactory.create<PRIVORACardPositionProperty>(rewardInfo.itemId);
				PRIVORAChooseRewardBoardItem positionPropertyItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				positionPropertyItem.loadData(positionProperty, rewardInfo, this);
				itemList.Add(positionPropertyItem);
			}
			else if (rewardInfo.itemType == PRIVORAClassType.PRIVORACoreGameMatchCurrency)
			{
				PRIVORAChooseRewardBoardItem currencyItem = CMM.current.ui.show<PRIVORAChooseRewardBoardItem>("Prefabs/UI/Lineup/", cardRectTransform.transform);
				currencyItem.loadData(rewardInfo, this);
				itemList.Add(currencyItem);
			}
			// Waits one frame per reward, so items appear one after another; the wait also happens
			// for skipped types.
			yield return new WaitForEndOfFrame();
		}
	}

	public void setSelectImg(int index)
	{
		// Matches on the reward's own index, not its position in itemList. If no item matches,
		// every item is deselected but currentIndex keeps its previous value.
		for (int i = 0; i < itemList.Count; i++)
		{
			PRIVORARewardInfo rewardInfo = itemList[i].getRewardInfo();
			if (rewardInfo.index == index)
			{
				currentIndex = index;
				privoRaClassType = rewardInfo.itemType;
				itemList[i].selectItem(true);
			}
			else
			{
				itemList[i].selectItem(false);
			}
		}
	}

	private void buyClick()
	{
		StartCoroutine(IEbuyCard());
	}

	private IEnumerator IEbuyCard()
	{
		if (currentIndex == -1)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("请选择一项奖励！"), 1.5f);
			yield break;
		}
		// A card reward is refused only when the bench count equals the maximum exactly. Other
		// reward types skip this check.
		if (privoRaClassType == PRIVORAClassType.Card && privoRaLineupBoard.getAllPrepCardsNumber() == DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount)
		{
			CMM.current.playSoundEffect("Audio/Qualify/error");
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("替补席已满！"), 1.5f);
			yield break;
		}
		// Set after the selection and bench checks, so those messages can still repeat while a
		// request is pending. It is cleared only on a server error; on success the board closes
		// with it still set.
		if (isClick)
		{
			yield break;
		}
		isClick = true;
		PRIVORASelectRoundRewardWrapper wrapper = new PRIVORASelectRoundRewardWrapper();
		// Sends the reward's server-side index recorded by setSelectImg.
		wrapper.index = currentIndex;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isClick = false;
			yield break;
		}
		wrapper.syncToMemory();
		// The lineup view is refreshed according to the type of the first granted item. The board
		// closes even when no item group came back.
		if (wrapper.itemGroupStr != null && wrapper.itemGroupStr.firstGroupItem != null)
		{
			PRIVORAItemGroupItem firstGroupItem = wrapper.itemGroupStr.firstGroupItem;
			if (firstGroupItem.type == PRIVORAClassType.Card)
			{
				privoRaLineupBoard.changeCards(DFCGM.current.PRIVORAPlayerClub.cards);
			}
			if (firstGroupItem.type == PRIVORAClassType.PRIVORACoreGameArmor || firstGroupItem.type == PRIVORAClassType.PRIVORACoreGameSkillBook || firstGroupItem.type == PRIVORAClassType.PRIVORACoreGameProp)
			{
				privoRaLineupBoard.PRIVORALineupItemsBoard_.updateData(-99, false);
			}
			if (firstGroupItem.type == PRIVORAClassType.PRIVORACoreGameCardPositionProperty)
			{
				privoRaLineupBoard.privoRaLineupBuffBoard_.loadMatchAttrsAvtive();
			}
			DFCGM.current.PRIVORAPlayerClub.showItemGroupMessage(wrapper.itemGroupStr);
		}
		UIDFCExtend.PRIVORAClose(base.transform, true);
	}

	[SerializeField]
	protected RectTransform cardRectTransform;

	[SerializeField]
	protected Button buyBtn;

	/// <summary>
	/// -1 means nothing has been selected yet; IEbuyCard refuses to send in that case.
	/// </summary>
	private int currentIndex = -1;

	private PRIVORAClassType privoRaClassType = PRIVORAClassType.Undefined;

	public PRIVORALineupBoard privoRaLineupBoard;

	private List<PRIVORAChooseRewardBoardItem> itemList;

	[SerializeField]
	protected Transform role3D_;

	private bool isClick;
}
