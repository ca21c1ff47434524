/*
 * Fills one row of a qualifying match-report list from a QualifyMeterClub and handles the row's
 * three buttons. load must run before any button is pressed, because every handler reads the
 * qualifyMeterClub and homeoraway values it stores. ResultBtn fetches and opens the detailed match
 * report. RankingBtn starts a revenge challenge. IconBtn opens the opponent's team view. The
 * ranking and icon handlers share one time_ stamp, so a press on either blocks both for half a
 * second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class QualifyingBattleReportCell : CCMaskBehaviour {
	[SerializeField]
	protected Image Bgimage;
	[SerializeField]
	protected RectTransform  clubBorderTrans;
	[SerializeField]
	protected GameObject clubBorder;
	[SerializeField]
	protected Text ClubName;
	[SerializeField]
	protected Text ClubCombat;
	[SerializeField]
	protected Button IconBtn;
	[SerializeField]
	protected Button ResultBtn;
	[SerializeField]
	protected Button RankingBtn;
	[SerializeField]
	protected Text  HostAndGuest;
	[SerializeField]
	protected Image UpAndDownImg;
	[SerializeField]
	protected Text UpAndDownTxt;
	[SerializeField]
	protected Text  WinAndDefeat;
	[SerializeField]
	protected Image   isWinImg;
	[SerializeField]
	protected Image[] img;
	[SerializeField]
	protected Text scoreText;
	[SerializeField]
	protected Text rangkingbtn;
	[SerializeField]
	protected  Text daytimeText;
	private QualifyMeterClub qualifyMeterClub;
	private int homeoraway ;

	/// <summary>
	/// Starting time_ at -0.5 lets the first ranking or icon click pass the 0.5 s guard even when
	/// Time.time is still 0.
	/// </summary>
	private void Start(){
		ResultBtn.onClick.AddListener (Resultclick);
		RankingBtn.onClick.AddListener (click);
		IconBtn.onClick.AddListener (showEnemyInfoClick);
		time_ = -0.5f;
	}
	public  void  load(QualifyMeterClub clud){
		this.qualifyMeterClub = clud;
		ClubName.text = clud.clubName;
		ClubCombat.text = clud.strength.ToString ();
		// Instantiates the opponent's border prefab under clubBorderTrans, keeping local layout
		// (worldPositionStays false), then fills in its badge and world rank.
		GameObject border = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId,clud.clubID,-99));
		this.clubBorder = GameObject.Instantiate(border);
		this.clubBorder.transform.SetParent(clubBorderTrans.transform,false);
		BorderAvter borderAvter = this.clubBorder.GetComponent<BorderAvter>();
		borderAvter.load(clud.badgeId, MatchType.None, false,true,true);
		borderAvter.loadWorldRank(clud.clubID, -99);
		borderAvter.changImg(0.75f, 1.2f);
		// Year, month and day are joined with dots and no zero padding, so single-digit months and
		// days show as one digit.
		daytimeText.text=  clud.ctime.Year+"."+clud.ctime.Month+"."+clud.ctime.Day;
		// homeoraway is 0 when the player is the home club and 1 otherwise; the detail report
		// later casts it to LeagueState.
		if (clud.homeClubID==GM.current.playerClub.id){     //自己等于主队
			homeoraway = 0;
			// A negative ourGoal marks a match still in progress: the score shows "--:--" and the
			// board's lockinfo is set to 1 here, or 2 on the away side.
			if(clud.ourGoal<0){      //正在挑战
				SetData (img [0], false, "挑战中", "",true,"主");
				UpAndDownImg.gameObject.SetActive (false);
				scoreText.text = "--:--";
				QualifyingBoard.Instance.lockinfo=1;
			} else {
				scoreText.text = clud.ourGoal+":"+clud.enemyGoal;
				if(clud.ourGoal>clud.enemyGoal ){    //  胜利
					string udtxt = "+";
					// The shown gain is ourRanking minus enemyRanking, clamped to "+0" when that
					// is negative: ours 50, enemy 20 gives "+30"; ours 10, enemy 20 gives "+0".
					udtxt = udtxt +(clud.ourRanking-clud.enemyRanking).ToString();
					if(clud.ourRanking<clud.enemyRanking ){
						udtxt="+0";
					}
					SetData (img [1], false, "胜利",udtxt,true,"主");
				}else  if (clud.ourGoal==clud.enemyGoal){    //平局
					SetData (img [0], false, "平局","+0",true,"主");
				}else {    //  失败
					UpAndDownImg.gameObject.SetActive (false);
					SetData (img [2], false, "失败","-0",true,"主");
				}

			}
		} else {        //自己 等于客队
			homeoraway = 1;
			if(clud.ourGoal<0){    //正在挑战
				SetData (img [0], false, "被挑战中","",true,"客");
				UpAndDownImg.gameObject.SetActive (false);
				scoreText.text = "--:--";
				QualifyingBoard.Instance.lockinfo=2;
			} else {
				// On the away side the score text puts enemyGoal first, and a result with ourGoal
				// below enemyGoal gets the win label.
				scoreText.text = clud.enemyGoal+":"+clud.ourGoal;
				if(clud.ourGoal<clud.enemyGoal){   //胜利
					UpAndDownImg.gameObject.SetActive (false);
					SetData (img [1], false, "胜利","+0",true,"客");
				}else  if (clud.ourGoal==clud.enemyGoal){  // 平局
					SetData (img [0], false, "平局","+0",true,"客");
				}else {    //失败
					// Loss text is enemyRanking minus ourRanking, or "-0" when ourRanking is
					// lower: ours 50, enemy 20 gives "-30"; ours 20, enemy 50 gives "-0".
					string udtxt = (clud.enemyRanking-clud.ourRanking).ToString();
					if(clud.ourRanking<clud.enemyRanking ){
						udtxt="-0";
					}
					// This is the only call that passes btn true, showing img[3], and the only one
					// that passes ismove false.
					SetData (img [2], true, "失败",udtxt,false,"客");
				}
			}

		}
	}

	/// <summary>
	/// Copies the background sprite from one of the img entries and sets the labels. When ismove is
	/// true, it shifts the date and host/guest texts 40 units right of their current positions, so
	/// each call with ismove adds another 40.
	/// </summary>
	private void SetData(Image bg,bool btn,string wd,string udtxt,bool ismove,string hg){
		Bgimage.sprite = bg.sprite;
		this.img[3].gameObject.SetActive(btn);
		 WinAndDefeat.text= wd;
		 UpAndDownTxt.text = udtxt;
		HostAndGuest.text = hg;
		if(ismove){
			daytimeText.transform.localPosition = new Vector3(daytimeText.transform.localPosition.x+40,daytimeText.transform.localPosition.y,daytimeText.transform.localPosition.z);
			HostAndGuest.transform.localPosition = new Vector3(HostAndGuest.transform.localPosition.x+40,HostAndGuest.transform.localPosition.y,HostAndGuest.transform.localPosition.z);
		}

	}
	private LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();
	float time_ ;
	protected void click()
	{
		// Half-second debounce shared with showEnemyInfoClick through time_.
		if (Time.time - time_ < 0.5f)
			return;
		time_ = Time.time;
		CMM.current.playSoundEffect("Audio/hitButton");
		// Blocks the revenge once qualifyRevengeTimes reaches 3: at 3 the remaining count is 0,
		// below 1, and a message is shown.
		if (3 - QualifyingBoard.Instance.qualifyInfo.qualifyRevengeTimes < 1) {
			CMM.current.ui.showSingletonMessage (l.localize ("复仇次数已用完"), 1.5f);
		} else {
			StartCoroutine (OnChallegeClick());
		}
	}
	protected IEnumerator OnChallegeClick(){
		QualifyRevenge qr = new QualifyRevenge();
		qr.insertId = qualifyMeterClub.insertId;
		// Waits for the server request; on an error nothing is stored and no match is started.
		yield return StartCoroutine(qr.sync());
		
		if (qr.hasServerError) {
			yield break;
		}
		qr.syncToMemory();
		// Only an insertId above -99 records this club as the challenger. revengeId and the
		// delivered request are set in every case.
		if(this.qualifyMeterClub.insertId>-99){      //复仇对手
			QualifyChallengersClub qcc=new QualifyChallengersClub();
			qcc.borderId=this.qualifyMeterClub.borderId;
			qcc.clubName=this.qualifyMeterClub.clubName;
			qcc.badgeId=this.qualifyMeterClub.badgeId;
			GM.current.playerClub.qualifyChallengers=qcc;
		}
		GM.current.playerClub.revengeId=this.qualifyMeterClub.insertId;
		GM.current.setDelivery<QualifyRevenge> ( qr);
		
		TeamDataInfo tdi = new TeamDataInfo ();
		tdi.clubName = this.qualifyMeterClub.clubName;
		tdi.badgeId = this.qualifyMeterClub.badgeId;
		tdi.borderId = this.qualifyMeterClub.borderId;
		tdi.jerseyId = this.qualifyMeterClub.jerseyId;
		tdi.coachId = this.qualifyMeterClub.coachId;
		tdi.matchType = MatchType.Qualifying;
		
		// The player's side uses the arena cards and lineup stored on playerClub.
		tdi.cards = GM.current.playerClub.arenaCards;
		tdi.lineup = GM.current.playerClub.arenaLineup;
		StartCoroutine (LoadTeamData(tdi));
		
	}

	private void showEnemyInfoClick(){
		if (Time.time - time_ < 0.5f)
			return;
		time_ = Time.time;
		StartCoroutine (OnEnemyInfoClick ());
		CMM.current.playSoundEffect("Audio/hitButton");
	}
	private IEnumerator OnEnemyInfoClick()
	{
		GetQualifyLeaguerInfo gli = new GetQualifyLeaguerInfo();
		gli.otherCludID = this.qualifyMeterClub.clubID;
		gli.npc = this.qualifyMeterClub.npc;
		// Sends the player's side so the server can answer for the right lineup.
		gli.homeoraway = this.homeoraway;
		yield return StartCoroutine(gli.sync());
		
		if (gli.hasServerError) {
			yield break;
		}
		gli.syncToMemory();
		
		ArenaClub arena = new ArenaClub ();
		arena.id = this.qualifyMeterClub.clubID;
		arena.borderId =this.qualifyMeterClub.borderId;
		arena.clubName = this.qualifyMeterClub.clubName;
		arena.badgeId = this.qualifyMeterClub.badgeId;
		arena.commonAttribute = gli.commonAttribute;
		arena.tmpTotalCardList = gli.tmpTotalCardList;
		arena.lineup = gli.lineup;

		arena.lineupGuest = gli.lineupGuest;
		arena.lineupGuestCards = gli.lineupGuestCards;
		arena.lineupCards = gli.lineupCards;
		// Clubs with npc above 0 get area -99 and, below, have their honor room closed; other
		// clubs use the current user's area.
		arena.clubAreaId=this.qualifyMeterClub.npc>0? -99:CMM.current.user.areaId;
		// Shows the guest cards when the player was away and the home cards otherwise.
		Card[] cardslist = homeoraway>0? gli.lineupGuestCards:gli.lineupCards;
		ShareBoard ccs= CMM.current.ui.show<ShareBoard> ();
		ccs.loadData (arena, cardslist);
		if(this.qualifyMeterClub.npc>0){
			ccs.closeHonorRoom();
		}
		
	}

	private void Resultclick(){
		StartCoroutine (gameReaultValue());
		CMM.current.playSoundEffect("Audio/hitButton");
	}
	private IEnumerator gameReaultValue(){

		// A negative ourGoal means the match is unfinished, so no report is requested.
		if (this.qualifyMeterClub.ourGoal < 0) {
			CMM.current.ui.showSingletonMessage(l.localize("请等待比赛结束"), 1.5f);
		} 
		else
		{     
			
			GetQualifyMeterDetailResult gmr = new GetQualifyMeterDetailResult();
			gmr.insertId = this.qualifyMeterClub.insertId;
			yield return StartCoroutine(gmr.sync());
			
			if (gmr.hasServerError) {
				yield break;
			}
			gmr.syncToMemory();
			leagueRaceTable_.homeOrGuest = ((LeagueState)this.homeoraway);
			leagueRaceTable_.selfScore = this.qualifyMeterClub.ourGoal;
			leagueRaceTable_.enemyScore = this.qualifyMeterClub.enemyGoal;
			// When away, the two goals are swapped so selfScore and enemyScore follow the player's
			// side.
			if(this.homeoraway == 1){
				leagueRaceTable_.enemyScore = this.qualifyMeterClub.ourGoal;
				leagueRaceTable_.selfScore = this.qualifyMeterClub.enemyGoal;
			}
			leagueRaceTable_.clubName = this.qualifyMeterClub.clubName;
			leagueRaceTable_.badgeId=this.qualifyMeterClub.badgeId;
			leagueRaceTable_.borderId=this.qualifyMeterClub.borderId;
			leagueRaceTable_.clubId=this.qualifyMeterClub.clubID;
			// A null or "{}" home report gets a message instead of the detail board.
			if (gmr.homeDetailedResult == null || gmr.homeDetailedResult == "{}") {
				CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
			} else {
				CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_,gmr.homeDetailedResult);
			}

		}

	}

}
