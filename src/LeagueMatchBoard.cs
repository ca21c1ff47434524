/*
 * Drives the league main screen. Each time it is enabled, onload syncs league state through
 * LeagueWrapper and picks the background by league level. It then shows one of three things:
 * today's opponent, the own club's border once the match count reaches 15, or a tip when the
 * league is closed. Finally it writes the server date. Start, which runs after the first OnEnable,
 * loads the own club's border, switches the music and wires every button. The week_ and
 * endLeagueCount_ values set by onload decide in startClick whether a match can begin, and
 * tempTime_ is one half-second tap throttle shared by three buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeagueMatchBoard : CCMaskBehaviour
{

    [SerializeField]
    Image redImage;

    [SerializeField]
    Sprite[] bgSprites_;


    [SerializeField]
    Image bgImage_;

    [SerializeField]
    Text title_;

    [SerializeField]
    Text countText_;

    [SerializeField]
    protected Transform clubBorderTransA_;

    [SerializeField]
    protected GameObject clubBorderA_;

    [SerializeField]
    Text nameA_;

    [SerializeField]
    protected Transform clubBorderTransB_;

    [SerializeField]
    protected GameObject clubBorderB_;

    [SerializeField]
    Text nameB_;

    [SerializeField]
    Text time_;

    [SerializeField]
    Text month_;

    [SerializeField]
    Text day_;

    [SerializeField]
    Text tip_;

    [SerializeField]
    GameObject board_;
  

    [SerializeField]
    Button teamABtn_;

    [SerializeField]
    Button teamBBtn_;

    [SerializeField]
    Button startGameBtn_;

    [SerializeField]
    Button raceTableBtn_;

    [SerializeField]
    Button matchScoreLogBtn_;

    [SerializeField]
    Button rewardBtn_;

    [SerializeField]
    Button shopBtn_;

    [SerializeField]
    Button shotBtn_;

    [SerializeField]
    Button teamOurBtn_;



    [SerializeField]
    GameObject boardSelf_;


    [SerializeField]
    Image teamOur_;

    [SerializeField]
    protected Transform clubBorderTransOur_;

    [SerializeField]
    protected GameObject clubBorderOur_;


    [SerializeField]
    Text nameOur_;

    [SerializeField]
    protected GuideBoard805Close buttonBack_;

    ArenaClub leagueClub = null;

    ArenaClub enemyClubInfo = null;

    Card[] enemyCardInfos = null;

    int week_ = 0;

   
    int endLeagueCount_ = 0;

    bool isExe = false;

    #region 时间处理
     /// <summary>
     /// Time.time of the last accepted tap in showClick, rewardClick or shopClick; a tap on any of
     /// them within 0.5 s of it is ignored.
     /// </summary>
     float tempTime_;

    /// <summary>
    /// 获取当前月
    /// </summary>
    string setMatch(int id)
    {
        // Ids 1 to 12 map to upper-case English month names; any other id returns the empty
        // string.
        string arash = "";
        if (id == 1) { arash = "JANUARY"; }
        else if (id == 2) { arash = "FEBRUARY"; }
        else if (id == 3) { arash = "MARCH"; }
        else if (id == 4) { arash = "APRIL"; }
        else if (id == 5) { arash = "MAY "; }
        else if (id == 6) { arash = "JUNE "; }
        else if (id == 7) { arash = "JULY"; }
        else if (id == 8) { arash = "AUGUST"; }
        else if (id == 9) { arash = "SEPTEMBER"; }
        else if (id == 10) { arash = "OCTOBER"; }
        else if (id == 11) { arash = "NOVEMBER"; }
        else if (id == 12) { arash = "DECEMBER"; }
        return arash;
    }

    /// <summary>
    /// 将星期几转化为数字
    /// </summary>
    int getWeekDay(string day)
    {
        int result = 0;

        // Only the English DayOfWeek names match, giving Monday 1 through Sunday 7; any other
        // string returns 0.
        switch(day){
            case "Monday":
                result = 1;
                break;
            case "Tuesday":
                result = 2;
                break;
            case "Wednesday":
                result = 3;
                break;
            case "Thursday":
                result = 4;
                break;
            case "Friday":
                result = 5;
                break;
            case "Saturday":
                result = 6;
                break;
            case "Sunday":
                result = 7;
                break;
        }

        return result;
    }
    #endregion
   


    void OnEnable()
    {
        // The attack marker starts hidden on every enable and reappears only if the new sync asks
        // for it.
        redImage.gameObject.SetActive(false);
        StartCoroutine(onload());
    }

    IEnumerator onload()
    {
        // Both team buttons stay hidden until the sync shows an open league with matches left; a
        // server error leaves them hidden and the date fields unchanged.
        teamABtn_.gameObject.SetActive(false);

        teamBBtn_.gameObject.SetActive(false);

        LeagueWrapper wrapper = new LeagueWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
            yield break;

        enemyClubInfo = wrapper.enemyClubInfo;

        endLeagueCount_ = wrapper.endLeagueCount;

        // enemyClubInfo and endLeagueCount_ are kept for the click handlers, and the playerClub
        // fields used below are read only after syncToMemory.
        wrapper.syncToMemory();

        // The red marker shows only when notifyBeAttack is 2 or more.
        if (wrapper.notifyBeAttack > 1)
        {
            redImage.gameObject.SetActive(true);
        }
        

        // Below 2 uses sprite 0, 2–4 sprite 1, 5–7 sprite 2, 8–10 sprite 3, 11–13 sprite 4, and 14
        // and up sprite 5, so bgSprites_ needs six entries; level 6 picks index 2.
        if (GM.current.playerClub.leagueMatchLevel < 2)
        {
            bgImage_.sprite = bgSprites_[0];
        }
        else if (GM.current.playerClub.leagueMatchLevel < 5)
        {
            bgImage_.sprite = bgSprites_[1];

        }
        else if (GM.current.playerClub.leagueMatchLevel < 8)
        {
            bgImage_.sprite = bgSprites_[2];

        }
        else if (GM.current.playerClub.leagueMatchLevel < 11)
        {
            bgImage_.sprite = bgSprites_[3];

        }
        else if (GM.current.playerClub.leagueMatchLevel < 14)
        {
            bgImage_.sprite = bgSprites_[4];

        }
        else
        {
            bgImage_.sprite = bgSprites_[5];

        }

        // The title is hidden while its text changes and shown again afterwards; month_ and day_
        // below follow the same pattern.
        title_.gameObject.SetActive(false);

        string leagueName = CCEntityFactory.create<LeagueMatchesName>(GM.current.playerClub.leagueMatchLevel).name;
        title_.text = string.Format(l.localize("{0}联赛"), leagueName);

        title_.gameObject.SetActive(true);

        if (wrapper.isOpenMatch == 1)
        {
            // Fewer than 15 matches played shows today's opponent board; otherwise the own club's
            // border is shown instead.
            if (GM.current.playerClub.leagueMatchCount < 15)
            {
                board_.SetActive(true);

                tip_.gameObject.SetActive(false);

                teamABtn_.gameObject.SetActive(true);

                teamBBtn_.gameObject.SetActive(true);

                leagueClub = GM.current.playerClub.leagueClub;

                nameB_.text = leagueClub.clubName;

                // The border prefab path comes from GetBorderId with the opponent's border and
                // club id; SetParent with false keeps the prefab's local layout under
                // clubBorderTransB_.
                GameObject bObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(leagueClub.borderId, leagueClub.id));
                clubBorderB_ = GameObject.Instantiate(bObj);
                clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
                BorderAvter border2 = clubBorderB_.GetComponent<BorderAvter>();
                border2.load(leagueClub.badgeId, MatchType.None, false, true, true);
                border2.loadWorldRank(leagueClub.id);

                countText_.text = string.Format(l.localize("第{0}轮主场"), GM.current.playerClub.leagueMatchCount);

                // week_ is the server day as 1 (Monday) to 7 (Sunday); it is set only on this
                // branch, so otherwise it keeps its last value, 0 at first.
                week_ = getWeekDay(GM.current.playerClub.serverCurrentTime.DayOfWeek.ToString());
                // Day w allows matches number 2w-1 and 2w, so a count of 2w+1 means both are done.
                // The start button is then darkened and the text says the next match opens after
                // midnight; on Wednesday (3) a count of 7 hits this case.
                if (week_ * 2 + 1 == GM.current.playerClub.leagueMatchCount)
                {
                    startGameBtn_.GetComponent<Image>().color = Color.black;
                    time_.text = "24：00后比赛开启";
                }
                else
                {
                    // This Sunday check reads the wrapper's curTime rather than the
                    // serverCurrentTime used for week_; on Sunday the text announces the season's
                    // end instead of today's deadline.
                    if (wrapper.curTime.DayOfWeek.ToString() == "Sunday")
                    {
                        time_.text = "24：00后本季联赛截止";
                    }
                    else
                    {
                        time_.text = "24：00比赛截止";
                    }

                }
                


            }
            else
            {
                board_.SetActive(false);

                tip_.gameObject.SetActive(false);

                boardSelf_.SetActive(true);
              
                leagueWeekEnd();
            }
        }
        else
        {
            // With the league not open, the opponent board is hidden and only the tip is shown.
            board_.SetActive(false);

            tip_.gameObject.SetActive(true);
        }

       

        month_.gameObject.SetActive(false);
        day_.gameObject.SetActive(false);
        

        // The month number picks a name through setMatch, and the day is written as a plain
        // number.
        month_.text = setMatch(GM.current.playerClub.serverCurrentTime.Month);

        day_.text = GM.current.playerClub.serverCurrentTime.Day.ToString();

        month_.gameObject.SetActive(true);
        day_.gameObject.SetActive(true);

    }

    //在没打比赛的时候显示俱乐部的边框
    void leagueWeekEnd()
    {
        nameOur_.text = GM.current.playerClub.name;

         GameObject bObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        // onload has already activated the serialized boardSelf_; the field is then pointed at the
        // new border instance parented under clubBorderTransOur_.
        boardSelf_ = GameObject.Instantiate(bObj);
        boardSelf_.transform.SetParent(clubBorderTransOur_.transform, false);
        BorderAvter border3 = boardSelf_.GetComponent<BorderAvter>();
        border3.load(GM.current.playerClub.badgeId, MatchType.None,true, true, true);
        border3.loadWorldRank(-99);
    }

    void Start()
    {
        // buttonBack_ receives the music name that was current before the standby track below
        // replaces it and is set to loop.
        buttonBack_.loadData(CMM.current.oldBackgroundMusicName);
        CMM.current.playBackgroudMusic("Audio/standByEnterGame");
        CMM.current.backgroudMusic.loop = true;

        nameA_.text = GM.current.playerClub.name;

        GameObject aObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = GameObject.Instantiate(aObj);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        // The own club uses its plain borderId and -99 for loadWorldRank, while the opponent's
        // border goes through GetBorderId with its club id.
        BorderAvter border = clubBorderA_.GetComponent<BorderAvter>();
        border.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        border.loadWorldRank(-99);


        // Listeners are added once here rather than in OnEnable, so re-enabling the board does not
        // add duplicates.
        teamBBtn_.onClick.AddListener(showClick);

        // teamABtn_ and teamOurBtn_ both open the own club's lineup.
        teamABtn_.onClick.AddListener(showClickSelf);

        teamOurBtn_.onClick.AddListener(showClickSelf);

        startGameBtn_.onClick.AddListener(startClick);

        raceTableBtn_.onClick.AddListener(raceTableClick);

        matchScoreLogBtn_.onClick.AddListener(matchScoreLogClick);


        rewardBtn_.onClick.AddListener(rewardClick);

        shopBtn_.onClick.AddListener(shopClick);

        shotBtn_.onClick.AddListener(shotClick);

        // When playerClub.isJinRuLianSaiYinDao() returns true, EnterLeagueBoard is shown on top of
        // this board.
        if (GM.current.playerClub.isJinRuLianSaiYinDao())
        {
            CMM.current.ui.show<EnterLeagueBoard>();
        }
    }


    void startClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // A match can start only when leagueMatchCount equals 2w-1 or 2w for today's week_ w; on
        // Tuesday (2), counts 3 and 4 pass. Any other count shows the same done-for-today message
        // in both remaining branches.
        if (week_ * 2 - 1 == GM.current.playerClub.leagueMatchCount || week_ * 2 == GM.current.playerClub.leagueMatchCount)
        {
            StartCoroutine(StartGame());
        }
        else if (endLeagueCount_ == 0)
        {
            CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "你今天的两次联赛对战已经完成了！");
        }
        else
        {
            CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "你今天的两次联赛对战已经完成了！");
        }
    }

    IEnumerator StartGame()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
       

        isExe = false;
     

    }

    void showClickSelf()
    {
        StartCoroutine(lineupClickValue());
    }

    IEnumerator lineupClickValue()
    {
        // Fetches the own club's society data by its id; on a server error nothing is shown.
        GetSocietyClubInfoByIdWrapper societyWrapper = new GetSocietyClubInfoByIdWrapper();
        societyWrapper.societyClubId = GM.current.playerClub.id;
        yield return StartCoroutine(societyWrapper.sync());

        if (societyWrapper.hasServerError)
            yield break;

        societyWrapper.syncToMemory();

        // Identity fields come from the local player club and the lineup data from the fetch; the
        // area id is the user's current one.
        ArenaClub arenaClubInfo = new ArenaClub();
        arenaClubInfo.id = GM.current.playerClub.id;
        arenaClubInfo.borderId = GM.current.playerClub.borderId;
        arenaClubInfo.clubName = GM.current.playerClub.name;
        arenaClubInfo.badgeId = GM.current.playerClub.badgeId;
        arenaClubInfo.commonAttribute = societyWrapper.commonAttribute;
        arenaClubInfo.tmpTotalCardList = societyWrapper.tmpTotalCardList;
        arenaClubInfo.lineup = societyWrapper.lineup;
        arenaClubInfo.captainCardId = societyWrapper.lineup.captainCardId;
        arenaClubInfo.lineupGuest = societyWrapper.lineupGuest;
        arenaClubInfo.lineupGuestCards = societyWrapper.lineupGuestCards;
        arenaClubInfo.lineupCards = societyWrapper.lineupCards;
        arenaClubInfo.clubAreaId = CMM.current.user.areaId;

        CMM.current.ui.show<ShareBoard>().loadData(arenaClubInfo, societyWrapper.lineupCards);
    }

    void showClick()
    {
        // The click sound plays even when the throttle below drops the tap.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (Time.time - tempTime_ < 0.5f)
            return;

        tempTime_ = Time.time;
        ArenaClub arenaClubInfo = new ArenaClub();
        // Copies the opponent data saved by the last onload into a fresh ArenaClub for ShareBoard.
        arenaClubInfo.id = enemyClubInfo.id;
        arenaClubInfo.borderId = enemyClubInfo.borderId;
        arenaClubInfo.clubName = enemyClubInfo.clubName;
        arenaClubInfo.badgeId = enemyClubInfo.badgeId;
        arenaClubInfo.formationId = enemyClubInfo.formationId;
        arenaClubInfo.commonAttribute = enemyClubInfo.commonAttribute;
        arenaClubInfo.tmpTotalCardList = enemyClubInfo.tmpTotalCardList;
        arenaClubInfo.lineup = enemyClubInfo.lineup;
        arenaClubInfo.lineupCards = enemyClubInfo.lineupCards;

        arenaClubInfo.cardStartingIds = enemyClubInfo.cardStartingIds;
        arenaClubInfo.captainCardId = enemyClubInfo.captainCardId;

        arenaClubInfo.clubAreaId = enemyClubInfo.clubAreaId;

        // The opponent's lineup cards are kept in enemyCardInfos and also passed as ShareBoard's
        // card list.
        enemyCardInfos = enemyClubInfo.lineupCards;
        CMM.current.ui.show<ShareBoard>().loadData(arenaClubInfo, enemyCardInfos);
    }

    public void raceTableClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<leagueRaceTableBoard>();
    }

    void matchScoreLogClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<LeaguematchLogBoard>();
    }

    void rewardClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (Time.time - tempTime_ < 0.5f)
            return;

        tempTime_ = Time.time;
        // The reward board is loaded for the club's current league level.
        CMM.current.ui.show<LeagueRewardBoard>().load(GM.current.playerClub.leagueMatchLevel);
    }


    void shopClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (Time.time - tempTime_ < 0.5f)
            return;

        tempTime_ = Time.time;
        CMM.current.ui.show<ShopLeagueBoard>();
    }

    void shotClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(shot());
    }

    IEnumerator shot()
    {
        LeagueShotWrapper shotWrapper = new LeagueShotWrapper();
        yield return StartCoroutine(shotWrapper.sync());

        // On a server error the shot board is not opened; otherwise it gets the rank the sync
        // returned.
        if (shotWrapper.hasServerError)
            yield break;

        shotWrapper.syncToMemory();

        CMM.current.ui.show<LeagueShotBoard>().load(shotWrapper.shotRank);

    }


}
