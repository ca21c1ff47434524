/*
 * Shows one day of the sign-in calendar and performs the sign-in when that day is due. loadData
 * uses the club's sign count to decide whether the day is signed, unsigned or due now. It then
 * sets the reward art from the clock's first group item and sets the VIP double mark. A tap on a
 * due day syncs with the server, updates memory, shows the reward and asks the parent SignBoard,
 * found in OnEnable, to rebuild. A tap on any other day opens an item tip.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SignItem : CCButtonClickBehaviour {

	[SerializeField]
	protected Text day_;
	[SerializeField]
	protected Text vipLevel_;
	[SerializeField]
	protected Image ok_;
	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Text count_;
	[SerializeField]
	protected GameObject needSignFX_;
	/// <summary>
	/// The clock this item shows; its first group item drives both the art and the tip.
	/// </summary>
	private SignClock signClock_;
	/// <summary>
	/// True only for the day due to be signed today; cleared after a successful sync.
	/// </summary>
	private bool needSign;
	private SignBoard signBoard_;
	[SerializeField]
	protected Image fetterImage_;

	[SerializeField]
	protected Image fetterIconImage_;

	public void loadData(SignClock signClock) {
		
		signClock_ = signClock;
		// The day of the month is the clock id's remainder: id 315 gives day 15.
		int day = signClock_.id % 100;
		int sk = GM.current.playerClub.signCount;

		if (GM.current.playerClub.needSignToday()) {
			// A day is due when today still needs signing and the day directly follows the days
			// already signed: with signCount 4, day 5 is due, and with count 0, day 1 is due.
			if (day == 1 && sk == 0 || sk == day - 1) {
				sk = day;
				needSign = true;
			}
		}
		if (needSign) {
			ok_.gameObject.SetActive (false);
			notSign ();
			needSignFX_.SetActive (true);
		} else {
			needSignFX_.SetActive (false);
			// Days beyond the count stay unsigned: with count 4, day 6 shows as not signed and day
			// 3 as signed.
			if (day > sk) {
				notSign ();
			} else {
				alreadySign ();
			}
		}
		day_.text = day.ToString();
		ClassType classType = signClock.itemGroup.firstGroupItem.type;
		if (classType == ClassType.Card) {
			// Card rewards hide the count and take the frame colour from the club's ability rating
			// for the card.
			Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == signClock.itemGroup.firstGroupItem.id);
			itemAvatar_.sprite = CMM.current.ui.createSprite(classType, card.resId);
			int quality = GM.current.playerClub.getCardFIFAAbility(card, true);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, quality);
			debirsAvatar_.gameObject.SetActive(false);
			count_.gameObject.SetActive (false);
		} else if(classType == ClassType.FetterLevelUpDebris){
			Item Debirs = CCEntityFactory.create (classType, signClock.itemGroup.firstGroupItem.id)as Item;
			itemAvatar_.sprite = CMM.current.ui.createSprite (classType, Debirs.resId);
			qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, Debirs.qualityId);
			debirsAvatar_.gameObject.SetActive (false);
			count_.text = signClock.itemGroup.firstGroupItem.number.ToString ();
			// fetterImage_ is null-checked; an id of 99999 keeps both fetter marks hidden.
			if (fetterImage_ != null) {
				fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(Debirs.qualityId);
				fetterImage_.gameObject.SetActive(Debirs.id != 99999);
				fetterIconImage_.gameObject.SetActive(Debirs.id != 99999);
			}
		}else{
			if (classType == ClassType.Money || classType == ClassType.Diamond || 
				    classType == ClassType.TacticsMoney) {
				itemAvatar_.sprite = CMM.current.ui.createSprite(classType);
				count_.text = signClock.itemGroup.firstGroupItem.number.ToString();
				debirsAvatar_.gameObject.SetActive(false);
			}
			else if (classType == ClassType.Armor || classType == ClassType.ArmorDebris || classType == ClassType.CardSoulStone ||
					classType == ClassType.ConsumeItem || classType == ClassType.ConsumeItemDebris || classType == ClassType.DesignScroll ||
				    classType == ClassType.DesignScrollDebris||classType == ClassType.FreeArmorDebris||
				    classType == ClassType.FreeArmorMaterial) {
				Item item = CCEntityFactory.create(classType, signClock.itemGroup.firstGroupItem.id) as Item;
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
				itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
				// The count shows only when the number is above 1.
				if (signClock.itemGroup.firstGroupItem.number > 1) {
					count_.text = signClock.itemGroup.firstGroupItem.number.ToString();
				} else {
					count_.text = "";
				}
				// Every CardSoulStone, including id 99999, gets the debris overlay here.
				if (classType == ClassType.ArmorDebris ||
				    classType == ClassType.CardSoulStone ||
				    classType == ClassType.ConsumeItemDebris ||
				    classType == ClassType.DesignScrollDebris||
				    classType == ClassType.FreeArmorDebris) {
					debirsAvatar_.gameObject.SetActive(true);
				} else {
					debirsAvatar_.gameObject.SetActive(false);
				}
			}
		}
		// The VIP badge appears only for doubled rewards with a VIP level above 0, and shows as V
		// plus that level.
		if (signClock.isDouble) {
			if (signClock.vipLevel > 0) {
				vipLevel_.transform.parent.gameObject.SetActive (true);
				vipLevel_.text = string.Format (l.localize ("V{0}"), signClock.vipLevel.ToString ());
			} else {
				vipLevel_.transform.parent.gameObject.SetActive (false);
			}
		} else {
			vipLevel_.transform.parent.gameObject.SetActive (false);
		}

	}

	protected override IEnumerator SyncClick() {
		if (needSign) {
			SignClockWrapper wrapper = new SignClockWrapper();

			yield return StartCoroutine (wrapper.sync ());
			// On a server error, needSign stays true, so another tap retries the sign-in.
			if (wrapper.hasServerError) {
				yield break;
			}
			needSign = false;

			wrapper.syncToMemory ();
			alreadySign ();
			CommonConfirmBoard recive = CMM.current.ui.show<CommonConfirmBoard>();
			StartCoroutine(recive.loadData(wrapper.itemGroup));
			// The board rebuilds every item, so each one reloads from the club's updated data.
			signBoard_.onDataChanged ();
		}
		else {
			CMM.current.ui.show<CommonTip>().loadData(signClock_.itemGroup.firstGroupItem.type, signClock_.itemGroup.firstGroupItem.id);
		}
	}

	void OnEnable() {

		// Refreshes the parent board reference and resets alpha: on the check mark when signed,
		// otherwise on the whole item.
		signBoard_ = this.CCFindInParents<SignBoard> ();
		if (ok_.gameObject.activeSelf) {
			ok_.transform.CCSetAllAlpha(1);
		}
		else {
			this.transform.CCSetAllAlpha(1);
		}
	}

	private  void alreadySign() {
		needSignFX_.SetActive (false);
		ok_.gameObject.SetActive(true);
		// OnEnable is reused here to reapply alpha after the check mark's state changes.
		OnEnable ();
	}

	private void notSign() {
		ok_.gameObject.SetActive(false);
		OnEnable ();
	}
}
