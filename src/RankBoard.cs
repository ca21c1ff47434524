/*
 * Drives a ranking screen in which buttons on the left choose one of several ranking panels on the
 * right. Each click handler follows the same steps: play the click sound, move the selection arrow
 * with controlSelectShow, switch the visible panel with controlPanelShow, then set the header with
 * SetTitleText. Some handlers first check a club level or an open state. Two handlers (strength
 * and ladder) fetch rank data from the server in a coroutine and pass it to reload, which rebuilds
 * the list one item per frame. A share button briefly hides the navigation controls, shows a logo,
 * then restores them and opens a share board.
 */
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class RankBoard : CCMaskBehaviour
{
	[SerializeField] protected Button btnHomepage_;
	[SerializeField] protected Button btnStrengthStart_;
	[SerializeField] protected Button btnArenaCupRealTimeClick_;
	[SerializeField] protected Button btnSocietyReputationRealClick_;
	[SerializeField] protected Button btnLeagueMatchLogClick_;
    [SerializeField] protected Button btnLeagueShotClick_;
	[SerializeField] protected Button btnQualifingClick_;
    [SerializeField] protected Button btnWorldRankClick_;
	[SerializeField] protected Button btnGuildLeague_;
	[SerializeField] protected Button btnPkRank_;
	[SerializeField] protected Button btnWorldBossRank_;
	[SerializeField] protected Button btnYearCup_;
	[SerializeField] protected Button btnMonthCup_;
    [SerializeField] protected Button btnTacitcianYearCup_;
    [SerializeField] protected Button btnTacitcianMonthCup_;

    /// <summary>
    /// Selection arrows, indexed by the number each click handler passes to controlSelectShow; only
    /// the arrow at that index stays active.
    /// </summary>
    [SerializeField] protected Transform[] btnSelected_;
	/// <summary>
	/// List container used when a self-rank row is present; controlPanelShow also shows it for the
	/// strength and ladder panels.
	/// </summary>
	[SerializeField] protected RectTransform contentTrans_;
    /// <summary>
    /// Second list container, used by IEreload when there is no valid self-rank data;
    /// controlPanelShow hides it on every panel switch.
    /// </summary>
    [SerializeField] protected RectTransform contentTransType4_;
    [SerializeField] protected Transform leftImageButtons_;
	[SerializeField] protected GameObject qualiying;
    [SerializeField] protected GameObject WorldRankList;
       
    [SerializeField] protected Text titleText_;
    [SerializeField] protected GameObject leagueMatchLogBoardButtons_;
    [SerializeField] protected GameObject worldRankButons_;
    [SerializeField] protected Image logoImage_;
    [SerializeField] protected Button shareButton_;
    [SerializeField] protected GameObject backButton_;
    [SerializeField] protected GameObject PKRankList;
	[SerializeField] protected GameObject WorldBossList;


    /// <summary>
    /// Holds the running list-filling coroutine so that reload can stop it before starting another.
    /// </summary>
    private IEnumerator reloadRankDataIEnumerator_;
    private IEnumerator reloadSocietyRankDataIEnumerator_;
    private RankHomePageBoard rankHomePageBoard_;
    private LeaguematchLogBoard leagueMatchLogBoard_;
    private LeagueShotBoard leagueShotBoard_;
    private WorldRankBoard worldRankBoard_;
	private QualiyingRankBorad qualiyingRankBorad_;
	private GuildLeagueRankBoard guildLeagueRankBoard_;
	private GuildRankingsBoard guildRankingsBoard_;
	private RankPKMatchBoard pPKMatchRankBoard_;
    private ScoreRankBoard scoreRankBoard_;

    /// <summary>
    /// Child boards are looked up once here, so they must sit under this object's transform when
    /// Awake runs; a missing one leaves its field null and the later SetActive calls fail.
    /// </summary>
    protected  void Awake ()
	{
       
        rankHomePageBoard_ = base.transform.GetComponentInChildren<RankHomePageBoard>();
        leagueMatchLogBoard_ = base.transform.GetComponentInChildren<LeaguematchLogBoard>();
        leagueShotBoard_ = base.transform.GetComponentInChildren<LeagueShotBoard>();
        worldRankBoard_ = base.transform.GetComponentInChildren<WorldRankBoard>();
		qualiyingRankBorad_ = base.transform.GetComponentInChildren<QualiyingRankBorad>();
		guildLeagueRankBoard_ = base.transform.GetComponentInChildren<GuildLeagueRankBoard>();
		guildRankingsBoard_ = base.transform.GetComponentInChildren<GuildRankingsBoard>();
		pPKMatchRankBoard_ = base.transform.GetComponentInChildren<RankPKMatchBoard>();
        scoreRankBoard_ = base.transform.GetComponentInChildren<ScoreRankBoard>();
		
		btnHomepage_.onClick.AddListener (btnHomePage_click);
		btnStrengthStart_.onClick.AddListener (btnStrengthStart_click);
		btnArenaCupRealTimeClick_.onClick.AddListener (btnArenaCupRealTimeClick_click);
		btnSocietyReputationRealClick_.onClick.AddListener (btnSocietyReputationRealClick_click);
		btnLeagueMatchLogClick_.onClick.AddListener(btnLeagueMatchLogClick_click);
        btnLeagueShotClick_.onClick.AddListener(btnLeagueShotClick_click);
		btnQualifingClick_.onClick.AddListener(btnQualifingClick_click);
		shareButton_.onClick.AddListener(shareButton_click);
        btnWorldRankClick_.onClick.AddListener(WorldRankClick__click);

		btnGuildLeague_.onClick.AddListener(GuildLeagueClick);
		btnPkRank_.onClick.AddListener(btnPKMatchClick_click);
		btnWorldBossRank_.onClick.AddListener(btnWorldBossClick_click);

		btnYearCup_.onClick.AddListener(btnYearCupClick_click);
		btnMonthCup_.onClick.AddListener(btnMonthClick_click);

        //大师杯
        btnTacitcianYearCup_.onClick.AddListener(btnTacitcianYearCupClick_click);
        btnTacitcianMonthCup_.onClick.AddListener(btnTacitcianMonthCupClick_click);

		// The PK button is shown or hidden from the club's state only once, when Awake runs.
		btnPkRank_.gameObject.SetActive( GM.current.playerClub.pkMatchOpenState);
		leagueMatchLogBoard_.gameObject.SetActive (false);
        leagueMatchLogBoardButtons_.SetActive(false);
        worldRankButons_.gameObject.SetActive(false);
        leagueShotBoard_.gameObject.SetActive (false);
		PKRankList.gameObject.SetActive (false);
		WorldBossList.gameObject.SetActive (false);

        worldRankBoard_.gameObject.SetActive(false);
		
		// Opening on the home panel also plays the click sound once when the screen appears.
		btnHomePage_click ();
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        SetTitleText(RankClick.Homepage);
    }
	/// <summary>
	/// Lets a caller open a panel directly; only four rank types are routed, and any other value is
	/// logged and ignored.
	/// </summary>
	public void initBoard(RankType rankType){
		if(rankType == RankType.RankStrengthStart){
			btnStrengthStart_click();
		}else if(rankType == RankType.RankArenaCupRealTime){
			btnArenaCupRealTimeClick_click();
		}else if(rankType == RankType.RankSociety){
			btnSocietyReputationRealClick_click();
		}else if(rankType == RankType.GuildLeague){
			GuildLeagueClick();
		}else{
			Debug.Log("else rankType : " + rankType);
		}
	}
	/// <summary>
	/// Stops the previous fill before starting a new one, so a slow fill cannot keep adding items
	/// from old data into the freshly cleared container.
	/// </summary>
	public void reload (RankType rankType, RankData[] rankData, RankData selfRankData)
	{
		if (reloadSocietyRankDataIEnumerator_ != null) {//集团流程
			StopCoroutine (reloadSocietyRankDataIEnumerator_);
		}
        if (reloadRankDataIEnumerator_ != null) {
            StopCoroutine(reloadRankDataIEnumerator_);
        }
        reloadRankDataIEnumerator_ = IEreload(rankType, rankData, selfRankData);
        StartCoroutine(reloadRankDataIEnumerator_);
        
	}

	/// <summary>
	/// The item type is resolved by name: rankType.ToString() is passed to Type.GetType, so each
	/// RankType member used here must match the name of a RankItem component type. If rankData is
	/// null, nothing is cleared or drawn and the old list stays on screen.
	/// </summary>
	IEnumerator IEreload(RankType rankType, RankData[] rankData, RankData selfRankData){
        if (rankData != null)
        {
            // A self-rank record whose rankType is -99 counts as "no self data" and sends the list
            // to the second container, which has no self row.
            if (selfRankData != null && selfRankData.rankType != -99)
            {
                contentTrans_.gameObject.SetActive(true);
                contentTransType4_.gameObject.SetActive(false);
                // Old rows are removed before the self row and the new rows are added, so each
                // reload replaces the list rather than appending to it.
                contentTrans_.CCRemoveAllChildren();
                if (rankType.ToString() != "RankSociety")
                {
                    CMM.current.ui.show<RankSelfInfoType>(this.contentTrans_).loadData(selfRankData);
                }

                for (int i = 0; i < rankData.Length; i++)
                {
                    RankData rd = rankData[i];
                    // Entries named "NickName" are skipped only in this branch; the other branch
                    // draws every entry.
                    if (rd.clubName != "NickName")
                    {
                        RankItem ri = CMM.current.ui.show(Type.GetType(rankType.ToString()), this.contentTrans_) as RankItem;
                        // RankSociety items are loaded through load(rd, false); every other type
                        // goes through loadData.
                        if (rankType.ToString() == "RankSociety")
                        {
                            ri.load(rd, false);
                        }
                        else
                        {
                            ri.loadData(rd);
                        }
                    }
                    // One frame passes per entry, skipped or not, so 50 entries take 50 frames to
                    // appear and a reload can stop the fill partway.
                    yield return new WaitForEndOfFrame();
                }

            }
            else {
                contentTransType4_.gameObject.SetActive(true);
                contentTrans_.gameObject.SetActive(false);
                contentTransType4_.CCRemoveAllChildren();
                for (int i = 0; i < rankData.Length; i++)
                {
                    RankData rd = rankData[i];
                    RankItem ri = CMM.current.ui.show(Type.GetType(rankType.ToString()), this.contentTransType4_) as RankItem;
                    if (rankType.ToString() == "RankSociety")
                    {
                        ri.load(rd, false);
                    }
                    else
                    {
                        ri.loadData(rd);
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        yield break;
	}
	
	//设置 按下标显示 面包屑位置标示箭头
	private void controlSelectShow(int index){
		int length = btnSelected_.Length;
		if (index > length)
			return;
		for (int i = 0; i < length; i++) {
			btnSelected_[i].gameObject.SetActive(i == index);
		}
	}

	/// <summary>
	/// 设置 按下标显示 右侧面板
	/// </summary>
	/// <param name="clickType">Click type.</param>
	private void controlPanelShow(RankClick clickType){
		// Each call hides the second list container first; it is shown again only when IEreload
		// fills it.
		contentTransType4_.gameObject.SetActive(false);
		//公式页
		rankHomePageBoard_.gameObject.SetActive(clickType == RankClick.Homepage);
        //世界排行页
        worldRankButons_.gameObject.SetActive(clickType == RankClick.WorldRank);
        WorldRankList.gameObject.SetActive(clickType == RankClick.WorldRank);
		//联赛积分页
		leagueMatchLogBoard_.gameObject.SetActive(clickType == RankClick.LeagueRank);
        leagueMatchLogBoardButtons_.SetActive(clickType == RankClick.LeagueRank);
		//排位赛页
		qualiying.gameObject.SetActive(clickType == RankClick.Qualiying);
		//阵容实力页
		contentTrans_.gameObject.SetActive(clickType == RankClick.StrengthStart || 
			clickType == RankClick.ArenaCup);
		//集团积分排行榜
		guildRankingsBoard_.gameObject.SetActive (clickType == RankClick.GuildRank);


		guildLeagueRankBoard_.gameObject.SetActive (clickType == RankClick.GuildLeague);
        leagueShotBoard_.gameObject.SetActive(clickType == RankClick.LeagueShot);
        PKRankList.gameObject.SetActive (clickType == RankClick.PKMatch);
		WorldBossList.gameObject.SetActive (clickType == RankClick.WorldBoss);

        //杯赛页
        if (clickType == RankClick.SuperCupYear || clickType == RankClick.SuperCupMonth 
            || clickType == RankClick.TacitcianYearCup || clickType == RankClick.TacitcianMonthCup)
        {
            scoreRankBoard_.gameObject.SetActive(true);
            scoreRankBoard_.weekClick();
        }
        else {
            scoreRankBoard_.gameObject.SetActive(false);
        }
            
    }

	/// <summary>
	/// Home has no case of its own in SetTitleText, so the header falls back to the default title.
	/// </summary>
	private void btnHomePage_click(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		controlSelectShow (0);
		//点击公式页按钮
		controlPanelShow (RankClick.Homepage);
        SetTitleText(RankClick.Homepage);
    }

    /// <summary>
    /// Public, like several other handlers, so other code can open this panel without a click.
    /// </summary>
    public void WorldRankClick__click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(1);
        //点击世界排行按钮
        controlPanelShow(RankClick.WorldRank);
        SetTitleText(RankClick.WorldRank);
    }
	public void btnLeagueMatchLogClick_click()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		controlSelectShow (2);
		//点击联赛积分页按钮
		controlPanelShow (RankClick.LeagueRank);
        SetTitleText(RankClick.LeagueRank);

    }

    //闯入排位赛排行榜页面
    public void btnQualifingClick_click()
    {
       
        // Reads the unlock level from the ConstData entry with id 1. A club below that level gets
        // a localized message and the panel does not change; the click sound plays only once the
        // check passes.
        ConstData data = CCEntityFactory.create<ConstData>(1);
        if (GM.current.playerClub.level < data.qualifingLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", data.qualifingLv)), 1.5f);
            return;
        }
        CMM.current.playSoundEffect ("Audio/hitButton");
        controlSelectShow (3);
		//点击排位赛按钮
		controlPanelShow (RankClick.Qualiying);
        SetTitleText(RankClick.Qualiying);

    }

    /// <summary>
    /// 阵容实力被点击，数据加载过程，显示逻辑
    /// </summary>
    public void btnStrengthStart_click ()
	{
		// The sound plays at once; the coroutine then switches the panel and waits for the server.
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine (strengthStartClick ());
	}

	/// <summary>
	/// 实力实力被点击系列动作
	/// </summary>
	/// <returns>The start click.</returns>
	protected IEnumerator strengthStartClick ()
	{
		// The panel and header switch before the request, so the user sees the strength panel
		// while data loads.
		controlSelectShow (4);
		//从服务器获取阵容实力
		controlPanelShow (RankClick.StrengthStart);
        SetTitleText(RankClick.StrengthStart);
        GetDifferentRankByTypeWrapper diffrank = new GetDifferentRankByTypeWrapper();
        diffrank.rankType = (int)RankType.RankStrengthStart;
        yield return StartCoroutine(diffrank.sync());

        // On a server error the coroutine ends without reload, and the container keeps whatever
        // rows it already held.
        if (diffrank.hasServerError)
        {
            yield break;
        }
        else
        {
            diffrank.syncToMemory();
        }
        // The list is built from the club data that syncToMemory wrote, not from the wrapper, and
        // it is drawn with the RankItemOneText item type.
        reload(RankType.RankItemOneText, GM.current.playerClub.rankStrengthStartDatas,GM.current.playerClub.rankStrengthStartSelfData);
    }

    /// <summary>
    /// 点击天梯积分按钮
    /// </summary>
    private void btnArenaCupRealTimeClick_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(arenaCupRealTimeClick());
    }

    /// <summary>
    /// 点击天梯积分按钮系列动作
    /// </summary>
    /// <returns></returns>
    protected IEnumerator arenaCupRealTimeClick()
    {
        controlSelectShow(5);
        controlPanelShow(RankClick.ArenaCup);
        SetTitleText(RankClick.ArenaCup);
        GetDifferentRankByTypeWrapper diffrank = new GetDifferentRankByTypeWrapper();
        // The request uses RankArenaCup, but the list is drawn with the RankArenaCupRealTime item
        // type from the wrapper's own rankDatas and selfRankData.
        diffrank.rankType = (int)RankType.RankArenaCup;
        yield return StartCoroutine(diffrank.sync());

        if (diffrank.hasServerError)
        {
            yield break;
        }
        else
        {
            diffrank.syncToMemory();
        }
        reload(RankType.RankArenaCupRealTime, diffrank.rankDatas, diffrank.selfRankData);
    }

    //集团名气--(实时)
    public void btnSocietyReputationRealClick_click ()
    {
		CMM.current.playSoundEffect ("Audio/hitButton");
		// A societyId of -99 means the club has no guild, so a message is shown instead. Unlike
		// the qualifying check, the click sound has already played.
		if (GM.current.playerClub.societyId== -99) {
			CMM.current.ui.showSingletonMessage (l.localize ("没有公会"), 1.5f);
			return;
		}
        controlSelectShow(6);
        //点击集团名气页按钮
        controlPanelShow(RankClick.GuildRank);
        SetTitleText(RankClick.GuildRank);

    }

	/// <summary>
	/// Public entry point that asks the guild rankings board to show its all-server view.
	/// </summary>
	public void goSocietyReputationRealClickAllRank(){
		guildRankingsBoard_.allServerGuildClick ();
	}



	public void GuildLeagueClick(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		controlSelectShow (7);
		controlPanelShow (RankClick.GuildLeague);
        SetTitleText(RankClick.GuildLeague);

    }

    //星战榜
    void btnLeagueShotClick_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(8);
        //点击星战榜按钮
        controlPanelShow(RankClick.LeagueShot);
        SetTitleText(RankClick.LeagueShot);

    }

	public void btnPKMatchClick_click(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		controlSelectShow (9);
		controlPanelShow (RankClick.PKMatch);
        SetTitleText(RankClick.PKMatch);
 
    }
   
    public void btnWorldBossClick_click(){
		// When the event is not open, a message is shown and nothing changes; the sound plays only
		// after this check.
		if (!GM.current.playerClub.guildWorldBossOpenState) {//不再开启时间内
			CMM.current.ui.showSingletonMessage (l.localize ("狂欢之夜暂未开启"), 1.5f);
			return;
		}

		CMM.current.playSoundEffect ("Audio/hitButton");
		controlSelectShow (10);
		controlPanelShow (RankClick.WorldBoss);
        SetTitleText(RankClick.WorldBoss);
    }

    public void btnYearCupClick_click()
    {
        
        // The rank type is stored on the club before the panel switch, so the shared score board's
        // weekClick runs with it already set; each of the four cup handlers follows this order.
        GM.current.playerClub.clickRankType = RankType.RankSupercupYear;
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(11);
        controlPanelShow(RankClick.SuperCupYear);
        SetTitleText(RankClick.SuperCupYear);
    }

    public void btnMonthClick_click()
    {
        GM.current.playerClub.clickRankType = RankType.RankSupercupMonth;
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(12);
        controlPanelShow(RankClick.SuperCupMonth);
        SetTitleText(RankClick.SuperCupMonth);
    }

    public void btnTacitcianYearCupClick_click()
    {

        GM.current.playerClub.clickRankType = RankType.RankTacticiancupYear;
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(13);
        controlPanelShow(RankClick.TacitcianYearCup);
        SetTitleText(RankClick.TacitcianYearCup);
    }

    public void btnTacitcianMonthCupClick_click()
    {
        GM.current.playerClub.clickRankType = RankType.RankTacticiancupMonth;
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(14);
        controlPanelShow(RankClick.TacitcianMonthCup);
        SetTitleText(RankClick.TacitcianMonthCup);
    }

    /// <summary>
    /// shareButton_被点击
    /// </summary>
    void shareButton_click()
    {
        // Each activeSelf check only skips a SetActive call that would change nothing. The logo
        // appears and the share and back buttons disappear for the capture window.
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
            
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (backButton_.gameObject.activeSelf)
        {
            backButton_.gameObject.SetActive(false);
        }
        // The rest runs in a coroutine, so the hidden-controls state lasts across the waits below.
        StartCoroutine(waitForScreenShot());
        
    }

    IEnumerator waitForScreenShot()
    {
        // The short wait lets the changed layout render before the message appears. The whole
        // window is about 0.2 s plus 1.5 s.
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        // The controls are put back and the logo hidden before the share board opens, so the board
        // never sees the capture layout.
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (!backButton_.gameObject.activeSelf)
        {
            backButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }

    /// <summary>
    /// Homepage, LeagueShot and WorldBoss have no case of their own and get the default title
    /// "排行榜", as does any unlisted value.
    /// </summary>
    private void SetTitleText(RankClick rankClick)
    {
        switch (rankClick)
        {
            case RankClick.WorldRank:
                titleText_.text = "世界排行";
                break;
            case RankClick.GuildRank:
                titleText_.text = "公会排行";
                break;
            case RankClick.LeagueRank:
                titleText_.text = "联赛积分";
                break;
            case RankClick.Qualiying:
                titleText_.text = "排位赛";
                break;
            case RankClick.StrengthStart:
                titleText_.text = "阵容实力";
                break;
            case RankClick.ArenaCup:
                titleText_.text = "天梯积分";
                break;
            case RankClick.GuildLeague:
                titleText_.text = "公会联赛";
                break;
            case RankClick.PKMatch:
                titleText_.text = "PK赛";
                break;
            case RankClick.SuperCupYear:
                titleText_.text = "年度杯赛";
                break;
            case RankClick.SuperCupMonth:
                titleText_.text = "月度杯赛";
                break;
            case RankClick.TacitcianYearCup:
                titleText_.text = "年度大师";
                break;
            case RankClick.TacitcianMonthCup:
                titleText_.text = "月度大师";
                break;
            default:
                titleText_.text = "排行榜";
                break;
        }
    }

}
