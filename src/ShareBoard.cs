/*
 * Shows another club's profile card: its 3D lineup, VIP and club level, name, border and badge,
 * league grade, server, society and optional secretary model, plus buttons for lineup, trophies,
 * mail, friend request, gifting and sharing. Callers fill it through loadData or
 * loadDataFromGuildMatch; both store the club and cards, then run loadPosesData and start server
 * lookups as coroutines that later adjust the name-rank badge and the add-friend button. The
 * particle bounds captured when the border loads are handed back to the border particle systems in
 * OnDestroy. Sharing is a two-step toggle: shareButton_click hides the chrome and shows the logo,
 * and waitForScreenShot restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class ShareBoard : CCMaskBehaviour {
	/// <summary>
	/// 玩家三维头像
	/// </summary>
	
	[SerializeField]
	private Share3D  share3D_;
	
	/// <summary>
	/// VIP等级
	/// </summary>
	[SerializeField]
	private Text     vip_;

	
	/// <summary>
	/// 玩家等级
	/// </summary>
	[SerializeField]
	private Text     lv_;
	
	/// <summary>
	/// 玩家姓名
	/// </summary>
	[SerializeField]
	private Text     name_;
	
	[SerializeField]
	private Image[] namebg_;

	[SerializeField]
	protected Transform clubBorderTrans_;
	
	[SerializeField]
	protected GameObject clubBorder_;

	[SerializeField]
	protected Text        societyName_;
	
	[SerializeField]
	protected Text        supportName_;
	
	[SerializeField]
	protected Text        abilityText_;
	
	[SerializeField]
	protected Text        serverText_;
	
	/// <summary>
	/// 玩家联赛等级
	/// </summary>
	[SerializeField]
	protected Text        leagueLevel_;
		
	[SerializeField]
	protected Transform   role3D;
		
	[SerializeField]
	protected Button      lineupButton_;
		
	[SerializeField]
	protected Button      cupsRoomButton_;
		
	[SerializeField]
	protected Button      mailButton_;
	
	[SerializeField]
	protected Button      addFriendButton_;

	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	public MeshRenderer backgroundMeshRender_;
	
	[SerializeField]
	protected GameObject[] backgroundAnimators_;
	
	/// <summary>
	/// 分享按钮
	/// </summary>
	[SerializeField]
	protected Button shareButton_;
	
	[SerializeField]
	protected Button giveButton_;

	/// <summary>
	/// 返回按钮
	/// </summary>
	[SerializeField]
	protected GameObject backButton_;
	
	[SerializeField]
	protected Image logoImage_;
	/// <summary>
	/// 当前玩家数据
	/// </summary>
	private ArenaClub clubData_;
	
	/// <summary>
	/// 阵容数据
	/// </summary>
	private Card[] cards_;
	
	/// <summary>
	/// Background textures chosen by SetImgBg; index 0 is the default and indexes 1 to 3 belong to
	/// border ids 31 to 33.
	/// </summary>
	[SerializeField]
	protected Texture2D[] texture_;
	
	//阵容是否展示秘书
	private bool notShowSecretary;
	//保存粒子
	private SetParticlesSystems[] particlesSystems;
	
	/// <summary>
	/// Particle bounds read in SaveParticle and passed back to border particle systems in
	/// OnDestroy.
	/// </summary>
	private float minX;
	private float minY;
	private float maxX;
	private float maxY;
	
	
	/// <summary>
	/// Set to true by IECheckID when the club is found in the friend list; nothing here resets it
	/// to false.
	/// </summary>
	private bool idFriend_;
	
	/// <summary>
	/// Guards addFriend so a second tap while a request is pending does nothing.
	/// </summary>
	private bool b_isClicked;
	
	/// <summary>
	/// 设置元素
	/// </summary>
	private void Awake() {
		
		// The logo stays hidden until the share button is pressed.
		logoImage_.gameObject.SetActive(false);
		// 添加按钮监听
		lineupButton_.onClick
					 .AddListener(lineupButton_click);
		cupsRoomButton_.onClick
					   .AddListener(cupsRoomButton_click);
		mailButton_.onClick.AddListener(mailButton_Click);
		addFriendButton_.onClick.AddListener(addFriendButton_Clcik);
		shareButton_.onClick.AddListener(shareButton_click);
		giveButton_.onClick.AddListener(giveButton_click);
		backButton_.GetComponent<Button>().onClick.AddListener(backButton_Click);
		
		// 初始化动画物件状态
		for(int i = 0, length = backgroundAnimators_.Length; i < length; ++i) {
			// Background animation objects start inactive; nothing here turns them back on.
			backgroundAnimators_[i].gameObject
								   .SetActive(false);
		}
	}
	
	/// <summary>
	/// Maps the league index to a letter: 0 to 5 give E, D, C, B, A, S, and any other value keeps
	/// the default E.
	/// </summary>
	private string leagueLevel(int levelIndex)
	{
		string result = "E";
		if(levelIndex == 0)
		{
			result = "E";
		}
		if(levelIndex == 1)
		{
			result = "D";
		}
		if(levelIndex == 2)
		{
			result = "C";
		}
		if(levelIndex == 3)
		{
			result = "B";
		}
		if(levelIndex == 4)
		{
			result = "A";
		}
		if(levelIndex ==5)
		{
			result = "S";
		}
		return result;
	}
	
	/// <summary>
	/// Fills the visible club details and the give-button state; the server argument is only a
	/// fallback for the server label.
	/// </summary>
	private void loadPosesData( Card[] cards, TeamData teamData, ArenaClub clubData, string server = "" ) {
		shareButton_.gameObject.SetActive( false);
		// Area ids of 1000000 or more are replaced with -99 on the passed club object itself,
		// which the give-button checks below then test for.
		if( clubData.clubAreaId >= 1000000 ) {
			clubData.clubAreaId = -99;
		}
		
		// With cross-area gifting on, any other club outside area -99 can be gifted; otherwise
		// only another club in the user's own area.
		if( CCGlobalVariable.activeOpenCrossGiveWeekMonthCard ) {
			if( clubData.id != GM.current.playerClub.id && clubData.clubAreaId != -99 ) {
				giveButton_.gameObject.SetActive( true );
			} else {
				giveButton_.gameObject.SetActive( false );
			}
		} else {
			if( clubData.id != GM.current.playerClub.id && clubData.clubAreaId == CMM.current.user.areaId ) {
				giveButton_.gameObject.SetActive( true );
			} else {
				giveButton_.gameObject.SetActive( false );
			}
		}
		
		share3D_.setInfo(cards, teamData);
		
		vip_.text = clubData.commonAttribute.vipLevel.ToString();
		lv_.text  = string.Format( "{0}", clubData.commonAttribute.clubLevel );
		name_.text = string.Format( "{0}", clubData.clubName );
		
		// Without a player club or UI, loading stops here, so the border, league grade, server,
		// friend state, secretary and society are left as set in the editor.
		if( GM.current.playerClub == null
		    || CMM.current.ui == null ) {
			return;
		}
		// Border ids below 25 are raised to 25, so the league index below is never negative; for
		// example border 27 gives index 2, shown as "C".
		if( clubData.borderId < 25 ) {
			clubData.borderId = 25;
		} 
		// The player club chooses the border prefab id from the raw border id, club id and area
		// id, and the same id later picks the background.
		int borderId = GM.current.playerClub.GetBorderId(clubData.borderId, clubData.id, clubData.clubAreaId);
		string str = "Prefabs/Border/"+borderId;
		GameObject borderPrefab =ZalsaRexManager.loadAsset<GameObject>(str);
		clubBorder_ = Instantiate( borderPrefab );
		clubBorder_.transform.SetParent(clubBorderTrans_.transform,false);
		// Reads the bounds from the particle systems, which now include those under the new
		// border.
		SaveParticle ();
		BorderAvter info = clubBorder_.GetComponent<BorderAvter>();
		info.load( clubData.badgeId, MatchType.None, false, true, true );
		info.loadWorldRank( clubData.id, clubData.clubAreaId );
		SetImgBg(borderId);
		
		abilityText_.text = clubData.lineup.strength.ToString();
		
		leagueLevel_.text = leagueLevel(clubData.borderId-25);
		
		// A non-empty area name on the club overrides the server string passed in; the label is
		// hidden when both are empty.
		if( clubData.clubAreaName != "" ) {
			server = clubData.clubAreaName;
		}
		serverText_.gameObject.SetActive( server != "" );
		if( server != "" ) {
			serverText_.text = server;
		}
		// If the club is already in the cached friend list, the add-friend button is hidden at
		// once, before the server check in GetIsFriend returns.
		if( GM.current.playerClub.friends != null ) {
			for( int i = 0; i < GM.current.playerClub.friends.Length; ++i ) {
				var friend = GM.current.playerClub.friends[i];
				if( clubData.id == friend.friendClubId ) {
					addFriendButton_.gameObject.SetActive( false );
					break;
				}
			}
		}
		if( GM.current.playerClub.CanLoadAssistantJerseyModelById(clubData.commonAttribute.secretaryClothId, clubData.commonAttribute.secretaryFashionClothId) ) {
			
			AssistantJersey item = GM.current.playerClub.GetWearAssistantJerseyById(clubData.commonAttribute.secretaryClothId, clubData.commonAttribute.secretaryFashionClothId, clubData.commonAttribute.clothesState);
			if (item!=null) {
				string path = "Prefabs/DressingGirl/" + item.modelName;
				str = "";
				str = item.modelName + "(Clone)";
				// The pool key is the model name plus "(Clone)", with the prefab path used for
				// loading; every child is moved to the "3D" layer so the 3D camera renders it.
				GameObject girl = GM.current.objectPool.pop(str, path, role3D.transform);
				girl.layer = LayerMask.NameToLayer("3D");
				Transform[] trans = girl.GetComponentsInChildren<Transform>();
				foreach (Transform obje in trans) {
					obje.gameObject.layer = LayerMask.NameToLayer("3D");
				} 
				if (girl != null) {
					girl.GetComponent<girlClothChose>().changeCloth(item, 0);
				}
			}
		}	
		// Only a positive society id shows the society name; otherwise both the society and
		// support labels show "无".
		if (clubData.commonAttribute.societyId>0) {
			societyName_.text = clubData.commonAttribute.societyName;
		}
		else {
			societyName_.text = "无";
			supportName_.text = "无";
		}
	}
	/// <summary>
	/// Each pass of the loop overwrites the four bounds, so the values kept are those of the last
	/// component found.
	/// </summary>
	private void SaveParticle() {
		this.particlesSystems = base.transform.GetComponentsInChildren<SetParticlesSystems>();
		for(int i=0,len=particlesSystems.Length;i<len;i++)
		{
			minX = particlesSystems [i].getMinX ();
			minY = particlesSystems [i].getMinY ();
			maxX = particlesSystems [i].getMaxX ();
			maxY = particlesSystems [i].getMaxY ();
		}

	}
	
	/// <summary>
	/// Only systems flagged as border get the stored bounds; nothing is done if SaveParticle never
	/// ran.
	/// </summary>
	void OnDestroy()
	{
		if (particlesSystems == null) {
			return;
		}
		for(int i=0,len=particlesSystems.Length;i<len;++i)
		{
			if(particlesSystems[i].isBorder){
				particlesSystems[i].loadData (minX,minY,maxX,maxY);
			}
		}
	}
	/// <summary>
	/// Border ids 31, 32 and 33 select texture_[1], [2] and [3]; for example 32 gives texture_[2],
	/// and every other id uses texture_[0]. Only the first material of the background is changed.
	/// </summary>
	public void SetImgBg(int borderId){
		Texture2D	texture = texture_[0];
		if(borderId>30&&borderId<34){
			texture = texture_[borderId-30];
		}
		backgroundMeshRender_.materials [0].mainTexture = texture;
	}

	/// <summary>
	/// Mail and add-friend stay hidden for the player's own club; the rank lookup runs only for ids
	/// above 0.
	/// </summary>
	public void loadData(ArenaClub clubData, Card[] cards)
	{
		// 切换到自己的时候，需要隐藏的按钮
		if (clubData.id == GM.current.playerClub.id){
			mailButton_.gameObject.SetActive(false);
			addFriendButton_.gameObject.SetActive(false);
		}

		// Builds the TeamData for the 3D lineup from the club's jersey, starting card ids and
		// captain.
		TeamData teamData = new TeamData();
		teamData.jerseyId = clubData.commonAttribute.jerseyId;
		teamData.lineup = new Lineup();
		teamData.lineup.cardStartingIds = clubData.cardStartingIds;
		teamData.lineup.captainCardId = clubData.captainCardId;
		clubData_ = clubData;
		cards_ = cards;

		loadPosesData(cards, teamData, clubData, "");
		if(clubData_.id > 0 )
		StartCoroutine( SetRankImg() );
		rushCupIcon( clubData.commonAttribute.cupIconId );
		// Runs after loadPosesData, so a server result of 0 can still hide the add-friend button
		// that loadPosesData left visible.
		StartCoroutine(GetIsFriend());

	}
	
	public void rushCupIcon( int cupIconId ) {
		if( cupIconId != 0 ) {
			HonorRoom honorRoomData = CCEntityFactory.create<HonorRoom>( cupIconId );
			cupsRoomButton_.GetComponent<Image>().sprite = CMM.current.ui.createSprite<HonorCup>(honorRoomData.resId);
		}
	}

	public void closeHonorRoom() {
		cupsRoomButton_.gameObject.SetActive( false );
	}
	/// <summary>
	/// Same setup as loadData; isServer skips the rank lookup, and the trophy, add-friend and mail
	/// buttons are always hidden afterwards.
	/// </summary>
	public void loadDataFromGuildMatch(ArenaClub clubData, Card[] cards, string server,bool isServer=false) {
		TeamData teamData = new TeamData();
		teamData.jerseyId = clubData.commonAttribute.jerseyId;
		teamData.lineup = new Lineup();
		teamData.lineup.cardStartingIds = clubData.cardStartingIds;
		teamData.lineup.captainCardId = clubData.captainCardId;
		clubData_ = clubData;
		cards_ = cards;
		loadPosesData(cards, teamData, clubData, server);
		if(clubData_.id > 0 && !isServer)
		StartCoroutine( SetRankImg() );
		cupsRoomButton_.gameObject.SetActive( false );// 联赛比赛结束时阵容信息这里没有获得球队奖杯分享
		addFriendButton_.gameObject.SetActive(false);
		mailButton_.gameObject.SetActive(false);
	}
	
	public void NotShowSecretary() {
		notShowSecretary = true;
	}

	/// <summary>
	/// On a server error the button is left as it is; a result of 0 hides it.
	/// </summary>
	IEnumerator GetIsFriend()
	{
		GetIsFrinend isFriend = new GetIsFrinend();

		isFriend.clubId = GM.current.playerClub.id;
		isFriend.friendClubId = clubData_.id;
		yield return StartCoroutine(isFriend.sync());
		if(isFriend.hasServerError)
		{
			yield break;
		}
		if (isFriend.result==0) {
			addFriendButton_.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only ranks below 4 are passed on, and setNameBg acts only on ranks 1 to 3, so rank 2 turns
	/// on namebg_[1].
	/// </summary>
	IEnumerator SetRankImg() {
		GetWorldRankById info = new GetWorldRankById();
		info.clubId = clubData_.id;

		yield return StartCoroutine(info.sync());
		
		if (info.hasServerError)
			yield break;
		if (info.worldRank<4) {
			setNameBg(info.worldRank);	
		}
	}
	
	/// <summary>
	/// When the secretary is hidden the handler does nothing; otherwise the game card list is
	/// pointed back at totalCards if it differs.
	/// </summary>
	private void backButton_Click(){
		if (notShowSecretary) {
			return;
		}
		if(GM.current.playerClub.gameTotalCardList != GM.current.playerClub.totalCards)
		{
			GM.current.playerClub.gameTotalCardList = GM.current.playerClub.totalCards;
		}
	}	
	
	/// <summary>
	/// 排行榜前三名添加标签角标
	/// </summary>
	public void setNameBg(int rank) {
		if (rank>0&&rank<4) {
			namebg_[rank-1].gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Lineup按钮
	/// </summary>
	private void lineupButton_click() {
		CMM.current.ui.show<RankLineupBoard>().loadData(clubData_, cards_,notShowSecretary);
	}
	
	/// <summary>
	/// Cup按钮 
	/// </summary>
	private void cupsRoomButton_click() {
		
		CMM.current.playSoundEffect("Audio/hitButton");
		HonorRoomBoard board = CMM.current.ui.show<HonorRoomBoard>();
		board.onLoad(clubData_.id);
		board.onLoadShareBoard(this);
	}
	
	/// <summary>
	/// 邮箱按钮
	/// </summary>
	private void mailButton_Click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(IeSend());
		
	}
	
	
	/// <summary>
	/// Waits for IECheckID to refresh the friend list before deciding; a server error there leaves
	/// idFriend_ unchanged, so the "add friend first" message shows unless an earlier check
	/// succeeded.
	/// </summary>
	IEnumerator IeSend(){
		yield return StartCoroutine(IECheckID());
		if (idFriend_) {
			SysSendMailItem board=CMM.current.ui.show<SysSendMailItem>();
			MailItem item=new MailItem();
			item.badgeId=clubData_.badgeId;
			item.borderId=clubData_.borderId;
			item.clubId=clubData_.id;
			item.clubName=clubData_.clubName;
			board.onLoad(item);
		}
		else
		{
			CMM.current.ui.showSingletonMessage(l.localize("添加好友后可以发送邮件！"),1.5f);
		}
		
	}
	
	IEnumerator IECheckID()
	{
		GetFriendsWrapper wrapper = new GetFriendsWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) {
			yield break;
		}
		// The fetched list is written into memory before being searched for this club.
		wrapper.syncToMemory();
		for(int i=0;i<wrapper.friends.Length;++i)
		{
			if (clubData_.id==wrapper.friends[i].friendClubId) {
				idFriend_=true;
				break;
			}
		}
	}

	//增加好友
	private void addFriendButton_Clcik()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(addFriend());
	}
	/// <summary>
	/// The flag is cleared on both the error and success paths, so a failed request can be retried.
	/// </summary>
	IEnumerator addFriend()
	{
		if (b_isClicked) {
			yield break;
		}
		b_isClicked = true;
		AddFriendApplyWrapper friend=new AddFriendApplyWrapper();
		friend.applyClubId=clubData_.id;
		yield return StartCoroutine(friend.sync());
		if (friend.hasServerError) {
			b_isClicked=false;
			yield break;
		}
		friend.syncToMemory();
		addFriendButton_.gameObject.SetActive(false);
		CMM.current.ui.showSingletonMessage(l.localize("等待对方同意"), 1.5f);
		b_isClicked=false;
	}


	//分享按钮
	private void shareButton_click()
	{
		// Prepares the board for a screenshot: logo on, share and back buttons off.
		if(!logoImage_.gameObject.activeSelf){
			logoImage_.gameObject.SetActive(true);
		}
		if (shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(false);
		}
		if (backButton_.gameObject.activeSelf) {
			backButton_.gameObject.SetActive(false);
		}
	}

	void giveButton_click()
	{
		// Sends the target club id and area id to the gifting board.
		CMM.current.ui.show<GiveDiamondBoard>().loadData( clubData_.id, clubData_.clubAreaId );
	}
	/// <summary>
	/// Waits 0.2 s, shows a "preparing to share" message, waits 1.5 s more, then undoes
	/// shareButton_click and opens the share-target board.
	/// </summary>
	IEnumerator waitForScreenShot()
	{
		yield return new WaitForSeconds(0.2f);
		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
		yield return new WaitForSeconds(1.5f);
		if(!shareButton_.gameObject.activeSelf){
			shareButton_.gameObject.SetActive(true);
		}
		if (!backButton_.gameObject.activeSelf) {
			backButton_.gameObject.SetActive(true);
		}
		if(logoImage_.gameObject.activeSelf){
			logoImage_.gameObject.SetActive(false);
		}
		CMM.current.ui.show<ShareChooseSceneBoard>();
	}
}
