/*
 * Drives the guild cup knockout panel. Each time it is enabled, it restores the match id from
 * PlayerPrefs, then runs startCounttime. That coroutine fetches the round timings, picks the
 * current phase and starts a countdown. Its callback either re-runs OnEnable to refresh the panel
 * or closes it. When the timing fetch succeeds, loadData fetches both guilds' ready info, fills
 * the two CupMatchGuildPlayerInfo views, sets the challenge button text and shows the end panel.
 * The rank button opens the opponent's board with a 0.5 s click guard. The share methods hide
 * controls for a screenshot and later restore them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupMatchGuildRankInfo : CCMaskBehaviour
{
    [SerializeField] protected Text titleTxt;               //比赛标题
    [SerializeField] protected Text numberTxt;              //第几回合
    [SerializeField] protected Text countdownTxt;           //倒计时
    [SerializeField] protected Button rankBtn;              //开始排名赛
    [SerializeField] protected Text rankBtnTxt;             //开始排名赛按钮文字
    [SerializeField] protected Button RecordBtn;            //历届成绩按钮
    [SerializeField] protected Button CloseBtn;             //关闭按钮
    [SerializeField] protected Button shareButton_;         //截图按钮
    [SerializeField] protected Image logoImage_;            //截图需要的logo

    [SerializeField] protected CupMatchGuildPlayerInfo MyGuild_;  //我方工会
    [SerializeField] protected CupMatchGuildPlayerInfo PKGuild_;  //对手工会

    [SerializeField] protected GuildLeagueEnd End_;  //结束面板

    /// <summary>
    /// Time of the last accepted rank-button click, used for the 0.5 s debounce.
    /// </summary>
    float time_ = 0;

    DateTime begintime;
    DateTime endtime;
    DateTime servertime;
    DateTime nexttime;
    DateTime finishtime;
    int countDowntime;
    /// <summary>
    /// 1 when the current round is round 5, which switches the closing countdown text to the
    /// whole-cup-ended message.
    /// </summary>
    int isend = 0;

    /// <summary>
    /// Opponent data from the last loadData; null until that finishes, and RankBtnClick passes it
    /// as it is.
    /// </summary>
    MatchSociety EmenyMatchSociety_;
    /// <summary>
    /// Starts at 3 but is replaced from the ready info in loadData.
    /// </summary>
    int totalBattleNum = 3;
    int battleNum = 0;

    private void Awake()
    {
        rankBtn.onClick.AddListener(RankBtnClick);
        logoImage_.gameObject.SetActive(false);
        shareButton_.onClick.AddListener(shareButton_click);
        shareButton_.gameObject.SetActive(false);
        RecordBtn.onClick.AddListener(RecordClick);
        // Starting at -0.5 means Time.time - time_ is at least 0.5 on the first click, so that
        // click is never blocked.
        time_ = -0.5f;
    }

    public void OnEnable()
    {
        setCupMatchAllInfoMatchId();
        StartCoroutine(startCounttime());
    }

    private void setCupMatchAllInfoMatchId()
    {
        string id = PlayerPrefs.GetString("CupMatchAllInfoMatchId");
        // The stored id is used only while the in-memory matchId is -99. Convert.ToInt32 throws
        // FormatException if the stored text is not an integer.
        if (!id.Equals("") && GM.current.playerClub.matchId == -99)
        {
            GM.current.playerClub.matchId = Convert.ToInt32(id);
        }
    }

    /// <summary>
    /// 历届成绩
    /// </summary>
    private void RecordClick()
    {
        CMM.current.ui.showScale<CupMatchGuildLogBoard>();
        GM.current.playerClub.SaveParticle(transform);
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    #region 剧情函数

    private IEnumerator loadData()
    {
        GetClubSociety getClubSociety = new GetClubSociety();
        // Club society is synced first so playerClub.society holds fresh data before it is read
        // below. A server error on either request stops the coroutine before any UI changes.
        yield return StartCoroutine(getClubSociety.sync());
        if (getClubSociety.hasServerError)
            yield break;
        getClubSociety.syncToMemory();

        var mySociety = GM.current.playerClub.society;

        var getSocietyCupMatchReadyInfo = new GetSocietyCupMatchReadyInfo();
        getSocietyCupMatchReadyInfo.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(getSocietyCupMatchReadyInfo.sync());
        if (getSocietyCupMatchReadyInfo.hasServerError)
            yield break;
        getSocietyCupMatchReadyInfo.syncToMemory();

        EmenyMatchSociety_= getSocietyCupMatchReadyInfo.oppositeSociety;

        // The views are filled one frame end after the data arrives.
        yield return new WaitForEndOfFrame();

        MyGuild_.Show(true, mySociety, getSocietyCupMatchReadyInfo);
        PKGuild_.Show(false, null, getSocietyCupMatchReadyInfo);

        battleNum = getSocietyCupMatchReadyInfo.battleNum;
        totalBattleNum = getSocietyCupMatchReadyInfo.totalBattleNum;
        // isEnter 0 shows "比赛中". Otherwise the next challenge number is shown, e.g. battleNum 1 of
        // 3 gives "挑战2/3".
        if (getSocietyCupMatchReadyInfo.isEnter == 0)
        {
            rankBtnTxt.fontSize = 26;
            rankBtnTxt.text = "比赛中";
        }
        else
        {
            rankBtnTxt.fontSize = 28;
            rankBtnTxt.text = string.Format("挑战{0}/{1}", battleNum + 1, totalBattleNum);
        }

        // isWin 0 or 1 shows the end panel and hides the button text; any other value hides the
        // end panel.
        if (getSocietyCupMatchReadyInfo.isWin == 0 || getSocietyCupMatchReadyInfo.isWin == 1)
        {
            End_.gameObject.SetActive(true);
            End_.Show(getSocietyCupMatchReadyInfo.isWin);
            rankBtnTxt.gameObject.SetActive(false);
        }
        else
        {
            End_.gameObject.SetActive(false);
        }

    }

    private IEnumerator startCounttime()
    {
        isend = 0;
        // The button starts disabled and grey; only the "before round end" branch below re-enables
        // it.
        rankBtn.enabled = false;
        rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        getSocietyCupMatchInfo getSocietyCupMatchInfo = new getSocietyCupMatchInfo();
        getSocietyCupMatchInfo.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(getSocietyCupMatchInfo.sync());
        if (getSocietyCupMatchInfo.hasServerError)
            yield break;
        getSocietyCupMatchInfo.syncToMemory();

        begintime = getSocietyCupMatchInfo.cupMatchSetting.curRoundBeginTime;
        endtime = getSocietyCupMatchInfo.cupMatchSetting.curRoundEndTime;
        servertime = getSocietyCupMatchInfo.cupMatchSetting.serverCurrentTime;
        nexttime = getSocietyCupMatchInfo.cupMatchSetting.nextRoundPreBeginTime;
        finishtime = getSocietyCupMatchInfo.cupMatchSetting.curRoundFinishTime;

        // Title and round are read from playerClub.cupMatchSetting, not from the response object.
        titleTxt.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "淘汰赛";
        if (GM.current.playerClub.cupMatchSetting.curRound == 5)
        {
            isend = 1;
        }
        // Both round values are shifted down by one before being passed to GetCupMatchRound.
        numberTxt.text = CupMatchRound.GetCupMatchRound((GM.current.playerClub.cupMatchSetting.startRound - 1), (GM.current.playerClub.cupMatchSetting.curRound - 1));
        rankBtn.gameObject.SetActive(begintime < servertime);
        // Phases are tested in order: round start, round end, settlement (finish), then next
        // round. Each countdown is the whole seconds left, truncated. For example, begin 10:00:30
        // against server 10:00:00 gives 30.
        if (begintime > servertime)
        {
            TimeSpan g = begintime - servertime;
            countDowntime = (int)g.TotalSeconds;
            // When these first three countdowns reach zero they call OnEnable, which re-fetches
            // and picks the next phase.
            CountDown(countdownTxt, "本轮开始倒计时：", countDowntime, param => { OnEnable(); });
        }
        else if (endtime > servertime)
        {
            TimeSpan h = endtime - servertime;
            countDowntime = (int)h.TotalSeconds;
            CountDown(countdownTxt, "本轮结束倒计时：", countDowntime, param => { OnEnable(); });
            rankBtn.enabled = true;
            rankBtn.image.color = new Color(1, 1, 1);

        }
        else if (finishtime > servertime)
        {
            TimeSpan h = finishtime - servertime;
            countDowntime = (int)h.TotalSeconds;
            CountDown(countdownTxt, "本轮结算倒计时：", countDowntime, param => { OnEnable(); });
        }
        else
        {
            TimeSpan h = nexttime - servertime;
            countDowntime = (int)h.TotalSeconds;
            // Past finish time, a positive gap to the next round shows a closing countdown that
            // shuts the panel at zero. Otherwise only a static "ended" text is shown.
            if (countDowntime > 0)
            {
                if (isend == 1)
                {
                    CountDown(countdownTxt, "本届比赛已结束\n杯赛关闭倒计时：", countDowntime, param => { UIExtend.CCClose(transform, true); });
                }
                else
                {
                    CountDown(countdownTxt, "本轮比赛已结束\n下一轮比赛倒计时：", countDowntime, param => { UIExtend.CCClose(transform, true); });
                }
            }
            else
            {
                rankBtn.enabled = false;
                rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
                countdownTxt.text = "本轮比赛已结束";
            }
        }

        // Runs after any branch, but not when the timing request failed above.
        StartCoroutine(loadData());
    }

    #endregion

    private void RankBtnClick()
    {

        // Ignores clicks less than 0.5 s after the last accepted one, e.g. a click at 10.3 after
        // one at 10.0.
        if ((Time.time - time_) < 0.5f)
        {
            return;
        }
        time_ = Time.time;

        CMM.current.playSoundEffect("Audio/hitButton");
        // The last argument is true once all challenges are used, e.g. battleNum 3 with
        // totalBattleNum 3.
        CMM.current.ui.show<CupMatchGuildInfoBoard>().LoadData(EmenyMatchSociety_, SocietyCupMatchType.Rank, battleNum >= totalBattleNum);

    }

    #region 分享相关

    private void shareButton_click()
    {
        // Shows the logo and hides the share, close, rank button and countdown controls so they
        // are not in the screenshot.
        if (logoImage_.gameObject.activeSelf == false)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf == true)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (CloseBtn.gameObject.activeSelf == true)
        {
            CloseBtn.gameObject.SetActive(false);
        }
        if (rankBtn.gameObject.activeSelf == true)
        {
            rankBtn.gameObject.SetActive(false);
        }
        if (countdownTxt.gameObject.activeSelf == true)
        {
            countdownTxt.gameObject.SetActive(false);
        }
    }

    private IEnumerator waitForScreenShot()
    {
        // After 0.2 s a 1.5 s notice is shown. Once it ends, the controls hidden for the
        // screenshot come back, the logo is hidden and the share board opens.
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (shareButton_.gameObject.activeSelf == false)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (CloseBtn.gameObject.activeSelf == false)
        {
            CloseBtn.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf == true)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (rankBtn.gameObject.activeSelf == false)
        {
            // The rank button is made active here whatever its state was before the share started.
            rankBtn.gameObject.SetActive(true);
        }
        if (countdownTxt.gameObject.activeSelf == false)
        {
            countdownTxt.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }

    #endregion
}
