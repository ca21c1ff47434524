/*
 * Shows a chat sender's club card (avatar, border, name, level and VIP) and handles the action
 * buttons on it. loadData stores the ChatData and fills the card from values taken from its expand
 * field. The lineup button later reads that stored data to fetch the club from the server and open
 * a share board. The box room, add friend, message and defriend buttons only show a localized
 * placeholder message, and report opens the report board.
 */
using UnityEngine; 
using UnityEngine.UI; 
using System.Collections;
using System.Collections.Generic;

public class ChatPlayerInfo : MonoBehaviour
{
	[SerializeField]
	Image border_ ;
	[SerializeField]
	Image avtar_ ;
	[SerializeField]
	Text nickName_ ;
	[SerializeField]
	Text level_ ;
	[SerializeField]
	Text vip_ ;

	[SerializeField]
	Button lineupButton_ ;
	[SerializeField]
	Button boxroomButton_ ;
	[SerializeField]
	Button addfriendButton_ ;
	[SerializeField]
	Button sendmessageButton_ ;
	[SerializeField]
	Button defriendButton_ ;
	[SerializeField]
	Button reportButton_ ;

	ChatData data_ ;

	void Start()
	{
		lineupButton_.onClick.AddListener(onLineupClick);
		boxroomButton_.onClick.AddListener(onBoxroomClick);
		addfriendButton_.onClick.AddListener(onAddfriendClick);
		sendmessageButton_.onClick.AddListener(onSendmessageClick);
		defriendButton_.onClick.AddListener(onDefriendClick);
		reportButton_.onClick.AddListener(onReportClick);
	}
	 

	void OnDestroy()
	{
		lineupButton_.onClick.RemoveListener(onLineupClick);
		boxroomButton_.onClick.RemoveListener(onBoxroomClick);
		addfriendButton_.onClick.RemoveListener(onAddfriendClick);
		sendmessageButton_.onClick.RemoveListener(onSendmessageClick);
		defriendButton_.onClick.RemoveListener(onDefriendClick);
		reportButton_.onClick.RemoveListener(onReportClick);


	}

	void onLineupClick(){
		CMM.current.playSoundEffect("Audio/hitButton");

		// Runs as a coroutine because the club request is awaited across frames.
		StartCoroutine(onLineupButtonClick());
	}

	void onBoxroomClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		 CMM.current.ui.showSingletonMessage(l.localize("敬请期待!"), 1.5f);
	}
	void onAddfriendClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		 
		CMM.current.ui.showSingletonMessage(l.localize("敬请期待!"), 1.5f);
	}
	void onSendmessageClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		
		CMM.current.ui.showSingletonMessage(l.localize("敬请期待!"), 1.5f);
	}
	void onDefriendClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		
		CMM.current.ui.showSingletonMessage(l.localize("敬请期待!"), 1.5f);
	}
	void onReportClick(){

		CMM.current.ui.showScale<ChatReportBoard>();
	}

	protected IEnumerator onLineupButtonClick( ){
		CMM.current.playSoundEffect("Audio/hitButton");
		//查询出球会的相关信息
		string societyClubId = GM.current.playerClub.getClubId(data_.expand);
		GetSocietyClubInfoByIdWrapper getClub = new GetSocietyClubInfoByIdWrapper();
		getClub.societyClubId = System.Convert.ToInt32(societyClubId);
		yield return StartCoroutine( getClub.sync() );
		// On a server error nothing is shown and the coroutine ends.
		if(getClub.hasServerError){
			yield break;
		}
		getClub.syncToMemory();  
		// The team combines the club id, border, name and badge parsed from the chat data with the
		// attributes and lineups fetched from the server.
		ArenaClub team = new ArenaClub();
		team.id = System.Convert.ToInt32(societyClubId);
		team.borderId = System.Convert.ToInt32(GM.current.playerClub.getClubBorderId(data_.expand));;
		team.clubName = GM.current.playerClub.getClubNmae(data_.expand);
		team.badgeId = System.Convert.ToInt32(GM.current.playerClub.getClubBadgeId(data_.expand));
		 //总属性
		team.commonAttribute = getClub.commonAttribute;
		//1队阵容卡牌
		team.tmpTotalCardList = getClub.tmpTotalCardList;
		team.lineup =  getClub.lineup;
		//2队阵容卡牌
		team.lineupGuest = getClub.lineupGuest;
		//2队 阵容arrayList顺序为player->team2
		team.lineupGuestCards = getClub.lineupGuestCards;

		team.lineupCards = getClub.lineupCards;
		//添加玩家区服
		team.clubAreaId = CMM.current.user.areaId;
		ShareBoard board = CMM.current.ui.show<ShareBoard>();
		board.loadData(team,getClub.lineupCards);

		yield return new WaitForEndOfFrame();

	}

	public void loadData(ChatData data ){
		// data_ is stored before the null check, so the lineup button can still read it even when
		// the card was not filled.
		data_ = data;
		if(GM.current.playerClub == null || CMM.current.ui == null ){
			return;
		}
		vip_.text = string.Format( "VIP.{0}",GM.current.playerClub.getClubVIPLevel(data.expand));
		level_.text = string.Format( "LV.{0}",GM.current.playerClub.getClubLevel(data.expand));
		nickName_.text	= string.Format( "{0}",GM.current.playerClub.getClubNmae(data.expand) );

		// int.Parse throws if the extracted border or badge id is not numeric.
		int borderId = int.Parse(GM.current.playerClub.getClubBorderId(data.expand));
		border_.sprite = CMM.current.ui.createSprite<Border>(borderId);

		ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(int.Parse(GM.current.playerClub.getClubBadgeId(data.expand)));
		// The avatar sprite comes from the logo entity's resource type and id, not directly from
		// the badge id.
		avtar_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType,logo.resId); 
	}
	 

 

}
