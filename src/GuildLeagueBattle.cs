/*
 * Shows the guild league round: LoadData builds one GuildLeagueBattleTeamItem per team in the
 * status wrapper and picks a team, then RefreshData stores it in GM.current.playerClub.showTeamId,
 * marks the selected item and starts IELoad. IELoad fetches that team's ready info and, from the
 * status wrapper's stage, shows the prepare (2), fighting (3) or end (4) panel while both
 * GuildLeaguePlayerInfo panels get the fetched data. Team items call RefreshData back when
 * clicked, and IELoad reads info_ and wrapper_, so LoadData must run before RefreshData.
 * shareButton_click hides the board's buttons and shows the logo; waitForScreenShot restores them
 * and opens ShareChooseSceneBoard.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

public class GuildLeagueBattle : MonoBehaviour
{
    [SerializeField]
    protected Text Season_;
    [SerializeField]
    protected Button BtnRank_;
    [SerializeField]
    protected Button BtnRule_;
    [SerializeField]
    protected Button BtnReport_;
    [SerializeField]
    protected Text ReportText_;
    [SerializeField]
    protected GuildLeaguePlayerInfo MyGuild_;
    [SerializeField]
    protected GuildLeaguePlayerInfo PKGuild_;
    [SerializeField]
    protected GuildLeaguePrepare Prepare_;
    [SerializeField]
    protected GuildLeagueFighting Fighting_;
    [SerializeField]
    protected GuildLeagueEnd End_;
    [SerializeField]
    protected Transform TeamGroup_;
    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;

    private Society info_;
    /// <summary>
    /// IELoad reads stage and serverTime from this, so it must be set before RefreshData runs.
    /// </summary>
    private GetSocietyMatchStatusWrapper wrapper_;
	public GuildInfoBoard guildInfoBoard_;
    public List<GuildLeagueBattleTeamItem> teamItems;

    /// <summary>
    /// Set when the rank board opens, so the next LoadData returns to the team shown before instead
    /// of choosing one.
    /// </summary>
    public bool showLastTeam = false;

    // Use this for initialization
    void Start()
    {
        BtnReport_.onClick.AddListener(ReportClick);
        BtnRank_.onClick.AddListener(OnRankClick);
        BtnRule_.onClick.AddListener(OnRuleClick);
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);
    }

    void OnRuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        LeagueRule show = CMM.current.ui.show<LeagueRule>();
        show.load(RuleType.GuildLeagueRankRule);
        show.setTitleText("公会联赛规则");
    }

    void ReportClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<GuildMatchLogBoard>().LoadData(GM.current.playerClub.showTeamId);
    }

    void OnRankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<RankBoard>().initBoard(RankType.GuildLeague);
        // The flag is read by the next LoadData, which clears it once used.
        showLastTeam = true;
    }

    public void LoadData(Society info, GetSocietyMatchStatusWrapper wrapper)
    {
        info_ = info;
        wrapper_ = wrapper;
        Season_.text = string.Format("第{0}轮", wrapper.round);
        teamItems = new List<GuildLeagueBattleTeamItem>();
        // Old items are removed and the list rebuilt on every load; with no teams, RefreshData is
        // not called and the panels are left as they were.
        UIExtend.CCRemoveAllChildren(TeamGroup_);
        if (wrapper.teams != null && wrapper.teams.Length > 0)
        {
            int teamId = 0;
            
            // When showTeamId holds -99 the remembered team is ignored and the loops below choose
            // instead.
            if(showLastTeam && GM.current.playerClub.showTeamId != -99)
            {
                showLastTeam = false;
                teamId = GM.current.playerClub.showTeamId;
            }
            else
            {
                // The first team with curStage above 2 and not 6 is taken, but the second loop
                // overrides it with a team whose myEnter is 1. Teams 0, 1, 2 at stages 1, 3, 4
                // give 1, or 2 if team 2 has myEnter 1; with no match teamId stays 0.
                for (int i = 0, max = wrapper.teams.Length; i < max; ++i)
                {
                    if (wrapper.teams[i].curStage > 2 && wrapper.teams[i].curStage != 6)
                    {
                        teamId = wrapper.teams[i].teamId;
                        break;
                    }
                }
                for (int i = 0, max = wrapper.teams.Length; i < max; ++i)
                {
                    if (wrapper.teams[i].myEnter == 1)
                    {
                        teamId = wrapper.teams[i].teamId;
                        break;
                    }
                }
            }
            for (int i = 0, max = wrapper.teams.Length; i < max; ++i)
            {
                GuildLeagueBattleTeamItem item = CMM.current.ui.show<GuildLeagueBattleTeamItem>(TeamGroup_);
                item.LoadData(wrapper.teams[i], this);
                teamItems.Add(item);
            }
            RefreshData(teamId);
        }
    }

    public void RefreshData(int showTeamId)
    {
        // Stored in shared player state so ReportClick and a later LoadData use the same team.
        GM.current.playerClub.showTeamId = showTeamId;
        if (teamItems != null && teamItems.Count > 0)
        {
            for (int i = 0, max = teamItems.Count; i < max; ++i)
            {
                teamItems[i].RefreshSelectState(GM.current.playerClub.showTeamId);
            }
        }
        // The team number in the label comes from getCapitalizationNum applied to showTeamId.
        ReportText_.text = string.Format("{0}队战报", GM.current.playerClub.getCapitalizationNum(GM.current.playerClub.showTeamId));
        StartCoroutine(IELoad(GM.current.playerClub.showTeamId));
    }

    /// <summary>
    /// 加载
    /// </summary>
    /// <returns></returns>
    IEnumerator IELoad(int showTeamId)
    {
        GetSocietyMatchReadyInfoWrapper wrapper = new GetSocietyMatchReadyInfoWrapper();
        wrapper.teamId = showTeamId;

        yield return StartCoroutine(wrapper.sync());

        // On a server error the panels keep their previous content.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
        // Both panels get the same fetched wrapper; only the own-guild one (first argument true)
        // gets info_, and each is told whether the stage is 4.
        MyGuild_.Show(true, info_,wrapper,wrapper_.stage == 4,this);
        PKGuild_.Show(false, null, wrapper, wrapper_.stage == 4, this);
        // At most one of the three stage panels is active: stage 2, 3 or 4 selects one, any other
        // stage hides all three.
        Prepare_.gameObject.SetActive(wrapper_.stage == 2);
        if(Prepare_.gameObject.activeSelf)
        {
            Prepare_.Show(wrapper_.serverTime, wrapper.fightStartTime);
        }
        Fighting_.gameObject.SetActive(wrapper_.stage == 3);
        if(Fighting_.gameObject.activeSelf)
        {
           Fighting_.Show(wrapper_,wrapper);
        }
        End_.gameObject.SetActive(wrapper_.stage == 4);
        if(End_.gameObject.activeSelf)
        {
            End_.Show(wrapper.isWin);
        }
        yield break;
    }

    void shareButton_click()
    {
        if(!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);

        }
        // The parent GuildInfoBoard is looked up once and then cached for waitForScreenShot.
        if (guildInfoBoard_ == null)
        {
            guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
        }
        if (guildInfoBoard_.CloseButton_.gameObject.activeSelf)
        {
            guildInfoBoard_.CloseButton_.gameObject.SetActive(false);
        }
        if (BtnRank_.gameObject.activeSelf)
        {
            BtnRank_.gameObject.SetActive(false);
        }
        if (BtnRule_.gameObject.activeSelf)
        {
            BtnRule_.gameObject.SetActive(false);

        }
        if (BtnReport_.gameObject.activeSelf)
        {
            BtnReport_.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// Waits 0.2 seconds, shows a 1.5 second notice, waits another 1.5 seconds, then reverses each
    /// change shareButton_click made before opening ShareChooseSceneBoard; it relies on
    /// guildInfoBoard_ cached there.
    /// </summary>
    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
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
        if (!BtnRank_.gameObject.activeSelf)
        {
            BtnRank_.gameObject.SetActive(true);
        }
        if (!BtnRule_.gameObject.activeSelf)
        {
            BtnRule_.gameObject.SetActive(true);

        }
        if (!BtnReport_.gameObject.activeSelf)
        {
            BtnReport_.gameObject.SetActive(true);

        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
