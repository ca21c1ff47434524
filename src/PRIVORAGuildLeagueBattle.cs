/*
 * Drives the guild league battle panel once the parent board passes it match status. LoadData
 * picks which team to show and builds a team button for each team when there is more than one.
 * RefreshData stores that team id in shared club state, updates every button's highlight and
 * starts IELoad. IELoad fetches ready info for the team, may notify the server of a waiting match,
 * then updates the background, countdown, battle button and both guild panels. Each team button
 * calls back into RefreshData, and the rank button sets showLastTeam so the next LoadData reuses
 * the stored team id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORAGuildLeagueBattle : MonoBehaviour
{
    [SerializeField]
    protected Text season_;
    [SerializeField]
    protected Button btnRank_;
    [SerializeField]
    protected Button btnRule_;
    [SerializeField]
    protected Button btnReport_;
    [SerializeField]
    protected PRIVORAGuildLeagueBg bg_;
    [SerializeField]
    protected PRIVORAGuildLeagueCountDown countDown_;
    [SerializeField]
    protected PRIVORAGuildLeaguePlayerInfo myGuild_;
    [SerializeField]
    protected PRIVORAGuildLeaguePlayerInfo pkGuild_;
    [SerializeField]
    protected Button btnLineUp_;
    [SerializeField]
    protected Button btnBattle_;
    [SerializeField]
    protected GameObject fxBattle_;
    [SerializeField]
    protected Transform teamGroup_;
    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;

	/// <summary>
	/// Status passed to LoadData; IELoad reads its stage later, so LoadData must run before
	/// RefreshData.
	/// </summary>
	PRIVORAGetSocietyMatchStatusWrapper statusWrapper_;
    public PRIVORAGuildInfoBoard guildInfoBoard_;
    public List<PRIVORAGuildLeagueBattleTeamItem> teamItems;
    /// <summary>
    /// Set by OnRankClick and cleared by LoadData once the stored team id has been reused.
    /// </summary>
    public bool showLastTeam = false;

	/// <summary>
	/// Set in LoadData when a team has myEnter == 1. It gates the battle button, its effect and the
	/// wait-match notify in IELoad.
	/// </summary>
	bool isEnter = false;

    private void Start()
    {
		btnReport_.onClick.AddListener(ReportClick);
        btnRank_.onClick.AddListener(OnRankClick);
        btnRule_.onClick.AddListener(OnRuleClick);
        btnBattle_.onClick.AddListener(OnBattleClick);
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);
	}

    /// <summary>
    /// Looks up the info board in the parents only when it is not assigned, so the lookup normally
    /// happens once.
    /// </summary>
    private void OnEnable()
    {
        bg_.gameObject.SetActive(true);

        if(null==guildInfoBoard_)
        {
            guildInfoBoard_ = UIExtend.CCFindInParents<PRIVORAGuildInfoBoard>(this.transform);
        }

        guildInfoBoard_.ShowRight(false, false);
    }

    private void OnDisable()
    {
        bg_.gameObject.SetActive(false);
    }

	private void OnDestroy()
	{

	}

    void OnRuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.GuildLeagueRankRule);
        board.setTitleText(DFCI.DFClocalize("公会战规则"));
    }

    void ReportClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.show<PRIVORAGuildMatchLogBoard>("Prefabs/UI/Guild/");
        board.LoadData(DFCGM.current.PRIVORAPlayerClub.showTeamId);
    }

	void OnRankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/").initBoard(PRIVORARankType.GuildLeague);
        showLastTeam = true;
    }

	/// <summary>
	/// Checks run in order. A pending qualify wait blocks entry first. With a waiting match,
	/// waitJoinState 0 opens the lineup board and any other value enters the room. With no waiting
	/// match, the match is reported as over.
	/// </summary>
	void OnBattleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加公会战！"), 1.5f);
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub.haveWaitMatch)
        {
            if(0==DFCGM.current.PRIVORAPlayerClub.waitJoinState)
            {
                var board = CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
            }
            else
            {
                StartCoroutine(IEBattle());
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已结束比赛！"), 1.5f);
        }
	}

	/// <summary>
	/// The room-enter reply is stored before the loading board opens. On a server error the
	/// coroutine stops and no board is shown.
	/// </summary>
	IEnumerator IEBattle()
	{
		PRIVORAEnterRoomWrapper wrapper = new PRIVORAEnterRoomWrapper();
		yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

		yield return new WaitForEndOfFrame();

		var battle = CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
	}

    /// <summary>
    /// Rebuilds the team row from scratch on each call, clearing both the list and the old child
    /// objects.
    /// </summary>
    public void LoadData(PRIVORAGetSocietyMatchStatusWrapper wrapper)
    {
		statusWrapper_ = wrapper;

        season_.text = string.Format(DFCI.MatchCodelocalize("第{0}轮"),wrapper.round);

		teamItems = new List<PRIVORAGuildLeagueBattleTeamItem>();


		UIExtend.CCRemoveAllChildren(teamGroup_);

		if (wrapper.teams != null && wrapper.teams.Length>0)
		{
			int showTeamId = 0;

            // Reuses the stored id only after a rank-board visit and only when the stored id is
            // not -99.
            if(showLastTeam&&DFCGM.current.PRIVORAPlayerClub.showTeamId!=-99)
            {
                showLastTeam = false;
                showTeamId = DFCGM.current.PRIVORAPlayerClub.showTeamId;
            }
            else
            {
                // A team is a candidate if its curStage is above 2 and not 6. The first candidate
                // is taken, but a team with myEnter == 1 overrides it and ends the scan. Example:
                // stages [1, 4, 5] with myEnter on the third team gives the third team's id. If no
                // team matches, the id stays 0.
                for (int i = 0, count = wrapper.teams.Length; i < count; ++i)
                {
                    if (showTeamId == 0 && (wrapper.teams[i].curStage > 2 && wrapper.teams[i].curStage!=6))
                    {
                        showTeamId = wrapper.teams[i].teamId;
                    }

                    if ((wrapper.teams[i].myEnter == 1))
                    {
                        showTeamId = wrapper.teams[i].teamId;
                        isEnter = true;
                        break;
                    }
                }
            }

            // With exactly one team no buttons are made, so teamItems stays empty and RefreshData
            // skips the highlight loop.
            if (wrapper.teams.Length>1)
            {
                for (int i = 0,count= wrapper.teams.Length; i < count; ++i)
                {
                    var item = CMM.current.ui.show<PRIVORAGuildLeagueBattleTeamItem>("Prefabs/UI/Guild/", teamGroup_);
                    item.LoadData(wrapper.teams[i],this);
                    teamItems.Add(item);
                }
            }

			RefreshData(showTeamId);
		}
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void RefreshData(int showTeamId)
    {
        // This id is also what ReportClick uses and what LoadData can reuse.
        DFCGM.current.PRIVORAPlayerClub.showTeamId = showTeamId;

        if (teamItems != null && teamItems.Count > 0)
        {
            for (int i = 0, count = teamItems.Count; i < count; ++i)
            {
                teamItems[i].RefreshSelectState(DFCGM.current.PRIVORAPlayerClub.showTeamId);
            }
        }

        StartCoroutine(IELoad(DFCGM.current.PRIVORAPlayerClub.showTeamId));
    }

	/// <summary>
	/// On a ready-info server error the coroutine stops before any widget update, so the panel
	/// keeps its previous content.
	/// </summary>
	IEnumerator IELoad(int showTeamId)
	{
		PRIVORAGetSocietyMatchReadyInfoWrapper wrapper1 = new PRIVORAGetSocietyMatchReadyInfoWrapper();
		wrapper1.teamId = showTeamId;
		yield return StartCoroutine(wrapper1.sync());

        if (wrapper1.hasServerError)
        {
            yield break;
        }

        wrapper1.syncToMemory();

		yield return new WaitForEndOfFrame();

		// The notify runs only when no match is waiting, the stage is GLFighting and the player
		// entered. Its reply is stored before the battle button's color is read below.
		if ((!DFCGM.current.PRIVORAPlayerClub.haveWaitMatch) && statusWrapper_.stage == PRIVORAGuildMatchStage.GLFighting&&isEnter)
		{
			var wrapper = new notifyClubWaitMatch();
			yield return StartCoroutine(wrapper.sync());

            if (wrapper.hasServerError)
            {
                yield break;
            }

            wrapper.syncToMemory();
		}

		bg_.Show(statusWrapper_.stage);
		countDown_.Show(statusWrapper_.stage, wrapper1);
		// The button shows only in GLFighting for an entered player. It is white while a match is
		// waiting, black otherwise, and the effect needs all three conditions.
		btnBattle_.gameObject.SetActive(statusWrapper_.stage == PRIVORAGuildMatchStage.GLFighting&&isEnter);
		btnBattle_.image.color = DFCGM.current.PRIVORAPlayerClub.haveWaitMatch ? Color.white : Color.black;
        fxBattle_.gameObject.SetActive((statusWrapper_.stage == PRIVORAGuildMatchStage.GLFighting) && isEnter && DFCGM.current.PRIVORAPlayerClub.haveWaitMatch);

        myGuild_.Show(true, wrapper1.isMyWin, DFCGM.current.PRIVORAPlayerClub.mySociety, statusWrapper_.stage,this);
        pkGuild_.Show(false, wrapper1.isOppositeWin, DFCGM.current.PRIVORAPlayerClub.oppositeSociety, statusWrapper_.stage, this);
    }

    /// <summary>
    /// Shows the logo and hides the share, close, rank, rule and report controls. Each activeSelf
    /// check makes that step a no-op when the control is already in the target state.
    /// </summary>
    private void shareButton_click()
    {
        if(!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }

        if(shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }

        if (null == guildInfoBoard_)
        {
            guildInfoBoard_ = UIExtend.CCFindInParents<PRIVORAGuildInfoBoard>(this.transform);
        }

        if(guildInfoBoard_.CloseButton_.gameObject.activeSelf)
        {
            guildInfoBoard_.CloseButton_.gameObject.SetActive(false);
        }
        
        if (btnRank_.gameObject.activeSelf)
        {
            btnRank_.gameObject.SetActive(false);
        }

        if (btnRule_.gameObject.activeSelf)
        {
            btnRule_.gameObject.SetActive(false);
        }

        if (btnReport_.gameObject.activeSelf)
        {
            btnReport_.gameObject.SetActive(false);
        }
    }

    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);

        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("准备分享中，请稍后"), 1.5f);

        yield return new WaitForSeconds(1.5f);

        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }

        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }

        if (!guildInfoBoard_.CloseButton_.gameObject.activeSelf)
        {
            guildInfoBoard_.CloseButton_.gameObject.SetActive(true);
        }

        if (!btnRank_.gameObject.activeSelf)
        {
            btnRank_.gameObject.SetActive(true);
        }

        if (!btnRule_.gameObject.activeSelf)
        {
            btnRule_.gameObject.SetActive(true);
        }

        if (!btnReport_.gameObject.activeSelf)
        {
            btnReport_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<PRIVORAShareChooseSceneBoard>();
    }
}
