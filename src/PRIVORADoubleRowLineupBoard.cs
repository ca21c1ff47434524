/*
 * Runs the screen where two players form a double-row team: each player picks a lineup from a
 * horizontal row of cells, sees the teammate's chosen lineup and badge, and can switch between
 * lineup, match log and rule tabs. loadData must be called with team info before Start runs,
 * because Start reads _teamInfo without a null check to choose between the cup and star displays
 * and to record the team size. Later server pushes re-enter loadData through onUpdateDataChanged.
 * Server requests run as coroutines that stop quietly on a server error. Push listeners added in
 * Start are removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORADoubleRowLineupBoard : PRIVORAMaskBehaviour, IDFCLineUp
{
	/// <summary>
	/// One cell per entry of dFClineupList, created once in loadLineupData, so a cell's index
	/// matches its lineup's position in that list.
	/// </summary>
	private List<PRIVORAQualifyBoardCell> privoRaQualifyBoardCell = new List<PRIVORAQualifyBoardCell>();

	[SerializeField]
	protected Button rankBtn;

	[SerializeField]
	protected Button moreLogBtn;

	[SerializeField]
	protected Button ruleBtn;

	[SerializeField]
	protected Text ruleTxt_;

	[SerializeField]
	protected PRIVORACountDownOne countDownOne_;

	[SerializeField]
	protected Button logBtn;

	[SerializeField]
	protected RectTransform logRectTransform;

	[SerializeField]
	protected Button lineupBtn;

	[SerializeField]
	protected RectTransform lineupRectTransform;

	[SerializeField]
	protected Image[] select;

	[SerializeField]
	protected Text[] titles_;

	[SerializeField]
	protected GameObject[] contentObj;

	[SerializeField]
	protected GameObject[] seasonObj;

	[SerializeField]
	protected PRIVORAQualifyStar qualifyStar;

	[SerializeField]
	protected PRIVORAQualityStarSSSGroup starGroup_;

	[SerializeField]
	protected Image cupImage_;

	[SerializeField]
	protected Button closeBtn;

	[SerializeField]
	protected Button rewardBtn;

	[SerializeField]
	protected Button getRewardBtn;

	[SerializeField]
	protected GMEController gMEController;

	[SerializeField]
	protected Button maskBtn;

	[SerializeField]
	protected Button npcBtn;

	[SerializeField]
	protected InputField npcNumber;

	[SerializeField]
	protected InputField nameNumber;

	[SerializeField]
	protected GameObject logo_;

	[SerializeField]
	protected GameObject cupLogo_;

	/// <summary>
	/// Set through SetCupMatchTypeId; a value of zero or less leaves the cup image sprite untouched
	/// in Start.
	/// </summary>
	private Int32 matchTypeId_;

	private PRIVORADoubleRowTeamInfo _teamInfo;

	private PRIVORARanklogInfo[] privoRaRanklogInfos;

	[SerializeField]
	protected Scrollbar selectbar;

	//选择框的滚动值
	private float f_scrollValue_;

	/// <summary>
	/// Team size recorded in Start; loadData compares incoming team info against it to detect that
	/// the team shrank.
	/// </summary>
	private int teamClubLength;

	void Awake()
	{
		// Resets the qualify-result flag and hides the robot test controls and every season
		// object, so Start can then show only the current season's object.
		DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
		npcBtn.gameObject.SetActive(false);
		npcNumber.gameObject.SetActive(false);
		nameNumber.gameObject.SetActive(false);

		for (int i = 0; i < seasonObj.Length; i++)
		{
			seasonObj[i].SetActive(false);
		}

		CMM.current.playBackgroudMusic("Audio/Qualify/waiting");//等待语音
		rankBtn.onClick.AddListener(rankClick);
		ruleBtn.onClick.AddListener(ruleClick);
		logBtn.onClick.AddListener(logClick);
		lineupBtn.onClick.AddListener(lineupClick);
		moreLogBtn.onClick.AddListener(moreLogClick);
		closeBtn.onClick.AddListener(closeClick);
		rewardBtn.onClick.AddListener(rewardClick);
		getRewardBtn.onClick.AddListener(getRewardClick);
		npcBtn.onClick.AddListener(npcClick);
		maskBtn.onClick.AddListener(maskClick);
	}
	void Start()
	{
		// Room updates re-run loadData with the club's stored team info, and the wait-match push
		// closes this board.
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleRowRoomPlayerInfos", onUpdateDataChanged);
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowWaitMatch", onDoubleRowWaitMatch);
		// Cup matches show the cup image and cup logo instead of the qualify stars and star group.
		qualifyStar.transform.parent.gameObject.SetActive(_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow);
		starGroup_.gameObject.SetActive(_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow);
		cupImage_.gameObject.SetActive(_teamInfo.doubleRowMatchType == PRIVORAGameMatchType.CupDoubleRow);
		if (_teamInfo.doubleRowMatchType == PRIVORAGameMatchType.CupDoubleRow)
		{
			if (matchTypeId_ > 0)
			{
				PRIVORACupMatchIcon icon = PRIVORAEntityFactory.create<PRIVORACupMatchIcon>(matchTypeId_);
				cupImage_.sprite = CMM.current.ui.createSprite<HonorCup>(icon.icon);
			}
		}
		else
		{
			qualifyStar.loadData(DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre, false);
			starGroup_.loadStars(DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre, DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowStarNum, 0);
		}
		logo_.SetActive(_teamInfo.doubleRowMatchType != PRIVORAGameMatchType.CupDoubleRow);
		cupLogo_.SetActive(_teamInfo.doubleRowMatchType == PRIVORAGameMatchType.CupDoubleRow);

		// Season ids start at 1, so id 1 selects seasonObj[0]; an id larger than the array length
		// throws an index exception.
		GameObject seasonObjTmp = seasonObj[DFCGM.current.PRIVORAPlayerClub.teamSeasonInfo.id - 1];
		seasonObjTmp.SetActive(true);

		Text seasonTime = seasonObjTmp.GetComponentInChildren<Text>();

		if (seasonTime != null)
		{
			seasonTime.text = DFCGM.current.PRIVORAPlayerClub.teamSeasonInfo.getTime();
		}
		// Before this line teamClubLength is 0, so the first loadData call never takes the shrink
		// branch.
		teamClubLength = _teamInfo.teamClubs.Length;
		// Opens the lineup tab, which builds the lineup cells on its first call.
		lineupClick();
		//加入 GME 频道
		gMEController.LoadTeamData();
	}

	public void loadData(PRIVORADoubleRowTeamInfo info)
	{
		PRIVORADoubleRowTeamInfo newInfo = info;
		//异常情况重新匹配
		if (newInfo == null || newInfo.teamClubs == null)
		{
			// Missing info or clubs clears the stored team and closes the board with a message
			// asking the player to regroup.
			DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("队友未确认，请重新组队！"), 1.5f);
			UIDFCExtend.PRIVORAClose(transform, true);
			return;
		}
		// Stored on the club so isCupMatch and every request below use this team's match type.
		DFCGM.current.PRIVORAPlayerClub.matchType = newInfo.doubleRowMatchType;

		_teamInfo = info;
		//如果之前是等待 两个玩家 加入
		if (teamClubLength > info.teamClubs.Length)
		{
			// When the team shrank, for example from 2 clubs to 1, the double-row board opens with
			// the new info and this one closes; the rest of this method still runs on the closing
			// board.
			PRIVORADoubleRowBoard PRIVORADoubleRowBoard = CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/");

			PRIVORADoubleRowBoard.loadData(_teamInfo);

			UIDFCExtend.PRIVORAClose(transform, true);

		}

		rewardBtn.gameObject.SetActive(!isCupMatch());
		// The get-reward button appears only outside cup matches and only while the season-reward
		// flag equals 1.
		getRewardBtn.gameObject.SetActive(!isCupMatch() && DFCGM.current.PRIVORAPlayerClub.isDoubleRowHaveSeasonReward == 1);
		ruleBtn.gameObject.SetActive(!isCupMatch());
		logBtn.gameObject.SetActive(!isCupMatch());

		// Seconds left are truncated to an int: 90.7 seconds gives 90, and an end time already
		// passed gives a negative count.
		int countDown = (int)(info.doubleRowEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
		countDownOne_.CountDown(countDown, null);

		DFCGM.current.PRIVORAPlayerClub.joinTeamChat(false);
	}

	public void SetCupMatchTypeId(Int32 matchTypeId)
	{
		matchTypeId_ = matchTypeId;
	}

	private void maskClick()
	{
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("等待队友确认阵容！"), 1.5f);
	}
	private void ruleClick()
	{
		// Rule memo 1009 fills the rules tab, which is tab index 2.
		PRIVORARuleMemo ruleMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1009);
		ruleTxt_.text = ruleMemo.memo;
		setSelectActive(2);
	}

	private void logClick()
	{
		if (isCupMatch())
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("双排杯赛无战绩"), 1.5f);
			return;
		}

		setSelectActive(1);
		StartCoroutine(IElogData());
	}

	private bool isCupMatch()
	{
		return DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow;
	}

	private IEnumerator IElogData()
	{
		// Fetches the rank log for the current match type, sorts it newest first, then replaces
		// every log cell.
		getQualifyRankLog qualifyRankSync = new getQualifyRankLog();
		qualifyRankSync.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(qualifyRankSync.sync());
		if (qualifyRankSync.hasServerError)
		{
			yield break;
		}
		else
		{
			qualifyRankSync.syncToMemory();
		}

		privoRaRanklogInfos = qualifyRankSync.ranklogs.OrderByDescending(a => a.time).ToArray();

		UIDFCExtend.PRIVORARemoveAllChildren(logRectTransform);

		for (int i = 0; i < privoRaRanklogInfos.Length; i++)
		{
			PRIVORAQualifyLogCell PRIVORAQualifyLogCell = CMM.current.ui.show<PRIVORAQualifyLogCell>("Prefabs/UI/Lineup/", logRectTransform);
			PRIVORAQualifyLogCell.loadData(privoRaRanklogInfos[i]);
			// Waits one frame per cell, so a long log fills in gradually.
			yield return new WaitForEndOfFrame();
		}
	}

	private void moreLogClick()
	{
		CMM.current.ui.show<PRIVORAQualifyRankLogBoard>("Prefabs/UI/Lineup/");
	}
	private void lineupClick()
	{
		setSelectActive(0);
		loadLineupData();
	}
	private void loadLineupData()
	{
		// Cells are built only while the container is empty; later calls only refresh the
		// highlight and teammate images.
		if (lineupRectTransform.childCount <= 0)
		{
			for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.dFClineupList.Length; i++)
			{
				PRIVORAQualifyBoardCell PRIVORAQualifyBoardCell = CMM.current.ui.show<PRIVORAQualifyBoardCell>("Prefabs/UI/Lineup/", lineupRectTransform);
				privoRaQualifyBoardCell.Add(PRIVORAQualifyBoardCell);
				privoRaQualifyBoardCell[i].loadData(DFCGM.current.PRIVORAPlayerClub.dFClineupList[i], this);
			}
			setCurrentSrollValue(DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId);
		}

		loadItemInfo(DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId);
		//加载队友信息
		if (_teamInfo != null)
		{
			loadTeamMateItemInfo();
		}
	}

	/// <summary>
	/// Passes the chosen lineup index to every cell, and each cell sets its own background through
	/// SetBgImg.
	/// </summary>
	public void loadItemInfo(int index)
	{
		for (int i = 0; i < privoRaQualifyBoardCell.Count; i++)
		{
			privoRaQualifyBoardCell[i].SetBgImg(index);
		}
	}
	private void onUpdateDataChanged()
	{
		loadData(DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo);
		loadTeamMateItemInfo();

	}
	public void loadTeamMateItemInfo()
	{
		Int32 lineupId = 0, badgeId = 0;
		// Whichever slot holds the other club supplies the lineup and badge. The local player's
		// slot state decides the buttons: state 2 hides the confirm button and shows the mask.
		// When no other club is found, both ids stay 0 and the buttons are left as they are.
		if (_teamInfo.teamClubs[0].clubId != DFCGM.current.PRIVORAPlayerClub.id)
		{
			lineupId = _teamInfo.teamClubs[0].qualifyLineupId;
			badgeId = _teamInfo.teamClubs[0].badgeId;
			rankBtn.gameObject.SetActive(!(_teamInfo.teamClubs[1].state == 2));
			maskBtn.gameObject.SetActive(_teamInfo.teamClubs[1].state == 2);
		}
		else if (_teamInfo.teamClubs.Length > 1 && _teamInfo.teamClubs[1].clubId != DFCGM.current.PRIVORAPlayerClub.id)
		{
			lineupId = _teamInfo.teamClubs[1].qualifyLineupId;
			badgeId = _teamInfo.teamClubs[1].badgeId;
			rankBtn.gameObject.SetActive(!(_teamInfo.teamClubs[0].state == 2));
			maskBtn.gameObject.SetActive(_teamInfo.teamClubs[0].state == 2);

		}
		for (int i = 0; i < privoRaQualifyBoardCell.Count; i++)
		{
			// Every cell receives the same teammate ids, zero when there is no teammate.
			privoRaQualifyBoardCell[i].setTeamMateImage(lineupId, badgeId);
		}
	}
	public PRIVORALineUpType getLineUpType()
	{
		return PRIVORALineUpType.DoubleRow;
	}
	//从0开始
	private void setCurrentSrollValue(int tmpI)
	{
		// Computes a scroll value that brings the chosen cell's right edge into a 500-wide view of
		// 132-wide cells. With 6 cells the total is 792; index 4 gives edge 5×132=660, so the
		// value is (660−500)/(792−500)≈0.548. Index 2 gives edge 396, below 500, so the value is
		// 0. Three cells total 396, which fits the view, so the value is 1.
		float scrollView = 0;

		//每个单元格的宽度
		float cellX = 132;

		//单元格间隔
		float cellInterval = 0f;

		//单元格总数
		int cellCount = privoRaQualifyBoardCell.Count;

		//当前选择的单元个 数量
		float cellIndex = tmpI + 1;

		//展示区宽度
		float contentMaxX = 500f;

		//总宽度
		float allCellX = cellCount * cellX + cellInterval * (cellCount);

		//第几个单元边缘值
		float cellIndexX = cellIndex * cellX + cellInterval * cellIndex;

		//总宽度小于展示区宽度
		if (allCellX <= contentMaxX)
		{
			scrollView = 1;
		}
		//当前值的单元边缘值小于展示区宽度
		else if (cellIndexX < contentMaxX)
		{
			scrollView = 0;
		}
		else
		{
			scrollView = ((cellIndexX - contentMaxX) / (allCellX - contentMaxX));
		}

		f_scrollValue_ = scrollView;

		// The value is applied gradually by delaySetValue rather than set at once.
		StartCoroutine(delaySetValue());
	}

	private IEnumerator delaySetValue()
	{
		// Starts 0.1 below the target and adds Time.deltaTime after each frame end, so at 60 fps
		// the bar moves for about six frames; it then snaps to the exact target.
		float endScrollvalue = f_scrollValue_;
		float curScrollvalue = f_scrollValue_ - 0.1f;
		while (curScrollvalue < endScrollvalue)
		{
			yield return new WaitForEndOfFrame();
			curScrollvalue += Time.deltaTime;

			selectbar.value = curScrollvalue;
		}
		selectbar.value = f_scrollValue_;
	}
	private void setSelectActive(Int32 index)
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Tab 0 is lineup, 1 is log and 2 is rules; contentObj and titles_ must be at least as
		// long as select. The selected title uses font size 22 and the others use 20.
		for (int i = 0; i < select.Length; i++)
		{
			select[i].gameObject.SetActive(i == index);
			contentObj[i].SetActive(i == index);
			titles_[i].fontSize = i == index ? 22 : 20;
		}
	}
	private void rankClick()
	{
		// isClick blocks repeat presses while the confirm request runs; it is reset only on a
		// server error, so after a successful confirm the button stays locked.
		if (isClick)
			return;
		isClick = true;

		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(IErankClick());
	}
	private void onDoubleRowWaitMatch()
	{

		// For a cup match the push means registration succeeded, so the stored team is cleared;
		// otherwise the player enters the qualify wait board.
		if (isCupMatch())
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名成功！"), 1.5f);
			DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
		}
		else
		{
			DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
			CMM.current.ui.show<PRIVORAQualifyWaitBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
		}
		UIDFCExtend.PRIVORAClose(transform, true);
	}
	private bool isClick = false;

	private IEnumerator IErankClick()
	{
		PRIVORADoubleRowSelectLineupConfirm syncData = new PRIVORADoubleRowSelectLineupConfirm();
		syncData.doubleRowMatchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
		{
			isClick = false;
			yield break;
		}
		else
		{

			syncData.syncToMemory();
		}
		// After a confirm the player waits: the confirm button hides and the mask shows a waiting
		// message when pressed.
		rankBtn.gameObject.SetActive(false);
		maskBtn.gameObject.SetActive(true);
	}
	//点击关闭按钮
	private void closeClick()
	{
		// Music switches before the confirm dialog appears, so it changes even if the player
		// cancels. A player alone in the team leaves without being asked.
		CMM.current.playBackgroudMusic("Audio/Home/community");
		//只有一个人那么 退出组队
		if (_teamInfo != null && _teamInfo.teamClubs.Length < 2)
		{
			StartCoroutine(IEQuit());
			return;
		}
		string txt = string.Format("是否退出组队？");
		PRIVORAConfirmBoard PRIVORAConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>(
							"Prefabs/Common/",
							string.Format(DFCI.DFClocalize(txt), 50), "");
		PRIVORAConfirmBoard.OnConfirm = () =>
		{
			//退出
			StartCoroutine(IEQuit());
		};
	}
	private IEnumerator IEQuit()
	{
		// Quits using the team id from _teamInfo; the board closes only when the request succeeds.
		PRIVORADoubleRowQuitTeamWrapper syncData = new PRIVORADoubleRowQuitTeamWrapper();
		syncData.doubleRowTeamId = _teamInfo.doubleRowTeamId;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
		{
			yield break;
		}
		else
		{
			syncData.syncToMemory();
		}

		UIDFCExtend.PRIVORAClose(transform, true);
	}

	private void rewardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// The award board receives the zero-based season index.
		CMM.current.ui.showPRIVORAScale<PRIVORAQualifyAwardBoard>("Prefabs/UI/Lineup/").LoadData(DFCGM.current.PRIVORAPlayerClub.teamSeasonInfo.id - 1);
	}

	private void getRewardClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(IEgetRewardClick());
	}

	private IEnumerator IEgetRewardClick()
	{
		PRIVORAGetRankRewardWrapper syncData = new PRIVORAGetRankRewardWrapper();
		syncData.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
		{
			yield break;
		}
		else
		{
			syncData.syncToMemory();
		}
		// Clearing the flag keeps later loadData calls from showing the button again; the confirm
		// board then lists the reward items returned by the server.
		getRewardBtn.gameObject.SetActive(false);
		DFCGM.current.PRIVORAPlayerClub.isDoubleRowHaveSeasonReward = 0;
		PRIVORACommonConfirmBoard privoRaCommonConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine(privoRaCommonConfirmBoard.loadData(syncData.itemGroup));
	}
	private void npcClick()
	{
		// The request is sent only when the difficulty field is not blank; non-numeric text makes
		// Convert.ToInt32 throw a FormatException.
		if (npcNumber.text.Trim() != "")
		{
			StartCoroutine(IEnpcClcik());
		}
	}
	private IEnumerator IEnpcClcik()
	{
		recordRobotClubInfo sync = new recordRobotClubInfo();
		sync.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		sync.difficulty = Convert.ToInt32(npcNumber.text);
		sync.npcName = nameNumber.text;
		yield return StartCoroutine(sync.sync());
		if (sync.hasServerError)
		{
			yield break;
		}
		else
		{
			sync.syncToMemory();
		}
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("选择机器人难度成功"), 1.5f);

	}

	/// <summary>
	/// 加载基本信息
	/// </summary>
	public void loadBaseInfo()
	{
		// Requests the club's base info and stores it; nothing on this board is refreshed
		// afterwards.
		StartCoroutine(IEloadBaseInfo());
	}
	private IEnumerator IEloadBaseInfo()
	{
		getClubBaseInfoById req = new getClubBaseInfoById();
		yield return StartCoroutine(req.sync());
		if (req.hasServerError)
		{
			yield break;
		}
		else
		{
			req.syncToMemory();
		}

	}
	void OnDestroy()
	{
		// The IsAlive and null checks skip listener removal when DFCGM or its player club is no
		// longer available.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
		{
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleRowRoomPlayerInfos");
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowWaitMatch");
		}
	}
}
