/*
 * Shows the detail panel for one bag item and enables the action buttons that fit its type and
 * goodsType. loadData hides every control, lets the base class load the item, then re-enables
 * buttons branch by branch, with later type checks overriding earlier ones. Clicks go through
 * OnClick to a use or detail path, or start coroutines that sync a wrapper with the server, stop
 * on a server error, then write to memory and refresh the UI. item_ and isUse_ drive every
 * handler, so loadData must run before any click.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ItemBagItemDetail : BagItemDetail
{
	[SerializeField]
	protected Button Button_;
	[SerializeField]
	protected Text buttonText_;
	[SerializeField]
	protected Button sellBtn_;
	[SerializeField]
	protected RectTransform sellInfo_;
	[SerializeField]
	protected Text sellButtonText_;
	[SerializeField]
	protected Button singleUseButton_;
	[SerializeField]
	protected Button btnLock_;
	[SerializeField]
	protected Image lockImg_;
	/// <summary>
	/// Indexed directly by item_.isLock, so it needs one sprite for each lock value used, 0 and 1
	/// here.
	/// </summary>
	[SerializeField]
	protected Sprite[] lockSprite_;
	[SerializeField]
	private Button compoundBtn_;
	[SerializeField]
	private Button decomposeBtn_;
	/// <summary>
	/// One image per quality step: for a FreeArmor with quality 3, the first three are shown and
	/// the rest hidden.
	/// </summary>
	[SerializeField]
	protected Image[] qualitys_;
	/// <summary>
	/// Copied from item.isUse in loadData; OnClick reads it to choose between using the item and
	/// showing its details.
	/// </summary>
	private bool isUse_;

	private void Awake()
	{
		// Button_ and singleUseButton_ share OnClick; loadData decides which of them is visible.
		Button_.onClick.AddListener(OnClick);
		sellBtn_.onClick.AddListener(sellClick);
		singleUseButton_.onClick.AddListener(OnClick);
		btnLock_.onClick.AddListener(OnLockClick);
		compoundBtn_.onClick.AddListener(compoundClick);
		decomposeBtn_.onClick.AddListener(decomposeClick);
	}

	public override void loadData(Item item)
	{
		// Every control starts hidden and the sell label is reset, so nothing from a previous item
		// stays visible when the panel is reused.
		sellButtonText_.text = "出售";
		Button_.gameObject.SetActive(false);
		sellButton_.gameObject.SetActive(false);
		sellBtn_.gameObject.SetActive(false);
		sellInfo_.gameObject.SetActive(false);
		singleUseButton_.gameObject.SetActive(false);
		compoundBtn_.gameObject.SetActive(false);
		decomposeBtn_.gameObject.SetActive(false);
		base.loadData(item);
		isUse_ = item.isUse;
		lockImg_.sprite = lockSprite_[item_.isLock];
		// The lock toggle appears only for soul stones and fetter debris, and not for id 99999.
		btnLock_.gameObject.SetActive((item.type == ClassType.CardSoulStone || item.type == ClassType.FetterLevelUpDebris) && item.id != 99999);

		// FreeArmor returns early, so the consume and later type branches never touch it.
		if (item.type == ClassType.FreeArmor)
		{
			FreeArmor armor = (FreeArmor)item;
			for (int i = 0; i < qualitys_.Length; i++)
			{
				qualitys_[i].gameObject.SetActive(i < armor.extra.quality);
			}
			sellButton_.gameObject.SetActive(true);
			decomposeBtn_.gameObject.SetActive(true);
			sellInfo_.gameObject.SetActive(true);
			return;
		}
		for (int i = 0; i < qualitys_.Length; i++)
		{
			qualitys_[i].gameObject.SetActive(false);
		}
		if (item.isUse)
		{
			buttonText_.text = "使用";
			// Any usable item is cast to ConsumeItem. goodsType picks the buttons: none for 2,
			// 1000 and 101; the single use button for 100 and 200; sellBtn_ alone for 15; the use
			// and sell pair otherwise.
			ConsumeItem consumeItem = (ConsumeItem)item;
			//0=什么都不做(称号背景等)，1=打开新手礼包界面，2=直接获得，3=额外发一些高级礼包，10=活动类型消耗品(不出售)，11=重置技能发挥，12=转会卡，13=跟随物，14=球衣，15=球队口号卡, 16=更衣室, 50=战术，100=打开卡包， 101=成长卡, 102=抽签卡, 103=打开宝箱
			if (consumeItem.goodsType == 2 || consumeItem.goodsType == 1000 || consumeItem.goodsType == 101)
			{
				Button_.gameObject.SetActive(false);
				sellButton_.gameObject.SetActive(false);
				sellBtn_.gameObject.SetActive(false);
				singleUseButton_.gameObject.SetActive(false);
			}
			else if (consumeItem.goodsType == 100 || consumeItem.goodsType == 200)
			{
				Button_.gameObject.SetActive(false);
				sellButton_.gameObject.SetActive(false);
				sellBtn_.gameObject.SetActive(false);
				singleUseButton_.gameObject.SetActive(true);
			}
			else if (consumeItem.goodsType == 15)
			{
				Button_.gameObject.SetActive(false);
				sellButton_.gameObject.SetActive(false);
				sellBtn_.gameObject.SetActive(true);
				singleUseButton_.gameObject.SetActive(false);
			}
			else
			{
				Button_.gameObject.SetActive(true);
				sellButton_.gameObject.SetActive(true);
				sellBtn_.gameObject.SetActive(false);
				singleUseButton_.gameObject.SetActive(false);
			}

            //抽签卡出售要显示价值
			if (consumeItem.goodsType == 102)
			{
                sellInfo_.gameObject.SetActive(true);
            }
		}
		else
		{
			// Items that cannot be used get a detail button instead; goodsType 16 hides the
			// detail, sell and value controls.
			buttonText_.text = "详情";
			Button_.gameObject.SetActive(true);
			sellButton_.gameObject.SetActive(true);
			sellBtn_.gameObject.SetActive(false);
			sellInfo_.gameObject.SetActive(true);
			singleUseButton_.gameObject.SetActive(false);
            if (item.type == ClassType.ConsumeItem && ((ConsumeItem)item).goodsType == 16)
            {
                sellInfo_.gameObject.SetActive(false);
                Button_.gameObject.SetActive(false);
                sellButton_.gameObject.SetActive(false);
            }
		}
        // Runs after the use/detail branch and overrides it: these types never show the single use
        // button or value, and the sell button is relabelled unless id is 99999, where detail and
        // sell are hidden.
        if (item.type == ClassType.CardSoulStone || item.type == ClassType.FetterLevelUpDebris)
        {
            singleUseButton_.gameObject.SetActive(false);
            sellInfo_.gameObject.SetActive(false);
            if (item.id == 99999)
            {
                Button_.gameObject.SetActive(false);
                sellButton_.gameObject.SetActive(false);
            }
            else
            {
                sellButtonText_.text = "解约";
                sellButton_.gameObject.SetActive(true);
            }

        }
        // Debris keeps the earlier choices and adds the sell and compound buttons.
        if (item.type == ClassType.ConsumeItemDebris)
        {
            sellButton_.gameObject.SetActive(true);
            compoundBtn_.gameObject.SetActive(true);
        }
	}

	private void OnLockClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Flips between 0 and 1; any non-zero value becomes 0.
		int isLock = item_.isLock == 0 ? 1 : 0;
		StartCoroutine(IEChangeLockState(isLock));
	}

	/// <summary>
	/// Soul stones use the soul stone request and any other type uses the fetter request. Lock
	/// state, sprite and message change only after the server call succeeds, so an error leaves the
	/// UI unchanged.
	/// </summary>
	IEnumerator IEChangeLockState(int isLock)
	{
		//替他们解锁/上锁吧
		if (item_.type == ClassType.CardSoulStone)
		{
			ChangeSoulStoneLockStateWrapper wrap = new ChangeSoulStoneLockStateWrapper();
			wrap.cardId = item_.id;
			wrap.isLock = isLock;
			yield return StartCoroutine(wrap.sync());
			if (wrap.hasServerError)
			{
				yield break;
			}
			wrap.syncToMemory();
		}
		else
		{
			ChangeFetterLockStateWrapper wrap = new ChangeFetterLockStateWrapper();
			wrap.cardId = item_.id;
			wrap.isLock = isLock;
			yield return StartCoroutine(wrap.sync());
			if (wrap.hasServerError)
			{
				yield break;
			}
			wrap.syncToMemory();
		}
		item_.isLock = isLock;
		lockImg_.sprite = lockSprite_[item_.isLock];
		string message = isLock == 1 ? "锁定成功！" : "解锁成功！";
		CMM.current.ui.showSingletonMessage(l.localize(message), 1.5f);
		// When selectItem is set, it redraws its own lock icon so the list matches the panel.
		if (selectItem != null)
		{
			selectItem.RefreshLockState();
		}
	}
	private void compoundClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<DebrisBagComposite>().loadData(item_);
	}

	private void decomposeClick()
	{
		string msg = string.Format("您确定要拆解{0}？", item_.name);
		ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(msg), "");
		// The request starts only on confirm; the board is passed along so the coroutine can close
		// it after success.
		board.OnConfirm = () =>
		{
			StartCoroutine(IEDecomposeClick(board));
		};
	}

	/// <summary>
	/// Blocks overlapping decompose requests from repeated confirms; cleared on server error and
	/// after completion.
	/// </summary>
	bool ieDecomposeClick;
	IEnumerator IEDecomposeClick(ControllableConfirmBoard board)
	{
		if (ieDecomposeClick)
		{
			yield break;
		}
		ieDecomposeClick = true;

		SplitFreeArmorWrapper wrap = new SplitFreeArmorWrapper();
		wrap.freeArmorId = item_.id;
		yield return StartCoroutine(wrap.sync());
		if (wrap.hasServerError)
		{
			ieDecomposeClick = false;
			yield break;
		}
		wrap.syncToMemory();
		// On success the confirm board closes and a result board shows the returned item group;
		// club listeners are invoked at the end of the frame.
		UIExtend.CCClose(board.gameObject.transform, true);
		CommonConfirmBoard confirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
		StartCoroutine(confirmBoard.loadData(wrap.itemGroup));
		yield return new WaitForEndOfFrame();
		GM.current.playerClub.invokeEventListeners();
		ieDecomposeClick = false;
	}

	private void OnClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (isUse_)
		{
			useClick();
		}
		else
		{
			detailClick();
		}
	}

	protected void useClick()
	{
		// Each goodsType is tested in its own if, so at most one branch matches; unlisted types do
		// nothing.
		ConsumeItem consumeItem_ = (ConsumeItem)item_;
		if (consumeItem_.goodsType == 200)
		{
			CMM.current.ui.show<CardAllBoard>();
		}
		if (consumeItem_.goodsType == 2)
		{
			StartCoroutine(OnUse());
		}
		if (consumeItem_.goodsType == 14)
		{
			CMM.current.ui.show<JerseyBoard>().loadData(consumeItem_);
		}
        if (consumeItem_.goodsType == 16)
        {
            CMM.current.ui.show<GengYiShi>();
        }
		if (consumeItem_.goodsType == 100)
		{
			CMM.current.ui.show<PackageOpenNumConfirm>().loadData(item_);
		}
		if (consumeItem_.goodsType == 103)
		{
			StartCoroutine(OnOpenBox());
		}
		//抽签消耗品
		if (consumeItem_.goodsType == 102)
		{
			string msg = "是否要使用该物品？\n<color=red><size=16>（提示：若有正在使用的相同加成物品，会覆盖其加成效果与时间）</size></color>";
			ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(msg), "");
			// As with decompose, the request waits for confirmation and the board is handed to the
			// coroutine.
			board.OnConfirm = () =>
			{
				StartCoroutine(IEUseDrawLotsClick(board));
			};

		}
	}

	/// <summary>
	/// Fetches the box contents, then opens the choice board with its group items and the box id; a
	/// server error opens nothing.
	/// </summary>
	IEnumerator OnOpenBox()
	{
		GetBoxInfoWrapper wrap = new GetBoxInfoWrapper();
		wrap.boxId = item_.id;
		yield return StartCoroutine(wrap.sync());
		if (wrap.hasServerError)
			yield break;
		wrap.syncToMemory();

		OptionalBoxChoseConfirm optionalBoxChoseConfirm = CMM.current.ui.show<OptionalBoxChoseConfirm>();
		ItemGroupItem[] itemGroupItems = wrap.itemGroup.groupItems;
		optionalBoxChoseConfirm.loadData(itemGroupItems, item_.id);
	}

	protected void detailClick()
	{
		StartCoroutine(OnDetail());
	}

	protected IEnumerator OnUse()
	{
		if (item_ == null)
		{
			yield break;
		}
		// Cards are ordered lineup first, then bench, then by ability descending, with ascending
		// id breaking ties.
		Card[] cards = GM.current.playerClub.cards
			.OrderByDescending(a => a.isLineup)
			.ThenByDescending(a => a.isBench)
			.ThenByDescending(a => a.newAbilityValue)
			.ThenBy(a => a.id)
			.ToArray();
		// An ItemBagUseItem already under boardParent's parent is reused; a new one is shown only
		// when none exists.
		ItemBagUseItem itemBagUseItem = boardParent.parent.GetComponentInChildren<ItemBagUseItem>();
		if (itemBagUseItem != null)
		{
			itemBagUseItem.loadData(item_, cards);
		}else{
			itemBagUseItem = CMM.current.ui.show<ItemBagUseItem>();
			itemBagUseItem.loadData(item_, cards);
		}
	}

	protected IEnumerator OnDetail()
	{
		if (item_ == null)
		{
			yield break;
		}
		// A soul stone with no owned card shows the soul stone board; an owned card opens the info
		// board for that single card at index 0.
		if (item_.type == ClassType.CardSoulStone)
		{
			Card card = GM.current.playerClub.cards.FirstOrDefault(a => a.id == item_.id);
			if (card == null)
			{
				CMM.current.ui.show<ItemBagSoulStoneBallerInfoBoard>().loadData(item_);
			}
			else
			{
				BagCardUIWrapper wrapper = new BagCardUIWrapper(new Card[] { card }, 0);
				CMM.current.ui.show<BallerInfoBoard>().loadData(wrapper, true);
			}
		}
		else
		{
			ItemBagOutCome itemBagOutCome = boardParent.parent.GetComponentInChildren<ItemBagOutCome>();
			if (itemBagOutCome != null)
			{
				itemBagOutCome.loadData(item_);
			}else{
				itemBagOutCome = CMM.current.ui.show<ItemBagOutCome>();
				// A newly shown outcome board gets this transform as its boardParent; a reused one
				// keeps its own.
				itemBagOutCome.boardParent = this.transform;
				itemBagOutCome.loadData(item_);
			}
		}
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Blocks IEUseDrawLotsClick from running twice at once.
	/// </summary>
	bool isExe1;
	//使用xx启示券
	protected IEnumerator IEUseDrawLotsClick(ControllableConfirmBoard board)
	{
		if (isExe1)
		{
			yield break;
		}
		isExe1 = true;

		UseLotsWrapper useLots = new UseLotsWrapper();
		useLots.itemId = item_.id;
		yield return StartCoroutine(useLots.sync());
		if (useLots.hasServerError)
		{
			isExe1 = false;
			// Unlike decompose, a server error here also closes the confirm board.
			UIExtend.CCClose(board.gameObject.transform, true);
			yield break;
		}
		useLots.syncToMemory();
		isExe1 = false;
		
		// Non-ConsumeItem items get no message; otherwise the text comes from the DrawLotsProperty
		// built from effectId1, and is skipped if none is created.
		ConsumeItem c = item_ as ConsumeItem;
		if (c != null)
		{				
			DrawLotsProperty prop = CCEntityFactory.create<DrawLotsProperty>(c.effectId1);
			if (prop != null)
			{
				CMM.current.ui.showSingletonMessage(prop.meno, 1.5f);
			}
		}
		UIExtend.CCClose(board.gameObject.transform, true);
	}
}
