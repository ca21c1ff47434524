/*
 * Drives one level-recharge step: a button whose label, color and action depend on the task state,
 * plus the reward items. loadData caches the task, its state, its items and a Recharge built from
 * rechargeId, then redraws. clcik routes by state: getted claims the reward, complete shows an
 * already-claimed message, and cantGet checks the player level. When the level is reached, it asks
 * the server whether paying is allowed before paymentRoutine starts the payment. When the payment
 * mask reports success, OnPaySuccess reloads the parent LevelRechargeBoard, which calls loadData
 * here again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;

public class LevelRechargeItem : MonoBehaviour
{
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23337))
		{
			IFix.WrappersManagerImpl.GetPatch(23337).__Gen_Wrap_2(this);
		}
		else
		{
			this.btn_.onClick.AddListener(new UnityAction(this.clcik));
		}
	}

	public void loadData(AsyncActivities asyncActive)
	{
		if (IFix.WrappersManagerImpl.IsPatched(23333))
		{
			IFix.WrappersManagerImpl.GetPatch(23333).__Gen_Wrap_7(this, asyncActive);
		}
		else
		{
			this.asyncActive_ = asyncActive;
			this.taskId_ = asyncActive.taskId;
			this.state_ = asyncActive.state;
			this.itemGroup = asyncActive.itemGroupStr;
			// The Recharge is rebuilt on every loadData, so the price and payment details follow
			// the task's current rechargeId.
			this.recharge_ = CCEntityFactory.create<Recharge>(asyncActive.rechargeId);
			Text componentInChildren = this.btn_.GetComponentInChildren<Text>();
			bool flag = this.state_ == ActiveState.complete;
			if (flag)
			{
				componentInChildren.text = "已领取";
				this.btn_.GetComponent<Image>().color = Color.black;
			}
			else
			{
				bool flag2 = this.state_ == ActiveState.getted;
				if (flag2)
				{
					componentInChildren.text = "领取";
					this.btn_.GetComponent<Image>().color = Color.white;
				}
				else
				{
					// Both remaining branches show the price. A reached level leaves the button
					// color as it was, while an unreached level, or any state other than cantGet,
					// turns it black.
					bool flag3 = this.state_ == ActiveState.cantGet && GM.current.playerClub.level >= this.asyncActive_.costCount;
					if (flag3)
					{
						componentInChildren.text = "￥" + this.recharge_.price;
					}
					else
					{
						componentInChildren.text = "￥" + this.recharge_.price;
						this.btn_.GetComponent<Image>().color = Color.black;
					}
				}
			}
			UIExtend.CCRemoveAllChildren(this.content_);
			// The count comes from the cached itemGroup, which is the same
			// asyncActive.itemGroupStr indexed inside the loop.
			for (int i = 0, num = this.itemGroup.groupItems.Length; i < num; i++)
			{
				CMM.current.ui.show<AccumulatedTop_UpItemGroupItem>(this.content_).loadData(asyncActive.itemGroupStr.groupItems[i]);
			}
			// costCount serves as the level requirement: it is shown as Lv.costCount here and
			// compared with playerClub.level in cantGetBtn_Click.
			this.strengthText_.text = string.Format("Lv.{0}", asyncActive.costCount);
		}
	}

	private void clcik()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23338))
		{
			IFix.WrappersManagerImpl.GetPatch(23338).__Gen_Wrap_2(this);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			// Only these three states lead anywhere; a click in any other state just plays the
			// sound.
			bool flag = this.state_ == ActiveState.getted;
			if (flag)
			{
				base.StartCoroutine(this.getBtn_Click());
			}
			else
			{
				bool flag2 = this.state_ == ActiveState.complete;
				if (flag2)
				{
					this.readyGetBtn_Click();
				}
				else
				{
					bool flag3 = this.state_ == ActiveState.cantGet;
					if (flag3)
					{
						this.cantGetBtn_Click();
					}
				}
			}
		}
	}

	private void cantGetBtn_Click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23347))
		{
			IFix.WrappersManagerImpl.GetPatch(23347).__Gen_Wrap_2(this);
		}
		else
		{
			// Example: with costCount 30 and level 25, a message appears and no request is sent;
			// at level 30 or more, IsCanPay runs.
			bool flag = GM.current.playerClub.level < this.asyncActive_.costCount;
			if (flag)
			{
				CMM.current.ui.showSingletonMessage(l.localize("未达到充值等级"), 1.5f);
			}
			else
			{
				CMM.current.playSoundEffect("Audio/hitButton");
				base.StartCoroutine(this.IsCanPay());
			}
		}
	}

	private IEnumerator IsCanPay()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23348))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23348).__Gen_Wrap_11(this);
		}
		return this.isCanPayRoutine();
	}

	private IEnumerator isCanPayRoutine()
	{
		IsCanPay canPayWrapper = new IsCanPay();
		yield return base.StartCoroutine(canPayWrapper.sync());
		if (canPayWrapper.hasServerError)
		{
			yield break;
		}
		canPayWrapper.syncToMemory();
		// An isCanPay of 1 shows ServerErrorBoard with paycode and no payment starts; any other
		// value goes on to SelectPayType.
		bool flag = canPayWrapper.isCanPay == 1;
		if (flag)
		{
			CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/", CMM.current.uiStay.gameObject.transform).setCode(canPayWrapper.paycode);
		}
		else
		{
			this.SelectPayType();
		}
	}

	private void readyGetBtn_Click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23346))
		{
			IFix.WrappersManagerImpl.GetPatch(23346).__Gen_Wrap_2(this);
		}
		else
		{
			CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"), 1.5f);
		}
	}

	private IEnumerator getBtn_Click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23339))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23339).__Gen_Wrap_11(this);
		}
		return this.getRewardRoutine();
	}

	private IEnumerator getRewardRoutine()
	{
		getLevelRechargeAwardsWrapper awardsWrapper = new getLevelRechargeAwardsWrapper();
		awardsWrapper.activityId = 26;
		awardsWrapper.taskId = this.taskId_;
		yield return base.StartCoroutine(awardsWrapper.sync());
		if (awardsWrapper.hasServerError)
		{
			yield break;
		}
		awardsWrapper.syncToMemory();
		// Marking the task complete before loadData redraws the button as claimed. The
		// confirmation then shows the cached itemGroup rather than data from the response.
		this.asyncActive_.state = ActiveState.complete;
		this.loadData(this.asyncActive_);
		RechargeGiftItemConfirm rechargeGiftItemConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>();
		yield return base.StartCoroutine(rechargeGiftItemConfirm.onLoadData(this.itemGroup));
	}

	protected void SelectPayType()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23352))
		{
			IFix.WrappersManagerImpl.GetPatch(23352).__Gen_Wrap_2(this);
		}
		else
		{
			base.StartCoroutine(this.OnRechargeDiamondItemClick());
		}
	}

	private void OnPay()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23364))
		{
			IFix.WrappersManagerImpl.GetPatch(23364).__Gen_Wrap_2(this);
		}
		else
		{
			base.StartCoroutine(this.OnRechargeDiamondItemClick());
		}
	}

	protected IEnumerator OnRechargeDiamondItemClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23353))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23353).__Gen_Wrap_11(this);
		}
		return this.paymentRoutine();
	}

	private IEnumerator paymentRoutine()
	{
		// The parent board is looked up here so OnPaySuccess can reload it later. The mask board
		// is created only on the first payment from this item and reused after that.
		this.levelRechargeBoard_ = UIExtend.CCFindInParents<LevelRechargeBoard>(base.transform);
		bool flag = this.paymentMaskBoard == null;
		if (flag)
		{
			this.paymentMaskBoard = CMM.current.ui.show<PaymentMaskBoard>(CMM.current.uiStay.gameObject.transform);
		}
		CMM.current.isPaying = true;
		// The success callback is reassigned on every payment attempt, before payment is called.
		this.paymentMaskBoard.OnPaySuccess = new Action(this.OnPaySuccess);
		// The recharge id is passed as a string, together with the memo and name, with
		// ExchangeType.GoldCard and two zero arguments.
		CMM.current.payment(this.recharge_, this.recharge_.id.ToString(), this.recharge_.memo, this.recharge_.name, ExchangeType.GoldCard, 0, 0);
		yield return new WaitForEndOfFrame();
	}

	private void OnPaySuccess()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23357))
		{
			IFix.WrappersManagerImpl.GetPatch(23357).__Gen_Wrap_2(this);
		}
		else
		{
			Debug.Log("RechargeGoldenAwardsBtnItem OnChargeSuccess : " + GM.current.playerClub.lastOurTransId);
			// levelRechargeBoard_ is only assigned in paymentRoutine, so this reload relies on a
			// payment having started from this item.
			this.levelRechargeBoard_.onload();
		}
	}

	[SerializeField]
	private RectTransform content_;

	[SerializeField]
	private Button btn_;

	[SerializeField]
	private Text strengthText_;

	private LevelRechargeBoard levelRechargeBoard_;

	private ActiveState state_;

	private int taskId_;

	private ItemGroup itemGroup;

	private AsyncActivities asyncActive_;

	private Recharge recharge_;

	private PaymentMaskBoard paymentMaskBoard;
}
