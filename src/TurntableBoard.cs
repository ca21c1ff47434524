/*
 * Drives a reward wheel or card-flip board that a subclass fills with pool data through
 * loadOrdinary and then starts draws from through AwardClick. loadItemInfo and loadItem show one
 * pool's rewards and item counts. Click checks the draw limits and asks the player to confirm the
 * cost. A single draw runs through TurrableClick, the Update spin and a six-second fallback
 * countdown, while a ten draw blinks each result in tenTurnTable. Both end in endTurntable, which
 * shows the reward dialog and posts broadcast chat lines. The spin state (index_, speed, maxIndex,
 * isEnd, isTurntable, isEndTurntable) is shared by Update, CountDownTime, SetAwardActive and
 * endTurntable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;


/// <summary>
/// Subclasses supply the pool data through loadOrdinary, start the actual draw in AwardClick, and
/// handle the rule button in RuleClick; they are expected to set turnTableInfo_, corRound_,
/// cardPosition_, resultId_ and paoma_ before the methods that read them run.
/// </summary>
public abstract class TurntableBoard : CCMaskBehaviour 
{
	[SerializeField]
	protected Button ConfirmButton_;
	[SerializeField]
	protected GameObject Pointer_;

	[SerializeField] protected Transform AwardPanle_;

	[SerializeField] protected TurntableRewardItemCell cell;
	[SerializeField] protected TurntableRewardItemCell selfcell;

	[SerializeField] protected TurntableChatBoard turntableChatBoard_;
	[SerializeField] protected Image vipImg;

	[SerializeField] protected Button ruleButton_;
	[SerializeField] protected Transform btnTransform_;
	protected TurnTableInfo[] turnTableInfo_;

	/// <summary>
	/// Starts at a value no pool index can equal, so the first loadItemInfo call is never skipped
	/// by its same-index check.
	/// </summary>
	protected int turnTableIndex_ = -99;

	protected bool isNeedFx_;
	protected int corRound_;

	[SerializeField]
	protected Button mask_;

	protected TrintableType trintableType_;

	protected TurnTableInfo info_;

	protected int activityId_;

	/// <summary>
	/// Spin position that Update lights next; a first spin starts from slot 5, and later spins
	/// continue from wherever the last one stopped.
	/// </summary>
	int index_ = 5;
	private int speed = 4;
	private int maxIndex = 9;
	/// <summary>
	/// Blocks repeat draws while a cost dialog is open; it is cleared only by that dialog's confirm
	/// or cancel handler.
	/// </summary>
	private bool isClick = true;
	[SerializeField]
	protected Image[] awards_;

	protected int consumeNumber_;
	protected bool isTurntable;

	float time;
	bool isEnd;
	[SerializeField] protected GameObject light1_;
	[SerializeField] protected GameObject light2_;

	bool isChange;

	[SerializeField]
	protected Button closeButton_;

	[SerializeField]
	protected Text timeTxt;
	/// <summary>
	/// One entry per card slot, holding the 1-based reward number shown in awards_ at that slot.
	/// </summary>
	protected int[] cardPosition_;
	public abstract void RuleClick();

	protected bool istrintableTen_;

	protected bool isUpdate;

	protected int turntableIndex_;

	ItemGroup turntableitemGroup_;
	private bool isChat_;
	int Seconds;

	/// <summary>
	/// Set when a single draw starts and cleared by endTurntable, so the Update spin and the
	/// countdown fallback stop acting once the draw has finished.
	/// </summary>
	protected bool isEndTurntable;

	IEnumerator CountDownTime_;

	TurntableAwardInfo chatInfo_;

	public abstract System.Collections.IEnumerator loadOrdinary();

	public virtual void Awake()
	{
		ConfirmButton_.onClick.AddListener(ConfirmButtonClick);
		ruleButton_.onClick.AddListener(RuleClick);
		closeButton_.onClick.AddListener(CloseClick);

		isChange = false;

		StartCoroutine(changeLight());
	}

	IEnumerator Start()
	{
		CMM.current.playBackgroudMusic("Audio/goldenAwardsBGMusic");
		// Waits until the subclass has loaded the pool data, so the chat board below gets a
		// trintableType_ and activityId_ that are already set.
		yield return StartCoroutine(loadOrdinary());
		istrintableTen_ = false;

		if (turntableChatBoard_.gameObject.activeSelf)
		{
			turntableChatBoard_.loadData(this,trintableType_,activityId_);
		}
		yield break;
	}

	/// <summary>
	/// 光效闪烁
	/// </summary>
	/// <returns></returns>
	IEnumerator changeLight()
	{
		// The blink loop runs for as long as light2_ exists and stops once it is destroyed, which
		// ends the coroutine with the board.
		while (light2_!=null)
		{
			yield return new WaitForSeconds(1.0f);
			isChange = !isChange;
			light1_.gameObject.SetActive(isChange);
			light2_.gameObject.SetActive(!isChange);
		}
	}

	public abstract System.Collections.IEnumerator AwardClick();

	public virtual void SetTurnTableInfo()
	{
		// The pool switch strip is shown only when there are at least two pools.
		btnTransform_.gameObject.SetActive(turnTableInfo_ != null && turnTableInfo_.Length > 1);
		btnTransform_.CCRemoveAllChildren();
		if (turnTableInfo_ != null)
		{
			for (int i = 0; i < turnTableInfo_.Length; i++)
			{
				// The last argument is true for pools at or beyond corRound_; with corRound_ 2,
				// pools 0 and 1 get false and pool 2 gets true.
				CMM.current.ui.show<TurntableBtn>(btnTransform_).loadData(i, this, corRound_ - 1 < i);
			}
			
		}
	}

	public void loadItemInfo(int index)
	{
		if (turnTableIndex_ == index)
		{
			return;
		}
		turnTableIndex_ = index;
		// Out-of-range indexes are clamped to the last pool, so asking for pool 7 with three pools
		// loads pool 2.
		if (turnTableIndex_ > turnTableInfo_.Length - 1)
		{
			turnTableIndex_ = turnTableInfo_.Length - 1;
		}
		TurntableBtn[] CubeArry = btnTransform_.GetComponentsInChildren<TurntableBtn>();
		foreach (var b in CubeArry)
		{
			b.SetBgImg(turnTableIndex_);
		}
		StartCoroutine(loadItem(turnTableInfo_[turnTableIndex_]));

	}
	public IEnumerator loadItem(TurnTableInfo info)
	{

		info_ = info;
		cell.loadData(info.consumeItemGroup.groupItems[0]);
		cell.Changecount();
		selfcell.loadData(info.haveItemGroup.groupItems[0]);

		if (trintableType_ == TrintableType.Card )
		{
			for (int i = 0; i < cardPosition_.Length; i++)
			{
				TurntableCradBoardItem itemTurntable = awards_[i].transform.GetComponentInChildren<TurntableCradBoardItem>();
				// cardPosition_ values are 1-based, so the value 3 picks groupItems[2].
				ItemGroupItem itemGroup = info.itemGroup.groupItems[cardPosition_[i] - 1];
				if (itemTurntable != null && itemTurntable.ItemGroupItem_.id == itemGroup.id && itemTurntable.ItemGroupItem_.type == itemGroup.type)
				{
					continue;
				}
				if (itemTurntable != null)
				{
					if (isUpdate)
					{
						CMM.current.playSoundEffect("Audio/turtableAward");
					}

					// The slot plays a flip animation and is loaded with its new reward; then its
					// rotation is set straight back to zero.
					awards_[i].transform.runAction(new CCRotateTo(new Vector3(0, 360, 0), 0.3f));
					itemTurntable.loadData(itemGroup);

					awards_[i].transform.rotation = Quaternion.Euler(0, 0, 0);
				}
				else
				{
					CMM.current.ui.show<TurntableCradBoardItem>(awards_[i].transform).loadData(itemGroup);
				}

				// Only slots that changed wait a frame, so an unchanged board finishes in a single
				// pass.
				yield return new WaitForEndOfFrame();
			}
			// isUpdate only makes a refresh play the flip sound; it is reset so the next plain
			// load is silent.
			isUpdate = false;
		}//超级抽卡
		else if (trintableType_ == TrintableType.SuperDrawCard)
		{
			for (int i = 0; i < cardPosition_.Length; i++)
			{
				TurntableSuperRewardItemCell itemTurntable = awards_[i].transform.GetComponentInChildren<TurntableSuperRewardItemCell>();
				ItemGroupItem itemGroup = info.itemGroup.groupItems[cardPosition_[i] - 1];
				TurnTableExtraInfo extraInfo = info.extraInfo[cardPosition_[i] - 1];
				// A super slot counts as unchanged only if the item and its score level and
				// multiple all match.
				if (itemTurntable != null && itemTurntable.ItemGroupItem_.id == itemGroup.id && itemTurntable.ItemGroupItem_.type == itemGroup.type && itemTurntable.extraInfo_.scoreLevel == extraInfo.scoreLevel && itemTurntable.extraInfo_.scoreMultiple.Equals(extraInfo.scoreMultiple))
				{
					continue;
				}
                if (itemTurntable != null)
                {
                    if (isUpdate)
                    {
                        CMM.current.playSoundEffect("Audio/turtableAward");
                    }

                    awards_[i].transform.runAction(new CCRotateTo(new Vector3(0, 360, 0), 0.3f));
                    itemTurntable.loadScoreData(itemGroup, extraInfo);

                    awards_[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
				else
				{
					CMM.current.ui.show<TurntableSuperRewardItemCell>(awards_[i].transform).loadScoreData(itemGroup, extraInfo);
				}

				yield return new WaitForEndOfFrame();
			}
			isUpdate = false;
		}
		else {
			// Wheel layouts rebuild every child of AwardPanle_ from scratch, one reward per child
			// in groupItems order.
			for (int i = 0; i < info.itemGroup.groupItems.Length; i++)
			{
				AwardPanle_.GetChild(i).CCRemoveAllChildren();
				TurntableRewardItemCell ret = CMM.current.ui.show<TurntableRewardItemCell>(AwardPanle_.GetChild(i));
                ret.loadData(info.itemGroup.groupItems[i]);
				ret.Changecount();
                if (isNeedFx_)
                {
                    if (trintableType_ == TrintableType.FixedGrade || trintableType_ == TrintableType.Hotspot || trintableType_ == TrintableType.CardDebris)
                    {
						// bestItem is 1-based, so slot i is the highlighted best reward when i+1
						// equals it; these types never show a got mark.
						ret.loadFxData(i+1==info.bestItem, false);
                    }
                    else { 
						 ret.loadFxData(i+1==info.bestItem, info.bestTableGotInfo[i] == 1); 
					}
				}

                yield return new WaitForEndOfFrame();
            }
		}
		

	}
	private void ConfirmButtonClick()
	{
		istrintableTen_ = false;

		Click();
	}



	//单抽
	public void Click()
	{
		if (isClick == false) return;

		CMM.current.playSoundEffect("Audio/hitButton");
		if (trintableType_ == TrintableType.SequenceChange && corRound_ > turnTableInfo_.Length)
		{
			CMM.current.ui.showSingletonMessage(l.localize("所有奖池已抽完，请期待下次活动"), 1.5f);
			return;
		}

		if (trintableType_ == TrintableType.BestOpenGrade)
		{
			// turnTableIndex_ is 0-based and corRound_ counts open pools, so with corRound_ 2
			// pools 0 and 1 are drawable and pool 2 is refused.
			if (turnTableIndex_ + 1 > corRound_)
			{
				CMM.current.ui.showSingletonMessage(l.localize("需要抽到前一个奖池的指定奖励，才能开启本轮奖池"), 1.5f);

				return;
			}
			else
			{
				// A 0 in bestTableGotInfo marks a best reward not yet taken; when none is left,
				// this pool is refused.
				if (info_.bestTableGotInfo.Contains(0) == false)
				{
					CMM.current.ui.showSingletonMessage(l.localize("当前奖池已抽完，请前往其他奖池"), 1.5f);

					return;
				}
			}
		}

		if (info_.vipLevel > GM.current.playerClub.vipLevel)
		{
			CMM.current.ui.showSingletonMessage(String.Format(l.localize("需要VIP{0}以上才能抽奖"), info_.vipLevel), 1.5f);
			return;
		}

		if (info_.level > GM.current.playerClub.level)
		{
			CMM.current.ui.showSingletonMessage(String.Format(l.localize("需要等级达到{0}级才能抽奖"), info_.level), 1.5f);
			return;
		}

		string message = string.Empty;

		var itemTypes = CCEntityFactory.createBySource<ItemType>();

		var itemType = info_.consumeItemGroup.groupItems[0].type;
		var type = itemTypes.FirstOrDefault(a => a.id == (int)info_.consumeItemGroup.groupItems[0].type);

		if (istrintableTen_)
		{
			consumeNumber_ = info_.consumeTenItemGroup.groupItems[0].number;
		}
		else
		{
			consumeNumber_ = info_.consumeItemGroup.groupItems[0].number;
		}

		// This is the shortfall: needing 10 and holding 7 gives 3, while holding 12 gives -2,
		// which means the player has enough.
		int number = consumeNumber_ - info_.haveItemGroup.groupItems[0].number;
		bool isChangeNumber = false;

		if (number > 0 && trintableType_ == TrintableType.Hotspot)
		{
			CMM.current.ui.showSingletonMessage(String.Format(l.localize("消耗物品不足，贵宾礼券由部分热点奖励获得。"), info_.level), 1.5f);
			return;
		}
		// From here on a dialog always opens, and it is the only thing that sets isClick back to
		// true.
		isClick = false;

		//物品够或者消耗没有兑换物品
		if (number <= 0 || info_.consumeOneDiamond==0)
		{
			if (itemType == ClassType.Money || itemType == ClassType.Diamond || itemType == ClassType.TacticsMoney||
				itemType == ClassType.ClubExp || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers ||
				itemType == ClassType.LeagueCount || itemType == ClassType.SocietyCount || itemType == ClassType.ExpeditionMoney ||
				itemType == ClassType.GoldenAwardsCount || itemType == ClassType.VIPExp || itemType == ClassType.SocietySum ||
				itemType == ClassType.SocietyLeaguePoints|| itemType == ClassType.SocietyReputationPoints || itemType == ClassType.SocietyMoney)
			{
				
				message = String.Format(l.localize("确定消耗{0} <sprite=Currency/Currency{1} size=25/> 进行<color=red>{2}</color>次抽奖？"), consumeNumber_, type.id, istrintableTen_ ? 10 : 1);
			}
            else
            {
                var item = CCEntityFactory.create(itemType, info_.consumeItemGroup.groupItems[0].id) as Item;

                // Item 3024 with a shortfall gets a recharge prompt instead of a cost prompt;
                // OnConfirm then opens the recharge board.
                if (itemType == ClassType.ConsumeItem && item.id == 3024 && number > 0)
                {
					message = String.Format(l.localize("活动物品不足是否充值获得？"));
				}
				else
				{
					message = String.Format(l.localize("确定消耗{0} <sprite={1}/{2}{3} size=25/> 进行<color=red>{4}</color>次抽奖？"), consumeNumber_, itemType, itemType, item.resId, istrintableTen_ ? 10 : 1);
				}
                
            }
			isChangeNumber = true;
		}
		else
		{
			var item = CCEntityFactory.create(itemType, info_.consumeItemGroup.groupItems[0].id) as Item;

			// Shortfall pricing: a shortfall of 3 at a rate of 20 diamonds each asks for 60
			// diamonds to exchange 3 items.
			message = String.Format(l.localize("消耗品不足\n 确定要花费{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite={2}/{3}{4} size=25/> 进行<color=red>{5}</color>次抽奖？"), number * info_.consumeOneDiamond, number, info_.consumeItemGroup.groupItems[0].type, info_.consumeItemGroup.groupItems[0].type, item.resId, istrintableTen_ ? 10 : 1);
			isChangeNumber = false;
		}

		var board = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", message);
		board.OnConfirm = () =>
		{
			isClick = true;
			// Diamond costs are checked again at confirm time, either the direct diamond price or
			// the shortfall times the exchange rate against the current balance.
			if ((itemType == ClassType.Diamond && consumeNumber_ > GM.current.playerClub.diamond) || (number > 0 && info_.consumeOneDiamond != 0 &&number * info_.consumeOneDiamond > GM.current.playerClub.diamond))
            {
				CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
				return;
			}
			else if (itemType == ClassType.ConsumeItem && info_.consumeItemGroup.groupItems[0].id == 3024 && number > 0)
			{
				CMM.current.ui.show<RechargeTicketBoard>();
				return;
			}
			StartCoroutine(AwardClick());

			if (isChangeNumber)
			{
				// isChangeNumber is true only on the enough-items branch, so only there is the
				// shown count lowered locally right away.
				selfcell.ChangeNumber(info_.haveItemGroup.groupItems[0].number - consumeNumber_);
			}
		};
		board.OnCancel = () =>
		{
			isClick = true;
		};
	}


	//单抽红色框
	public void TurrableClick(int index, ItemGroup itemGroup,bool isChat)
	{
		mask_.gameObject.SetActive(true);
		// index arrives 1-based and is stored 0-based as the slot the spin must stop on.
		turntableIndex_ = index - 1;

		turntableitemGroup_ = itemGroup;

		isChat_ = isChat;

		time = 0;
		speed = 3;
		maxIndex = 9;
		isEnd = false;
		isTurntable = true;

		isEndTurntable = true;
		// The countdown forces the stop after about six seconds if the spin has not ended by
		// itself.
		Seconds = 6;
		CountDown();
	}

	void CountDown()
    {
        // Any earlier countdown is stopped first, so only one fallback timer can be running.
        if (CountDownTime_ != null)
        {
			StopCoroutine(CountDownTime_);
        }

		CountDownTime_ = CountDownTime();
		StartCoroutine(CountDownTime_);
	}

	IEnumerator CountDownTime()
	{
		// This counts 6 down to 0 at one step per second; the upper bound also skips the loop if
		// Seconds was never set into range.
		while (Seconds > 0 && Seconds <= 6)
		{
			Seconds--;
			yield return new WaitForSeconds(1);
		}

        // isEndTurntable is still true only if endTurntable has not run yet; the spin is then
        // jumped to the target slot and ended.
        if (Seconds <= 0 && isEndTurntable)
        {
			isEnd = true;
			maxIndex = turntableIndex_;
			index_ = turntableIndex_;
			StartCoroutine(endTurntable());
		}
	}


	//十抽
	public void TurrableTenClick(ItemGroup itemGroup)
	{
		// All highlights are cleared first, because tenTurnTable turns slots on one by one and
		// leaves them lit.
		foreach (var item in awards_)
		{
			item.enabled = false;
		}
		turntableitemGroup_ = itemGroup;
		mask_.gameObject.SetActive(true);
		StartCoroutine(tenTurnTable());
	}

	IEnumerator tenTurnTable()
	{
		for (int i = 0; i < resultId_.Length; i++)
		{
			// resultId_ is 1-based: for wheels, result 4 lights slot 3, while card boards find the
			// slot whose cardPosition_ holds the result.
			int ret = resultId_[i] - 1;
			if (trintableType_ == TrintableType.Card || trintableType_ == TrintableType.SuperDrawCard)
			{
				ret = indexOf(cardPosition_, resultId_[i]);
			}

			// A slot that is already lit is turned off for 0.1 s first, so a repeated result still
			// visibly blinks.
			if (awards_[ret].enabled)
			{
				awards_[ret].enabled = false;
				yield return new WaitForSeconds(0.1f);
			}
			awards_[ret].enabled = true;
			yield return new WaitForSeconds(0.1f);
			CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
		}
		StartCoroutine(endTurntable());
	}

	protected int[] paoma_;
	protected int[] resultId_;

	public int indexOf(int[] arr, int index)
	{
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i] == index)
			{
				return i;
			}
		}
		// A value that is not found maps to slot 0.
		return 0;
	}
	void Update()
	{
		if (isTurntable && isEndTurntable)
		{
			// time grows by deltaTime times speed times 1.2, so a step comes about every 0.125 s
			// at speed 1 and every 0.042 s at speed 3.
			time += Time.deltaTime * speed * 1.2f;
			if (time > 0.15f)
			{
				SetAwardActive(index_);
				if (isEnd && index_ == maxIndex)
				{
					StartCoroutine(endTurntable());
					isTurntable = false;
					// 36 degrees per slot spreads the ten slots over a full turn, so stopping on
					// slot 4 snaps the pointer to 144 degrees.
					Pointer_.transform.rotation = Quaternion.Euler(0, 180, 36 * maxIndex);
					return;
				}
				index_++;
				time = 0;
				// Each wrap past slot 9 slows the spin by one; from speed 3 and slot 5 it runs
				// 5-9, then a full lap, and at speed 1 it stops after walking 0 up to the target,
				// for example 0-4 for target 4.
				if (index_ > maxIndex && speed > 0)
				{
					index_ = 0;
					speed = speed - 1;
					if (speed == 1)
					{
						maxIndex = turntableIndex_;
						isEnd = true;

					}
				}
			}
			// The pointer eases toward the current slot's angle, more slowly as speed drops.
			Pointer_.transform.rotation = Quaternion.Slerp(Pointer_.transform.rotation, Quaternion.Euler(0, 180, 36 * index_), speed * 4 * Time.deltaTime);
		}
	}

	public virtual IEnumerator endTurntable()
	{	
		// Ten draws already left their results lit, so only a single draw re-highlights its target
		// here.
		if (istrintableTen_ == false)
		{
			SetAwardActive(turntableIndex_);
		}
		// Both flags are cleared before the first yield, so Update and the countdown cannot start
		// endTurntable a second time.
		isEndTurntable = false;
		isTurntable = false;
		yield return new WaitForSeconds(0.5f);
		mask_.gameObject.SetActive(false);

		bool isOpen = false;
		// Only FixedGrade and Hotspot check whether the best reward was drawn and open the special
		// gift dialog.
		if (trintableType_ == TrintableType.FixedGrade || trintableType_ == TrintableType.Hotspot)
		{

			if (istrintableTen_)//如果是十次抽奖
			{
				for (int i = 0; i < resultId_.Length; i++)
				{
					if (resultId_[i] == info_.bestItem)
					{
						isOpen = true;
						break;
					}
				}
			}
			else
			{
				if ((turntableIndex_ + 1) == info_.bestItem)
				{
					isOpen = true;
				}
			}
		}

		if (isOpen)
		{
			//开启精彩礼包
			var board = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
			StartCoroutine(board.loadData(turntableitemGroup_, info_.itemGroup.groupItems[info_.bestItem - 1]));
			board.SetTurntable(this, "Audio/goldenAwardsTwoSame");
		}
		else
		{
			var board = CMM.current.ui.show<CommonConfirmBoard>();
			StartCoroutine(board.loadData(turntableitemGroup_));
			board.SetTurntable(this, "Audio/goldenAwardsTwoSame");
		}

		// In a ten draw, paoma_[i] decides per reward whether it is broadcast, while a single draw
		// uses the one isChat_ flag for every item.
		for (int i = 0; i < turntableitemGroup_.groupItems.Length; i++)
		{
			if (istrintableTen_)
			{
				yield return StartCoroutine(addChatInfo(paoma_[i] == 1, turntableitemGroup_.groupItems[i]));
			}
			else
			{
				yield return StartCoroutine(addChatInfo(isChat_, turntableitemGroup_.groupItems[i]));
			}
		}
		
		if (turntableChatBoard_.gameObject.activeSelf)
		{
			turntableChatBoard_.updateChatInfo();
		}
		yield break;
	}
	protected void SetAwardActive(int index)
	{
		for (int i = 0; i < awards_.Length; i++)
		{
			int turntableIndex = index;
			if (trintableType_ == TrintableType.Card || trintableType_ == TrintableType.SuperDrawCard)
			{
				// At the final stop, index is a reward number and is mapped to the slot showing
				// it; during the spin, index is a step along cardPosition_ order and the step
				// lights slot cardPosition_[index]-1.
				if (isEnd && index_ == maxIndex)
				{
					turntableIndex = indexOf(cardPosition_, index + 1);
				}
				else {
					turntableIndex = cardPosition_[index] - 1;
				}
			}
			// Exactly one slot is lit, and every other slot is turned off.
			awards_[i].enabled = (i == turntableIndex);
		}
		CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
	}

	/// <summary>
	/// 公共刷新
	/// </summary>
	public void OnUpdata()
	{
		// Ten draws and SequenceChange boards leave slots lit, so these are cleared before the
		// pool data reloads.
		if (istrintableTen_ || trintableType_ == TrintableType.SequenceChange)
		{
			foreach (var item in awards_)
			{
				item.enabled = false;
			}
		}
		StartCoroutine(loadOrdinary());
	}

	IEnumerator addChatInfo(bool isPaoma, ItemGroupItem itemGroupItem)
	{
		if (isPaoma)
		{			
			var awardName = GetTrintableName(trintableType_);
			string result = string.Format(l.localize("俱乐部从<color=#ff7200>{0}</color>中获得了{1}"), awardName, GM.current.playerClub.GetGroupItemName(itemGroupItem));
			// The channel id is the area id joined to the channel with "="; the same message goes
			// to the big horn channel and then, 0.1 s later, to the world channel.
			string channelId = "" + GM.current.playerClub.getAreaId() + "=" + ChatChannel.BigHorn;
			GM.current.im.addChat(new ChatData() { message = result, userNickName = GM.current.playerClub.name, channel = ChatChannel.BigHorn, channelId = channelId }, false);

			yield return new WaitForSeconds(0.1f);
			string channelId2 = "" + GM.current.playerClub.getAreaId() + "=" + ChatChannel.Wolrd;
			GM.current.im.addChat(new ChatData() { message = result, userNickName = GM.current.playerClub.name, channel = ChatChannel.Wolrd, channelId = channelId2 }, false);
		}
	}

	private string GetTrintableName(TrintableType type)
	{
		// Returns the activity name used in the broadcast text, and an empty string for types not
		// listed.
		switch (type)
		{
			case TrintableType.FixedGrade:
				return "幸运转转乐活动";
			case TrintableType.BestOpenGrade:
				return "钻石夺宝活动";
			case TrintableType.SequenceChange:
				return "VIP夺宝活动";
			case TrintableType.Card:
				return "球探转盘";
			case TrintableType.SuperDrawCard:
				return "无敌欧皇";
			case TrintableType.Hotspot:
				return "热点转盘";
            case TrintableType.CardDebris:
                return "诸神贺岁";
            default:
				return "";
		}
	}

	private void CloseClick()
	{
		// Every type except SuperDrawCard shows the activity board again, and the festival music
		// is restored in all cases.
		if (trintableType_ != TrintableType.SuperDrawCard)
		{
			CMM.current.ui.showScale<AllActivityBoard>();
		}

		CMM.current.playBackgroudMusicFestival();
	}

	/// <summary>
	/// An empty hook that subclasses may override; nothing here calls it.
	/// </summary>
	public virtual void refresh(int index)
	{

	}
}
