/*
 * Shows one recommended club in a friend list. It builds a border avatar, fills name, level,
 * strength and a last-online label, and offers two server actions. loadData stores the AsyncFriend
 * that both button coroutines read, so it must run before either button is pressed. Adding sends a
 * friend apply request and hides the add button on success. Viewing fetches the club's lineup data
 * and opens a ShareBoard with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendRecommendItem : MonoBehaviour {
	//球队边框的位置
	[SerializeField]
	protected Transform clubBorderTrans_;
	//球队边框
	[SerializeField]
	protected GameObject clubBorder_ ;
	//球队名字
	[SerializeField]
	protected Text nameText_ ;
	//球队等级
	[SerializeField]
	protected Text clubLevelText_ ;
	//球队战力
	[SerializeField]
	protected Text strengthText_ ; 
	//在线时间
	[SerializeField]
	protected Text onlineTimeText_ ;
	//添加按钮
	[SerializeField]
	protected Button addButton_ ;
	//查看按钮
	[SerializeField]
	protected Button infoButton_ ; 


	//添加好友传入参数
	private AsyncFriend asyncFriend_;
	//按钮是否被点击
	private bool b_isClicked;


	void Start () {
		addButton_.onClick.AddListener(addButton_click);
		infoButton_.onClick.AddListener(infoButton_click);
	}
	//加载数据
	public void loadData(AsyncFriend asyncFriend)
	{
		asyncFriend_ = asyncFriend;
		//边框
		GameObject prefab = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (asyncFriend.borderId, asyncFriend.friendClubId, -99));
		clubBorder_ = Instantiate (prefab);
		clubBorder_.transform.SetParent (clubBorderTrans_.transform,false);

		BorderAvter borderAvter = clubBorder_.GetComponent<BorderAvter> ();

		borderAvter.load (asyncFriend.badgeId,MatchType.None,true,false,true);

		borderAvter.loadWorldRank (asyncFriend.friendClubId, -99);

		//加载球队名字
		nameText_.text = asyncFriend.clubName;
		//加载球队等级
		clubLevelText_.text = asyncFriend.clubLevel.ToString();
		//球队战力
		strengthText_.text = asyncFriend.strength.ToString();

		//在线时间
		if (GM.current.playerClub.serverCurrentTime != new DateTime(2010,1,1,1,1,1)) {
			var ourDate = new TimeSpan(asyncFriend.enterGameTime.Ticks);
			var currentServerTime = new TimeSpan (GM.current.playerClub.serverCurrentTime.Ticks);
			string dataString = null;
			// Duration makes the gap absolute. Within a day, up to 5 minutes shows "在线". While the
			// Hours part is at most 1 (up to 1h59m), it shows "刚刚". 3h20m shows "3小时". From 1 to 7
			// days it shows the day count with "天", and beyond that "1周以上".
			var timeSpan = ourDate.Subtract (currentServerTime).Duration ();
			if (timeSpan.Days < 1 ) {
				if (timeSpan.Hours <= 1 ) {
					if (timeSpan.TotalMinutes <= 5) {
						dataString = "在线";
					} else {
						dataString = "刚刚";
					}
				} else if (timeSpan.Hours > 1) {
					dataString = timeSpan.Hours.ToString ()+ "小时";
				}
			} else if (timeSpan.Days >= 1 && timeSpan.Days <= 7) {
				dataString = timeSpan.Days.ToString () +"天";
			} else if (timeSpan.Days > 7) {
				dataString = "1周以上";
			}
			onlineTimeText_.text = dataString;
		}

	}
	//添加按钮点击事件
	void addButton_click(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (addFriend ());
	}


	IEnumerator addFriend() {
		// b_isClicked ignores repeat taps while the request runs. It is cleared on server error so
		// the player can retry, and after success once the button is hidden.
		if (b_isClicked) {
			yield break;
		}
		b_isClicked = true;
		//申请加好友
		var addFriendApplyWrapper = new AddFriendApplyWrapper();
		addFriendApplyWrapper.applyClubId = asyncFriend_.friendClubId;
		yield return StartCoroutine(addFriendApplyWrapper.sync());
		if (addFriendApplyWrapper.hasServerError) {
			b_isClicked = false;
			yield break;
		}
		addFriendApplyWrapper.syncToMemory();
		addButton_.gameObject.SetActive(false);
		CMM.current.ui.showSingletonMessage(l.localize("等待对方同意"),1.5f);
		b_isClicked = false;
	}
	//查看详细信息
	void infoButton_click(){
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(lineupClickValue());
	}

	IEnumerator lineupClickValue(){
		var getSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper ();
		getSocietyClubInfoByIdWrapper.societyClubId = asyncFriend_.friendClubId; 
		yield return StartCoroutine(getSocietyClubInfoByIdWrapper.sync());
		if (getSocietyClubInfoByIdWrapper.hasServerError) {
			yield break;
		}
		getSocietyClubInfoByIdWrapper.syncToMemory ();
		// The club combines the stored friend's identity fields with the lineup and card data just
		// synced, and takes its area id from the current user.
		ArenaClub club = new ArenaClub ();
		club.id = asyncFriend_.friendClubId;
		club.borderId = asyncFriend_.borderId;
		club.clubName = asyncFriend_.clubName;
		club.badgeId = asyncFriend_.badgeId;
		club.commonAttribute = getSocietyClubInfoByIdWrapper.commonAttribute;
		club.tmpTotalCardList = getSocietyClubInfoByIdWrapper.tmpTotalCardList;//所有球员
		club.lineup = getSocietyClubInfoByIdWrapper.lineup;	
		club.lineupGuest = getSocietyClubInfoByIdWrapper.lineupGuest;
		club.lineupGuestCards = getSocietyClubInfoByIdWrapper.lineupGuestCards;
		club.lineupCards = getSocietyClubInfoByIdWrapper.lineupCards;
		club.clubAreaId = CMM.current.user.areaId;
		CMM.current.ui.show<ShareBoard> ().loadData (club,getSocietyClubInfoByIdWrapper.lineupCards);
	}


}
