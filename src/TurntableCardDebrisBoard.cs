/*
 * Loads the card-debris turntable from the server and stores it in the base board's shared fields
 * (turnTableInfo_, turnTableIndex_, activityId_, trintableType_). It then builds one tier button
 * per turntable entry and shows the ten-spin and refresh costs for the selected tier. AwardClick
 * chooses the single or ten-spin request from istrintableTen_, which TenClick sets before calling
 * the base Click. Refreshing asks for confirmation, checks diamonds or held items, and then runs
 * RefreshClick to replace the selected tier's data. Every request sends the tier as a 1-based
 * type, turnTableIndex_ + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TurntableCardDebrisBoard : TurntableBoard {

	[SerializeField]
	protected Button ConfirmTenButton_;
	[SerializeField]
	protected TurntableRewardItemCell tenCell;
	[SerializeField]
	protected TurntableRewardItemCell refreshCell;
	[SerializeField]
	protected Button refreshButton_;
	[SerializeField]
	protected Button addButton_;
	bool isRefreshClick = false;

	public override void Awake()
	{
		// The base setup runs before the three button listeners are attached.
		base.Awake();

		ConfirmTenButton_.onClick.AddListener(TenClick);
		refreshButton_.onClick.AddListener(OnRefreshClick);
		addButton_.onClick.AddListener(OnAddClick);
	}

	void TenClick() {
		// AwardClick reads this flag to send the ten-spin request instead of the single one.
		istrintableTen_ = true;
		Click();
	}

	public override IEnumerator loadOrdinary()
	{
		getCardDebrisTurntableInfo info = new getCardDebrisTurntableInfo();

		yield return StartCoroutine(info.sync());

		// On a server error the board's state is left untouched.
		if (info.hasServerError)
		{
			yield break;
		}

		info.syncToMemory();

		isNeedFx_ = true;
		corRound_ = 0;
		turnTableInfo_ = info.turnTableInfos;
		activityId_ = info.activityId;
		timeTxt.text = string.Format("{0}至{1}", info.startTime, info.endTime);
		// On the first load into this turntable type, index -99 marks that no tier is chosen yet.
		// The buttons are rebuilt and the last tier is selected, so three entries select index 2.
		// Otherwise the current tier stays selected and its items are reloaded.
		if (trintableType_ != TrintableType.CardDebris) {
			turnTableIndex_ = -99;
			trintableType_ = TrintableType.CardDebris;
			SetTurnTableInfo();

			refresh(turnTableInfo_.Length - 1);
			loadItemInfo(turnTableInfo_.Length - 1);
		} else {
			refresh(turnTableIndex_);
			StartCoroutine(loadItem(turnTableInfo_[turnTableIndex_]));
		}
	}

	public override void SetTurnTableInfo()
	{
		// The container is hidden when there is no data, and its old children are removed so that
		// repeated calls do not stack duplicate buttons.
		btnTransform_.gameObject.SetActive((turnTableInfo_ != null && turnTableInfo_.Length != 0));
		UIExtend.CCRemoveAllChildren(btnTransform_);

		if (turnTableInfo_ != null)
		{
			for (int i = 0; i < turnTableInfo_.Length; i++)
			{
				// Each button gets its tier index and this board, so its click can call back into
				// loadItemInfo and refresh.
				CMM.current.ui.show<TurntableCardDebrisBtn>(btnTransform_).loadData(i, this, false);
			}
		}
	}

	public override IEnumerator AwardClick()
	{
		if (istrintableTen_) {
			getCardDebrisTurntableTenAward info = new getCardDebrisTurntableTenAward();
			// Server tier numbers are 1-based, so index 0 is sent as type 1.
			info.type = turnTableIndex_ + 1;
			yield return StartCoroutine(info.sync());

			if (info.hasServerError){
				yield break;
			}

			info.syncToMemory();

			paoma_ = info.paoma;
			resultId_ = info.resultId;
			TurrableTenClick(info.itemGroup);
		} else {
			getCardDebrisTurntableAward info = new getCardDebrisTurntableAward();
			info.type = turnTableIndex_ + 1;
			yield return StartCoroutine(info.sync());

			if (info.hasServerError){
				yield break;
			}

			info.syncToMemory();
			// The single-spin paoma value is turned into a flag that is true only when it equals
			// 1.
			TurrableClick(info.resultId, info.itemGroup, (info.paoma == 1));
		}
	}

	public override void RuleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		var t = CMM.current.ui.show<LeagueRule>();
		t.load(RuleType.CardDebris);
		t.setTitleText("转盘规则");
	}

	void OnRefreshClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Only the first item of the refresh cost group is priced and checked.
		ItemGroupItem groupItem = info_.refreshItemGroup.groupItems[0];
		ClassType itemType = groupItem.type;
		string str;
		// For currency-like types the sprite is named by the numeric ClassType. Other types build
		// an item entity to get the resId for the sprite path.
		if (itemType == ClassType.Money || itemType== ClassType.Diamond ||
		    itemType == ClassType.TacticsMoney || itemType == ClassType.ClubExp
		    ||itemType== ClassType.Energy||itemType == ClassType.PopularityNumbers||
		    itemType == ClassType.LeagueCount ||itemType == ClassType.SocietyCount
		    ||itemType == ClassType.ExpeditionMoney||itemType == ClassType.GoldenAwardsCount
		    ||itemType == ClassType.VIPExp||itemType == ClassType.SocietySum||
		    itemType == ClassType.SocietyLeaguePoints||itemType == ClassType.SocietyReputationPoints
		    ||itemType == ClassType.SocietyMoney){
			str  = string.Format(l.localize("是否花费{0} <sprite=Currency/Currency{1} size=25/> 刷新奖池？"), groupItem.number,(int)groupItem.type);
		}else{
			Item item = CCEntityFactory.create(itemType, groupItem.id) as Item;
			str  = string.Format((l.localize("是否花费{0} <sprite={1}/{2}{3} size=25/> 刷新奖池？")),groupItem.number,itemType,itemType,item.resId);
		}
	
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",str, "").OnConfirm = () =>
		{
			// The checks run only when the player confirms. A diamond cost is compared with the
			// club's diamonds. Any other cost is checked only when its type matches the first held
			// item; otherwise the refresh goes ahead unchecked.
			if (itemType == ClassType.Diamond && groupItem.number > GM.current.playerClub.diamond)
			{
				CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, string.Format("钻石不足！前往充值？", new object[] { }));
				return;
			}
			if(itemType == info_.haveItemGroup.groupItems[0].type){
				if(groupItem.number > info_.haveItemGroup.groupItems[0].number){
					CMM.current.ui.showSingletonMessage(string.Format(l.localize("物品不足!"), new object[] { }), 1.5f);
					return;
				}
			}
			StartCoroutine(RefreshClick());
		};
	}

	IEnumerator RefreshClick()
	{
		// This guard stops overlapping refresh requests, and it is cleared on both the error path
		// and the success path.
		if (isRefreshClick) {
			yield break;
		}

		isRefreshClick = true;
		
		refreshCardDebrisTurntableInfo info = new refreshCardDebrisTurntableInfo();
		info.type = turnTableIndex_ + 1;
		yield return StartCoroutine(info.sync());

		if (info.hasServerError){
			isRefreshClick = false;
			yield break;
		}

		info.syncToMemory();
		// The server returns the refreshed tier as its first element, which replaces the entry at
		// the selected index. info.type - 1 maps back to that same index.
		turnTableInfo_[turnTableIndex_] = info.turnTableInfos[0];
		refresh(info.type - 1);
		StartCoroutine(loadItem(turnTableInfo_[info.type - 1]));

		isRefreshClick = false;
	}

	public override void refresh(int index)
	{
		// Both cells show the first item of the tier's ten-spin and refresh cost groups for the
		// given index.
		tenCell.loadData(turnTableInfo_[index].consumeTenItemGroup.groupItems[0]);
		tenCell.Changecount();
		refreshCell.loadData(turnTableInfo_[index].refreshItemGroup.groupItems[0]);
		refreshCell.Changecount();
	}

	void OnAddClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RechargeTicketBoard>();
	}
}
