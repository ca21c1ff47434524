/*
 * Shows one row of a match-record list: load picks the opponent side of a PataMeterClub by
 * homeOrAway, fills in its name, strength, border prefab and the win, draw or loss look, and keeps
 * the record for the button handlers. The icon button runs a coroutine that queries the opponent's
 * lineup and opens a ShareBoard. The result button queries the match detail and opens a
 * LeagueFightDetailBoard. load has to run before either button is pressed, because both handlers
 * read pataMeterClub. The icon and ranking handlers share time_ as a 0.5 second tap guard.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PataBattleReportCell : CCMaskBehaviour
{
    /// <summary>
    /// SetData replaces its sprite with one of the img entries, so the row's background follows the
    /// result.
    /// </summary>
    [SerializeField] protected Image Bgimage;
    /// <summary>
    /// Parent under which load places the instantiated border prefab.
    /// </summary>
    [SerializeField] protected RectTransform clubBorderTrans;
    /// <summary>
    /// load overwrites this with the border instance it creates.
    /// </summary>
    [SerializeField] protected GameObject clubBorder;
    [SerializeField] protected Text ClubName;
    [SerializeField] protected Text ClubCombat;      
    [SerializeField] protected Button IconBtn;
    [SerializeField] protected Button ResultBtn;
    [SerializeField] protected Button RankingBtn;
    [SerializeField] protected Text HostAndGuest;     
    [SerializeField] protected Image UpAndDownImg;    
    [SerializeField] protected Text UpAndDownTxt;     
    [SerializeField] protected Text WinAndDefeat;     
    [SerializeField] protected Image isWinImg;        
         
    /// <summary>
    /// Index 0, 1 and 2 hold the draw, win and loss backgrounds that SetData copies into Bgimage.
    /// SetData's btn flag shows or hides index 3.
    /// </summary>
    [SerializeField] protected  Image[] img;

    [SerializeField] protected Text scoreText;        
    [SerializeField] protected Text rangkingbtn;      
    [SerializeField] protected Text daytimeText;
    private PataMeterClub pataMeterClub;

    /// <summary>
    /// gameReaultValue reuses this single table and overwrites its fields on every result click
    /// before passing it to the detail board.
    /// </summary>
    private LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();
    private int homeoraway;
    /// <summary>
    /// Time of the last accepted tap for both click and showEnemyInfoClick.
    /// </summary>
    private float time_;

    void Start()
    {
        ResultBtn.onClick.AddListener(Resultclick);
        // The up/down image and the ranking button start hidden, and nothing in this class shows
        // them again.
        UpAndDownImg.gameObject.SetActive(false);
        RankingBtn.gameObject.SetActive(false);
        RankingBtn.onClick.AddListener(click);
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets the first tap pass the guard: at Time.time 0, 0 - (-0.5) = 0.5,
        // which is not below 0.5.
        time_ = -0.5f;
    }

    public void load(PataMeterClub clud)
    {
        pataMeterClub = clud;
        homeoraway = clud.homeOrAway;
        // A homeOrAway of 0 means this player is the home side, so the row shows the enemy fields.
        // Any other value means this player was the enemy side, so the row shows the home club.
        if (pataMeterClub.homeOrAway == 0)
        {
            ClubName.text = clud.enemyClubName;
            ClubCombat.text = clud.enemyClubStrength.ToString();
            // GetBorderId's result names the prefab under Prefabs/Border/. The instance is
            // parented with worldPositionStays false, so it takes its layout locally from
            // clubBorderTrans.
            GameObject goPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" +
                                                                      GM.current.playerClub.GetBorderId(
                                                                          clud.enemyClubBorderId, clud.enemy, -99));
            clubBorder = Object.Instantiate(goPrefab);
            clubBorder.transform.SetParent(clubBorderTrans.transform, false);
            BorderAvter clubBorderAvater = clubBorder.GetComponent<BorderAvter>();
            clubBorderAvater.load(clud.enemyClubBadgeId, MatchType.None, false, true, true);
            clubBorderAvater.loadWorldRank(clud.enemy, -99);
            // The score always lists home goals first: homeGoal 2 and enemyGoal 1 reads "2:1" and
            // counts as a win on this side.
            scoreText.text = clud.homeGoal + ":" + clud.enemyGoal;

            if (pataMeterClub.homeGoal > pataMeterClub.enemyGoal)
            {
                SetData(img[1], false, "胜利", "", true, "主");
            }
            else if (pataMeterClub.homeGoal == pataMeterClub.enemyGoal)
            {
                SetData(img[0], false, "平局", "", true, "主");
            }
            else
            {
                SetData(img[2], false, "失败", "", true, "主");
            }
        }
        else
        {
            ClubName.text = clud.homeClubName;
            ClubCombat.text = clud.homeClubStrength.ToString();
            GameObject goPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" +
                                                                      GM.current.playerClub.GetBorderId(
                                                                          clud.homeClubBorderId, clud.homeClubId, -99));
            clubBorder = Object.Instantiate(goPrefab);
            clubBorder.transform.SetParent(clubBorderTrans.transform, false);
            BorderAvter clubBorderAvater = clubBorder.GetComponent<BorderAvter>();
            clubBorderAvater.load(clud.homeClubBadgeId, MatchType.None, false, true, true);
            clubBorderAvater.loadWorldRank(clud.homeClubId, -99);
            clubBorderAvater.changImg(0.75f, 1.2f);
            scoreText.text = clud.homeGoal + ":" + clud.enemyGoal;

            // On this side the player's goals are enemyGoal: homeGoal 1 and enemyGoal 2 gives a
            // win while the score still reads "1:2".
            if (pataMeterClub.enemyGoal > pataMeterClub.homeGoal)
            {
                SetData(img[1], false, "胜利", "", true, "客");
            }
            else if (pataMeterClub.homeGoal == pataMeterClub.enemyGoal)
            {
                SetData(img[0], false, "平局", "", true, "客");
            }
            else
            {
                SetData(img[2], false, "失败", "", true, "客");
            }
        }

        // The date is year, month and day joined with dots, and month and day are not zero-padded.
        daytimeText.text = clud.ctime.Year + "." + clud.ctime.Month + "." + clud.ctime.Day;
    }

    /// <summary>
    /// Applies the result look: copies bg's sprite into Bgimage and sets the result, up/down and
    /// home/guest labels. Every call in this class passes btn false and an empty udtxt, so img[3]
    /// is hidden and the up/down text is cleared. With ismove true, the date and home/guest texts
    /// move 40 local units right from wherever they currently are, so each call shifts them again.
    /// </summary>
    private void SetData(Image bg, bool btn, string wd, string udtxt, bool ismove, string hg)
    {
        Bgimage.sprite = bg.sprite;
        img[3].gameObject.SetActive(btn);
        WinAndDefeat.text = wd;
        UpAndDownTxt.text = udtxt;
        HostAndGuest.text = hg;
        if (ismove)
        {
            daytimeText.transform.localPosition = new Vector3(daytimeText.transform.localPosition.x + 40,
                daytimeText.transform.localPosition.y, daytimeText.transform.localPosition.z);
            HostAndGuest.transform.localPosition = new Vector3(HostAndGuest.transform.localPosition.x + 40,
                HostAndGuest.transform.localPosition.y, HostAndGuest.transform.localPosition.z);
        }
    }

    protected void click()
    {
        // Taps less than 0.5 seconds after the last accepted one are dropped. The icon button uses
        // the same time_, so a tap on either button blocks both.
        if (Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;

        CMM.current.playSoundEffect("Audio/hitButton");
        // Remaining revenge attempts are 3 minus those used. With 3 or more used, the count is
        // below 1 and the message is shown.
        int chtimes = 3 - QualifyingBoard.Instance.qualifyInfo.qualifyRevengeTimes;
        if (chtimes < 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("复仇次数已用完"), 1.5f);
            return;
        }
    }

    private void showEnemyInfoClick()
    {
        if (Time.time - time_ < 0.5f)
        {
            return;
        }

        this.time_ = Time.time;
        StartCoroutine(OnEnemyInfoClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Fetches the opponent's data and stops without showing anything on a server error. It then
    /// builds an ArenaClub from the record's opponent fields plus the query's lineups and opens the
    /// share board with it.
    /// </summary>
    IEnumerator OnEnemyInfoClick()
    {

        QueryPataMatchChallengerInfo arenaQuery = new QueryPataMatchChallengerInfo();
        // The opponent id, area and NPC id follow the same side choice as load.
        arenaQuery.otherClubID = pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemy : pataMeterClub.homeClubId;
        arenaQuery.npc = pataMeterClub.NpcId;
        arenaQuery.otherClubAreaID = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubAreaId
            : pataMeterClub.homeClubAreaId;
        yield return StartCoroutine(arenaQuery.sync());
        if (arenaQuery.hasServerError)
        {
            yield break;
        }

        arenaQuery.syncToMemory();

        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemy : pataMeterClub.homeClubId;
        arenaClub.borderId = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubBorderId
            : pataMeterClub.homeClubBorderId;
        arenaClub.clubName = pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemyClubName : pataMeterClub.homeClubName;
        arenaClub.badgeId = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubBadgeId
            : pataMeterClub.homeClubBadgeId;
        arenaClub.commonAttribute = arenaQuery.commonAttribute;
        arenaClub.tmpTotalCardList = arenaQuery.tmpTotalCardList;
        arenaClub.lineup = arenaQuery.lineup;
        arenaClub.lineupGuest = arenaQuery.lineupGuest;
        arenaClub.lineupGuestCards = arenaQuery.lineupGuestCards;
        arenaClub.lineupCards = arenaQuery.lineupCards;
        // NPC opponents get area -99. Others take the current user's area, not the opponent's area
        // from the record.
        arenaClub.clubAreaId = pataMeterClub.NpcId > 0 ? -99 : CMM.current.user.areaId;
        // homeoraway is the record's homeOrAway, so a guest row shows the guest lineup's cards.
        Card[] cards = homeoraway > 0 ? arenaQuery.lineupGuestCards : arenaQuery.lineupCards;
        ShareBoard shareboard = CMM.current.ui.show<ShareBoard>();
        shareboard.loadData(arenaClub, cards);
        // For NPC opponents, the share board's honor room is closed after the data is loaded.
        if (pataMeterClub.NpcId > 0)
        {
            shareboard.closeHonorRoom();
        }
    }


    private void Resultclick()
    {
        StartCoroutine(gameReaultValue());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Checks that the match is over, fetches the result detail, fills leagueRaceTable_ from the
    /// opponent's side and opens the fight-detail board with the detail text.
    /// </summary>
    IEnumerator gameReaultValue()
    {
        // A negative goal count on either side is treated as a match still in progress, so no
        // request is sent.
        if (pataMeterClub.enemyGoal < 0 || pataMeterClub.homeGoal < 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("请等待比赛结束"), 1.5f);
            yield break;
        }

        GetPataMatchResultDetail getPataMatchResultDetail = new GetPataMatchResultDetail();
        // The request names the result plus the opponent's id, area and NPC id, chosen the same
        // way as in OnEnemyInfoClick.
        getPataMatchResultDetail.resultId = pataMeterClub.resultId;
        getPataMatchResultDetail.otherClubId =
            pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemy : pataMeterClub.homeClubId;
        getPataMatchResultDetail.otherClubAreaId = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubAreaId
            : pataMeterClub.homeClubAreaId;
        getPataMatchResultDetail.otherNpcId = pataMeterClub.NpcId;
        yield return StartCoroutine(getPataMatchResultDetail.sync());
        if (getPataMatchResultDetail.hasServerError)
        {
            yield break;
        }

        getPataMatchResultDetail.syncToMemory();

        // selfScore is this side's goals and enemyScore the opponent's, whichever side the
        // opponent is on.
        leagueRaceTable_.selfScore = pataMeterClub.homeOrAway == 0 ? pataMeterClub.homeGoal : pataMeterClub.enemyGoal;
        leagueRaceTable_.enemyScore =
            pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemyGoal : pataMeterClub.homeGoal;
        leagueRaceTable_.clubId = pataMeterClub.homeOrAway == 0 ? pataMeterClub.enemy : pataMeterClub.homeClubId;
        leagueRaceTable_.borderId = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubBorderId
            : pataMeterClub.homeClubBorderId;
        leagueRaceTable_.clubName = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubName
            : pataMeterClub.homeClubName;
        leagueRaceTable_.badgeId = pataMeterClub.homeOrAway == 0
            ? pataMeterClub.enemyClubBadgeId
            : pataMeterClub.homeClubBadgeId;
        // homeOrAway is cast straight to LeagueState, so its numeric values must match that enum's
        // values.
        leagueRaceTable_.homeOrGuest = (LeagueState)pataMeterClub.homeOrAway;

        
        // A null or empty-object detail ends here with a message. The table has already been
        // filled by this point but is not shown.
        if (getPataMatchResultDetail.pataMatchDetail == null || getPataMatchResultDetail.pataMatchDetail == "{}")
        {
            CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"),1.5f);
            yield break;
        }
      
        LeagueFightDetailBoard leagueFightDetailBoard =
            CMM.current.ui.show<LeagueFightDetailBoard>();
        leagueFightDetailBoard.loadData(leagueRaceTable_, getPataMatchResultDetail.pataMatchDetail);
    }
}
