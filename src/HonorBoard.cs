/*
 * Main honor menu board. Each time it is enabled it fetches red-point notifications to toggle the
 * honor badge. Its buttons open the honor room (club level 3 and up), the official group, the
 * strategy board, or a share board. The share path requests the player's society club info from
 * the server, merges it with local club fields into an ArenaClub, and passes that to ShareBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class HonorBoard: CCMaskBehaviour {
	
	[SerializeField] Button showBtn_;
	[SerializeField] Button honorBtn_;
	[SerializeField] Button closeBtn_;
	[SerializeField] Button btnQQGroup_;
	[SerializeField] Button btnStrategy_;
	[SerializeField] GameObject honorRedImg_;
	
	void Start () {

		zhujiemian.current.play3DAnimator(5);

		showBtn_.onClick.AddListener(ShowClick);
		honorBtn_.onClick.AddListener(HonorClick);
		btnQQGroup_.onClick.AddListener(QQGroupClick);
		btnStrategy_.onClick.AddListener(StrategyClick);
	}

	void OnEnable()
	{
		// Runs on every enable, so the badge is refreshed each time the board is shown again, not
		// only on first open.
		StartCoroutine(redImageTip());
	}

	IEnumerator redImageTip()
	{
		var res = new RedPointNotifyWrapper ();
		yield return StartCoroutine (res.sync ());
		if(res.hasServerError)
		{
			yield break;
		}
		res.syncToMemory();
		// On a server error this line is skipped, so the badge keeps its previous state.
		honorRedImg_.SetActive(CCGlobalVariable.notifyHonor);
	}

	private void ShowClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(lineupClickValue());
	}

	private void HonorClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (GM.current.playerClub.level >= 3)
			CMM.current.ui.show<HonorRoomBoard>().onLoad(GM.current.playerClub.id);
		else
			CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到3级后开放此功能"), 1.5f); 
	}

	private void QQGroupClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Without a configured officialQQ, the click only plays the sound.
		if (GM.current.configData.officialQQ != null)
		{
			CCSDKManager.current.addQQGroup (GM.current.configData.officialQQ);
		}
	}

	private void StrategyClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<NewStrategyBoard>();
	}

	private int getLineupCardsAbillity(Card[] cards)
	{
		// Each card's ability is taken for its index in the current formation, summed and
		// multiplied by 7; cards worth 10, 20 and 30 give 420.
		return cards.Select((a, i) => a.getAbilityValueByFormation(GM.current.playerClub.lineup.formation, i)).Sum() * 7;
	}
	
	private IEnumerator lineupClickValue() {
		var res = new GetSocietyClubInfoByIdWrapper ();
		res.societyClubId = GM.current.playerClub.id;
		yield return StartCoroutine (res.sync ());
		if(res.hasServerError)
		{
			yield break;
		}
		
		res.syncToMemory();
		
		// ArenaClub combines local club identity fields with the server's lineup data, so
		// ShareBoard receives a single object.
		var cup = new ArenaClub ();
		cup.id = GM.current.playerClub.id;
		cup.borderId = GM.current.playerClub.borderId;
		cup.clubName = GM.current.playerClub.name;
		cup.badgeId = GM.current.playerClub.badgeId;
		cup.commonAttribute = res.commonAttribute;
		cup.tmpTotalCardList = res.tmpTotalCardList;

		cup.lineup = res.lineup;
		// Reads captainCardId through res.lineup, so the response must include a lineup.
		cup.captainCardId = res.lineup.captainCardId;
		cup.lineupGuest = res.lineupGuest;
		cup.lineupGuestCards = res.lineupGuestCards;

		cup.lineupCards = res.lineupCards;
		cup.clubAreaId = CMM.current.user.areaId;

		ShareBoard share = CMM.current.ui.show<ShareBoard> ();
		share.loadData(cup, res.lineupCards);
		share.setNameBg (GM.current.playerClub.qualifyRank);
		
		yield return new WaitForEndOfFrame ();	
	}
}
