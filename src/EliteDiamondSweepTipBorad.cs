/*
 * Confirmation dialog for sweeping an elite career stage. loadData records the count and stage,
 * works out how many sweeps the player's sweep items don't cover, and sets the prompt. The confirm
 * button runs mopupGameClick, which gates on money, energy, count and VIP level or three stars,
 * then starts the mopupGame coroutine. That coroutine syncs with the server, shows rewards,
 * refreshes match info and closes the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EliteDiamondSweepTipBorad : CCMaskBehaviour {
	[SerializeField] protected Text titleText_;
	[SerializeField] protected Button confirmButton_;

	int sweepTimes_;
	EliteCareerSmall careerSmall_;
	MatchType matchType_;
	int needConsumeDiamondsNumber_;
	/// <summary>
	/// Sweeps not covered by sweep items; each costs 500 money in the checks below.
	/// </summary>
	int tmpCount_;

	void Awake(){
		confirmButton_.onClick.AddListener(mopupGameClick);
	}

	public void loadData(int sweepTimes,EliteCareerSmall careerSmall){
		sweepTimes_ = sweepTimes;
		careerSmall_ = careerSmall;
		matchType_ = MatchType.EliteCarrer;
		if(GM.current.playerClub.mopupItemCount() < sweepTimes){
			needConsumeDiamondsNumber_ = sweepTimes - GM.current.playerClub.mopupItemCount();
			titleText_.text = string.Format(l.localize("扫荡券不足，进行扫荡需花费{0}金币.是否继续？"), needConsumeDiamondsNumber_ * 500);
		} else {
			needConsumeDiamondsNumber_ = 0;
			titleText_.text = string.Format(l.localize("进行扫荡需消耗{0}张扫荡券.是否继续？"), sweepTimes);
		}

		// Example: 5 sweeps with 2 items gives tmpCount_ 3 and a cost of 1500; with no items it
		// stays at the full sweep count, and enough items sets it to 0.
		tmpCount_ = sweepTimes;
		if(GM.current.playerClub.mopupItemCount() > 0) {
			if(GM.current.playerClub.mopupItemCount() >= tmpCount_) {
				tmpCount_ = 0;
				return;
			}
			tmpCount_ = sweepTimes - GM.current.playerClub.mopupItemCount();
			if(tmpCount_ * 500 > GM.current.playerClub.money) {
				titleText_.text = string.Format(l.localize("进行扫荡需花费{0}金币.金币不足"), (tmpCount_ * 500));
				confirmButton_.GetComponentInChildren<Text>().text = "购 买";
			}
		}
	}

	protected void mopupGameClick() {
		int staminer = 0;
		// A money shortage opens the exchange board before energy is checked, so the later money
		// check only repeats it.
		if(tmpCount_ * 500 > GM.current.playerClub.money) {
			CMM.current.ui.show<MoneyExchangeBoard>();
			return;
		}

		if(matchType_ == MatchType.EliteCarrer) {
			EliteCareerSmall[] data = CCEntityFactory.createBySource<EliteCareerSmall>();
			int small_id = careerSmall_.id;
			// An id at or past the table length falls back to the previous index.
			if(data.Length <= careerSmall_.id) {
				small_id = careerSmall_.id - 1;
			}
			staminer = data[small_id].consumeEnergy * sweepTimes_;
		}

		if(GM.current.playerClub.energy < staminer) {
			CMM.current.ui.show<EnergyExchangeBoard>();
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		if(sweepTimes_ <= 0) {
			CMM.current.ui.showSingletonMessage(l.localize("挑战次数不足"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		if(tmpCount_ * 500 > GM.current.playerClub.money) {
			CMM.current.ui.show<MoneyExchangeBoard>();
			transform.CCClose(true);
			return;
		}
		if(GM.current.playerClub.vipLevel >= 1 || careerSmall_.getStars()==3) {
			StartCoroutine(mopupGame());
		}
		else{
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "VIP等级达到1级开放此功能！前往充值？");
			CMM.current.playSoundEffect("Audio/waringEffect");
		}
	}

	protected IEnumerator mopupGame() {
		SweepMatchWrapper sweepMatch=new SweepMatchWrapper();
		sweepMatch.sweepCount = sweepTimes_;
		sweepMatch.matchSmallId = careerSmall_.id;
		sweepMatch.matchType = MatchType.EliteCarrer;
		yield return StartCoroutine(sweepMatch.sync());
		// On a server error the coroutine stops and the dialog stays open.
		if(sweepMatch.hasServerError) {
			yield break;
		}
		GM.current.setDelivery<SweepMatchWrapper>(sweepMatch);
		CMM.current.ui.show<SweepReward>().loadData(sweepTimes_);

		if(matchType_ == MatchType.EliteCarrer) {
			EliteCareerMatchInfoWrapper eliteCarrerMatchInfo=new EliteCareerMatchInfoWrapper();
			eliteCarrerMatchInfo.matchType=(int)MatchType.EliteCarrer;
			yield return StartCoroutine(eliteCarrerMatchInfo.sync());
			if(eliteCarrerMatchInfo.hasServerError) {
				yield break;
			}
			eliteCarrerMatchInfo.syncToMemory();
			eliteCarrerMatchInfo=null;
		}

		EliteCarrerSmallMatchBoard eliteMatch = transform.CCFindInParents<EliteCarrerSmallMatchBoard>();
		if(eliteMatch!=null) eliteMatch.reloadRemainingNum();

		// Waits a frame after the reward board is shown before closing.
		yield return new WaitForEndOfFrame();
		transform.CCClose(true);
	}
}
