/*
 * Shows a cup-match knockout bracket board. On enable it restores a saved match id if needed, then
 * asks the server for the round timing and picks one of five countdown phases. After that it
 * fetches the bracket detail and fills whichever panel matches the cup's club count. A single
 * restartable coroutine counts the shared countDowntime down once per second; at the end it either
 * closes the board (phase 1) or calls OnEnable again to re-query. Clicking a bracket entry or the
 * champion button fetches that club's lineup and opens a ShareBoard with a temporary ArenaClub
 * built from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class CupMatchGroupInfoBorad : CCMaskBehaviour
{
    [SerializeField]
    protected Button CloseBtn;
    [SerializeField]
    protected Button joinBtn;
    [SerializeField]
    protected Button ChampionBtn;
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Text numberTxt;
    [SerializeField]
    protected Text Champion;
    [SerializeField]
    protected Button RewardBtn;
    [SerializeField]
    protected Text countdownTxt;
    [SerializeField]
    protected GameObject panle32;
    [SerializeField]
    protected GameObject panle16;
    [SerializeField]
    protected GameObject panle8;
    [SerializeField]
    protected GameObject panle4;
    [SerializeField]
    protected GameObject panle2;
    /// <summary>
    /// 0：右上阴影,1:左上阴影,2:原色,3：按钮战报图，4：按钮参赛图
    /// </summary>
    [SerializeField]
    protected Sprite[] sprite;
    [SerializeField]
    protected GameObject tx;
    [SerializeField]
    protected Button shareButton_;
    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Text buttonText;

    /// <summary>
    /// 32进
    /// </summary>
    CupMatchGroup[] cupMatchGroup32;
    /// <summary>
    /// 16进
    /// </summary>
    CupMatchGroup[] cupMatchGroup16;
    /// <summary>
    /// 8进
    /// </summary>
    CupMatchGroup[] cupMatchGroup8;
    /// <summary>
    /// 4进
    /// </summary>
    CupMatchGroup[] cupMatchGroup4;
    /// <summary>
    /// 2进
    /// </summary>
    CupMatchGroup[] cupMatchGroup2;
    /// <summary>
    /// 冠军
    /// </summary>
    CupMatchGroup[] cupMatchGroup1;
    /// <summary>
    /// 缓存
    /// </summary>
    CupMatchData[] cupMatchData = null;

    /// <summary>
    /// Entry chosen by ChampionClick or OnClick; it is set before showInfoOnClick starts, and that
    /// coroutine reads it.
    /// </summary>
    CupMatchGroup cupinfo_;

    [SerializeField]
    protected GameObject[] panle_32;
    [SerializeField]
    protected GameObject[] panle_16;
    [SerializeField]
    protected GameObject[] panle_8;
    [SerializeField]
    protected GameObject[] panle_4;
    [SerializeField]
    protected GameObject[] panle_2;

    /// <summary>
    /// Round times copied from the server's cup settings in startCounttime; the chosen countdown is
    /// measured against servertime, not the device clock.
    /// </summary>
    System.DateTime begintime;
    System.DateTime endtime;
    System.DateTime servertime;
    System.DateTime nexttime;
    System.DateTime finishtime;
    /// <summary>
    /// Seconds left in the current phase; CountDownTime decrements it each second until it goes
    /// below zero.
    /// </summary>
    int countDowntime;
    //状态
    int isend;

    /// <summary>
    /// Handle to the running countdown coroutine, kept so CountDown can stop it before starting a
    /// new one.
    /// </summary>
    IEnumerator CountDownTime_ = null;

    void Awake()
    {
        // Listeners are added once here rather than in OnEnable, which reruns after every
        // countdown and would otherwise stack duplicate handlers.
        this.joinBtn.onClick.AddListener(JoinClick);
        this.ChampionBtn.onClick.AddListener(ChampionClick);
        this.RewardBtn.onClick.AddListener(RewardClick);

        logoImage_.gameObject.SetActive(false);
        shareButton_.onClick.AddListener(shareButton_click);
        shareButton_.gameObject.SetActive(false);
        // The join button and countdown stay hidden until the server replies; load then decides
        // their visibility.
        joinBtn.gameObject.SetActive(false);
        countdownTxt.gameObject.SetActive(false);

        if (tx != null)
        {
            tx.SetActive(false);
        }
    }

    private void Start()
    {
        (CMM.current.ui.show<BarrageBorad>(transform) as BarrageBorad).SetType(BarrageType.CupMatch);
    }

    void RewardClick()
    {
        (CMM.current.ui.showScale<CupMatchRewardBoard>() as CupMatchRewardBoard).LoaData(false);
    }

    void OnEnable()
    {        
        // Must run before startCounttime so the request below carries the restored match id.
        setCupMatchAllInfoMatchId();
        StartCoroutine(startCounttime());
    }
    void setCupMatchAllInfoMatchId()
    {
        string cupMatchAllInfoMatchId = PlayerPrefs.GetString("CupMatchAllInfoMatchId");
        // Only replaces a matchId of -99, and only when a saved value exists; Convert.ToInt32
        // throws FormatException if the saved string is not numeric.
        if (!cupMatchAllInfoMatchId.Equals("") && GM.current.playerClub.matchId == -99)
        {
            GM.current.playerClub.matchId = Convert.ToInt32(cupMatchAllInfoMatchId);
        }
    }
    void ChampionClick()
    {
        // cupMatchGroup1 is filled only once load has succeeded, so clicks before then do nothing.
        if (cupMatchGroup1 != null && cupMatchGroup1.Length != 0)
        {            
            cupinfo_ = cupMatchGroup1[0];                        
            StartCoroutine(showInfoOnClick());
        }        
    }

    void OnClick(CupMatchGroup cupinfo)
    {
        cupinfo_ = cupinfo;
        // Plays the click sound, then runs the same lineup query as the champion button for the
        // given entry.
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfoOnClick());
    }

    IEnumerator showInfoOnClick()
    {       
        // Entries whose clubId or npc is -99 make no request.
        if (cupinfo_.clubId == -99 || cupinfo_.npc == -99)
        {
            yield break;
        }
        var www = new QueryCupMatchChallengerInfo();
        www.matchId = GM.current.playerClub.matchId;
        www.otherClubID = cupinfo_.clubId;
        www.otherClubAreaID = cupinfo_.clubAreaId;
        www.npc = cupinfo_.npc;
        // homeoraway is 1 only when the clicked entry is the player's own club.
        if (cupinfo_.clubId == GM.current.playerClub.id)
        {
            www.homeoraway = 1;
        }
        else
        {
            www.homeoraway = 0;
        }
        // On a server error the coroutine ends silently and no board opens.
        yield return StartCoroutine(www.sync());
        if (www.hasServerError)
        {
            yield break;
        }
        else
        {
            www.syncToMemory();
            //临时AC
            ArenaClub club = new ArenaClub();
            club.id = cupinfo_.clubId;
            club.borderId = cupinfo_.borderId;
            club.clubName = cupinfo_.name;
            club.badgeId = cupinfo_.badgeId;
            club.commonAttribute = www.commonAttribute;
            club.clubAreaName = cupinfo_.clubAreaName;
            // 如果是npc，则俱乐部不用显示球场，如果不是，则显示球场
            club.clubAreaId = (cupinfo_.npc > 0) ? -99 : cupinfo_.clubAreaId;
            club.tmpTotalCardList = www.tmpTotalCardList;
            club.lineup = www.lineup;
            club.lineupGuest = www.lineupGuest;
            club.lineupGuestCards = www.lineupGuestCards;
            club.lineupCards = www.lineupCards;
            (CMM.current.ui.show<ShareBoard>() as ShareBoard).loadDataFromGuildMatch(club, www.lineupCards, cupinfo_.clubAreaName, false);
        }
    }

    IEnumerator load()
    {
        var www = new getCupMatchDetailInfo();
        www.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(www.sync());
        if (www.hasServerError)
        {
            yield break;
        }
        else
        {
            www.syncToMemory();
            /// <summary>
            /// 该期32进16
            /// </summary>
            cupMatchGroup32 = www.clubs_32;
            /// <summary>
            /// 该期16进8
            /// </summary>
            cupMatchGroup16 = www.clubs_16;
            /// <summary>
            /// 该期8进4
            /// </summary>
            cupMatchGroup8 = www.clubs_8;
            /// <summary>
            /// 该期4进2
            /// </summary>
            cupMatchGroup4 = www.clubs_4;
            /// <summary>
            ///2进1
            /// </summary>
            cupMatchGroup2 = www.clubs_2;
            /// <summary>
            /// 冠军
            /// </summary>
            cupMatchGroup1 = www.clubs_1;

            // canChallenge 0 hides the join button; 2 swaps in sprite 3 and relabels it; 3 and any
            // other value show it with the look startCounttime set.
            if (www.canChallenge == 0)//无资格参赛
            {
                joinBtn.gameObject.SetActive(false);
            }
            else if (www.canChallenge == 2) // 进行中
            {
                joinBtn.image.sprite = sprite[3];
                buttonText.text = "战报";
                joinBtn.gameObject.SetActive(true);
            }
            else if (www.canChallenge == 3) // 已完结
            {
                joinBtn.gameObject.SetActive(true);
            }
            else
            {
                joinBtn.gameObject.SetActive(true);
            }

            // The countdown text is revealed here, after a successful detail load, although
            // CountDown may already have been writing to it.
            countdownTxt.gameObject.SetActive(true);
            loadData(cupMatchGroup32, cupMatchGroup16, cupMatchGroup8, cupMatchGroup4, cupMatchGroup2, cupMatchGroup1);
        }
    }


    void JoinClick()
    {
        // The board is reset before lastShowBoard is recorded, so the recorded name is the one
        // left after the reset.
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "CupMatchRankInfo";
        CMM.current.ui.show<CupMatchRankInfo>();        
    }
    IEnumerator startCounttime()
    {        
        // Resets the join button to its default sprite 4, text, size and colour on every pass,
        // because a countdown ending calls OnEnable and reruns this with a previous phase's look
        // still applied.
        isend = 0;
        joinBtn.image.sprite = sprite[4];
        buttonText.text = "参赛";
        joinBtn.enabled = true;
        buttonText.fontSize = 25;
        joinBtn.image.color = new Color(1f, 1f, 1f);
        joinBtn.gameObject.SetActive(false);
        var www = new getCupMatchInfo();
        www.matchId = GM.current.playerClub.matchId;
        // If the timing request fails, the detail load below is never started and the bracket
        // stays unfilled.
        yield return StartCoroutine(www.sync());
        if (www.hasServerError)
        {
            yield break;
        }
        else
        {
            www.syncToMemory();
            begintime = www.cupMatchSetting.curRoundBeginTime;
            endtime = www.cupMatchSetting.curRoundEndTime;
            servertime = www.cupMatchSetting.serverCurrentTime;
            nexttime = www.cupMatchSetting.nextRoundPreBeginTime;
            finishtime = www.cupMatchSetting.curRoundFinishTime;
            title.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "淘汰赛";
            // Final-round flag; the first three timing branches below overwrite isend, so it
            // survives only when all of begin, end and finish times have passed.
            if (GM.current.playerClub.cupMatchSetting.curRound == 5)
            {
                isend = 1;
            }
            // Both rounds are passed zero-based, e.g. startRound 1 and curRound 3 become 0 and 2.
            numberTxt.text = CupMatchRound.GetCupMatchRound(GM.current.playerClub.cupMatchSetting.startRound - 1, GM.current.playerClub.cupMatchSetting.curRound - 1);
            // Branches go in time order: before begintime → phase 2, before endtime → 0, before
            // finishtime → 3, otherwise wait for nexttime.
            if (begintime > servertime)
            {
                TimeSpan ts = begintime - servertime;
                // Whole seconds from the span; e.g. 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 +
                // 4 = 93784, with fractions of a second dropped.
                countDowntime = ts.Days * 86400 + ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
                isend = 2;
                buttonText.text = string.Format("对阵\n信息");
                buttonText.fontSize = 22;
                CountDown();
            }
            else if (endtime > servertime)
            {
                TimeSpan ts = endtime - servertime;
                countDowntime = ts.Days * 86400 + ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
                isend = 0;
                CountDown();
            }
            else if (finishtime > servertime)
            {
                TimeSpan ts = finishtime - servertime;
                countDowntime = ts.Days * 86400 + ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
                isend = 3;
                CountDown();
            }
            else
            {
                TimeSpan ts = nexttime - servertime;
                countDowntime = ts.Days * 86400 + ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
                // Keeps phase 1 if curRound was 5, so the countdown then runs to closing the cup
                // rather than to a next round.
                if (isend != 1)
                {
                    isend = 4;
                }
                // A nexttime at or before servertime gives no countdown; the ended text stays and
                // the round label is hidden.
                if (countDowntime > 0)
                {
                    CountDown();
                }
                else
                {
                    countdownTxt.text = "本届比赛已结束";
                    buttonText.fontSize = 20;
                    numberTxt.gameObject.SetActive(false);
                }
            }
            // The detail load runs after every successful timing request, whichever branch was
            // taken.
            StartCoroutine(load());
        }
    }

    void CountDown()
    {
        // Stopping the old coroutine keeps a single counter; two running together would each
        // decrement countDowntime, so it would drop two seconds per tick.
        if (CountDownTime_ != null)
            StopCoroutine(CountDownTime_);
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }

    IEnumerator CountDownTime()
    {
        // Shows every value from the start down to 0, e.g. 3 → "3, 2, 1, 0", then exits once the
        // counter reaches -1.
        while (countDowntime >= 0)
        {
            if (isend == 0)
            {
                countdownTxt.text = string.Format("本轮结束倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 1)
            {
                countdownTxt.text = string.Format("本届比赛已结束\n杯赛关闭倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 2)
            {
                countdownTxt.text = string.Format("本轮开始倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 3)
            {
                countdownTxt.text = string.Format("本轮结算倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else
            {
                countdownTxt.text = string.Format("本轮比赛已结束\n下一轮比赛倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            countDowntime--;
            yield return new WaitForSeconds(1f);
        }
        // After the loop the counter is -1, so this branch is always taken.
        if (countDowntime <= 0)// 倒计时结束
        {
            countdownTxt.text = "";
            if (isend == 1)
            {
                numberTxt.gameObject.SetActive(false);
                // In the final round the board closes itself instead of re-querying.
                UIExtend.CCClose(transform, true);
            }
            else
            {
                // Calls OnEnable directly to re-query the timing and restart the countdown for the
                // next phase; the board is not disabled and re-enabled.
                OnEnable();
            }
        }
    }

    #region 分享相关
    /// <summary>
    /// Hides the share, close, join, reward and countdown controls and shows the logo so the board
    /// can be captured without them.
    /// </summary>
    void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (CloseBtn.gameObject.activeSelf)
        {
            CloseBtn.gameObject.SetActive(false);
        }

        if (joinBtn.gameObject.activeSelf)
        {
            joinBtn.gameObject.SetActive(false);
        }
        if (countdownTxt.gameObject.activeSelf)
        {
            countdownTxt.gameObject.SetActive(false);
        }
        if (RewardBtn.gameObject.activeSelf)
        {
            RewardBtn.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Reverses shareButton_click after 0.2 s plus a 1.5 s notice, then opens
    /// ShareChooseSceneBoard; join and countdown are made active whatever their state before.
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
        if (!CloseBtn.gameObject.activeSelf)
        {
            CloseBtn.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!joinBtn.gameObject.activeSelf)
        {
            joinBtn.gameObject.SetActive(true);
        }
        if (!countdownTxt.gameObject.activeSelf)
        {
            countdownTxt.gameObject.SetActive(true);
        }
        if (!RewardBtn.gameObject.activeSelf)
        {
            RewardBtn.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
    #endregion

    public void loadData(CupMatchGroup[] clubs_32, CupMatchGroup[] clubs_16, CupMatchGroup[] clubs_8, CupMatchGroup[] clubs_4, CupMatchGroup[] clubs_2, CupMatchGroup[] clubs_1)
    {
        // Throws NullReferenceException if clubs_1 is null; an empty array or an empty first name
        // leaves the champion text and the tx object untouched.
        if (clubs_1.Length != 0 && clubs_1[0].name != string.Empty)
        {
            Champion.text = clubs_1[0].name;


            if (tx != null)
            {
                tx.SetActive(true);
            }
        }
        int cupmatchtype = GM.current.playerClub.cupMatchSetting.numberOfClubs;

        // Exactly one panel is active for counts 32, 16, 8, 4 or 2; any other count shows none and
        // skips filling.
        panle32.SetActive(cupmatchtype == 32);
        panle16.SetActive(cupmatchtype == 16);
        panle8.SetActive(cupmatchtype == 8);
        panle4.SetActive(cupmatchtype == 4);
        panle2.SetActive(cupmatchtype == 2);

        switch (cupmatchtype)
        {
            case 32:
                // In the 32-club layout, panle_32 slots 0–4 hold the rounds from 32 down to 2 and
                // slot 5 holds the round labels; the 16-club layout shifts this down by one.
                typeTxt = panle_32[5].GetComponentsInChildren<Text>();
                item_32 = GetItemChildren(panle_32[0]);
                item_16 = GetItemChildren(panle_32[1]);
                item_8 = GetItemChildren(panle_32[2]);
                item_4 = GetItemChildren(panle_32[3]);
                item_2 = GetItemChildren(panle_32[4]);
                // SaveCupMatchData must run before the SetCupMatchData calls, since every item
                // receives the cupMatchData array it builds.
                SaveCupMatchData(clubs_32);
                // The first round uses sprite 1, the next rounds sprite 0, and the last two rounds
                // fall back to sprite 2 with names added.
                SetCupMatchData(clubs_32, item_32, false, false, sprite[1]);
                SetCupMatchData(clubs_16, item_16, true, false, sprite[0]);
                SetCupMatchData(clubs_8, item_8, true, false, sprite[0]);
                SetCupMatchData(clubs_4, item_4, true, true);
                SetCupMatchData(clubs_2, item_2, true, true);
                break;
            case 16:
                typeTxt = panle_16[4].GetComponentsInChildren<Text>();
                item_16 = GetItemChildren(panle_16[0]);
                item_8 = GetItemChildren(panle_16[1]);
                item_4 = GetItemChildren(panle_16[2]);
                item_2 = GetItemChildren(panle_16[3]);
                SaveCupMatchData(clubs_16);
                SetCupMatchData(clubs_16, item_16, false, false, sprite[1]);
                SetCupMatchData(clubs_8, item_8, true, false, sprite[0]);
                SetCupMatchData(clubs_4, item_4, true, true);
                SetCupMatchData(clubs_2, item_2, true, true);
                break;
            case 8:
                item_8 = GetItemChildren(panle_8[0]);
                item_4 = GetItemChildren(panle_8[1]);
                item_2 = GetItemChildren(panle_8[2]);
                // Smaller cups have no round labels, so cupMatchData is cleared and items receive
                // null.
                cupMatchData = null;
                SetCupMatchData(clubs_8, item_8);
                SetCupMatchData(clubs_4, item_4);
                SetCupMatchData(clubs_2, item_2);
                break;
            case 4:
                item_4 = GetItemChildren(panle_4[0]);
                item_2 = GetItemChildren(panle_4[1]);
                cupMatchData = null;
                // Here the final is filled before the semifinal; the two rounds write to separate
                // item arrays.
                SetCupMatchData(clubs_2, item_2);
                SetCupMatchData(clubs_4, item_4);
                break;
            case 2:
                item_2 = GetItemChildren(panle_2[0]);
                cupMatchData = null;
                SetCupMatchData(clubs_2, item_2);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Pairs each first-round group with the label at the same index; typeTxt must hold at least
    /// clubs.Length texts or this throws IndexOutOfRangeException.
    /// </summary>
    private void SaveCupMatchData(CupMatchGroup[] clubs)
    {
        int count = clubs.Length;
        cupMatchData = null;
        cupMatchData = new CupMatchData[count];
        for (int i = 0, max = count; i < max; i++)
        {
            cupMatchData[i] = new CupMatchData()
            {
                type = typeTxt[i].text,
                data = clubs[i]
            };
        }
    }

    /// <summary>
    /// Fills item[j] from clubs[j], so the panel needs at least as many items as the server sends
    /// groups; a null sprite_ falls back to sprite 2, and an empty clubs array changes nothing.
    /// </summary>
    private void SetCupMatchData(CupMatchGroup[] clubs, CupMatchGroupPlayerInfo[] item, bool istype = false, bool addName = false, Sprite sprite_ = null)
    {
        if (sprite_ == null)
        {
            sprite_ = sprite[2];
        }
        if (clubs.Length != 0)
        {
            for (int j = 0, max = clubs.Length; j < max; j++)
            {
                item[j].loadData(clubs[j], istype, addName, cupMatchData, sprite_);
            }
        }
    }


    /// <summary>
    /// Per-round item arrays, rebuilt from the active panel on every loadData call.
    /// </summary>
    CupMatchGroupPlayerInfo[] item_32;
    CupMatchGroupPlayerInfo[] item_16;
    CupMatchGroupPlayerInfo[] item_8;
    CupMatchGroupPlayerInfo[] item_4;
    CupMatchGroupPlayerInfo[] item_2;
    /// <summary>
    /// Label texts read in hierarchy order from the label slot of the 32- or 16-club panel.
    /// </summary>
    Text[] typeTxt;

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive children, which is why
    /// loadData activates the matching panel before calling this.
    /// </summary>
    private CupMatchGroupPlayerInfo[] GetItemChildren(GameObject panel)
    {
        return panel.GetComponentsInChildren<CupMatchGroupPlayerInfo>();        
    }


}
