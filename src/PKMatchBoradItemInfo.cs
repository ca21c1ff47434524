/*
 * Shows one club's half of a PK schedule row: its rank, strength, border and badge, and its score
 * for one leg. It also opens either that leg's fight detail or the club's lineup. PKMatchBoradItem
 * calls loadData and passes the goals already arranged for this side, a home/guest index and a
 * background sprite. The two click handlers use the stored fields to request server data and then
 * open a board. Each request is guarded so that a missing leg, a forfeit or a repeated tap does
 * not start it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PKMatchBoradItemInfo : MonoBehaviour
{
    [SerializeField]
    protected Text RankNumTxt;
    [SerializeField]
    protected Transform clubBorderTrans;
    [SerializeField]
    protected GameObject clubBorder;
    [SerializeField]
    protected Text ClubName;
    [SerializeField]
    protected Text ClubCombat;
    [SerializeField]
    protected Button IconBtn;
    [SerializeField]
    protected Text scroeTxt;
    [SerializeField]
    protected Button ResultButton;
    [SerializeField]
    protected Image bgImg;



    private PKMatchSchedulePlayerInfo info_;
    private PKMatchSchedulePlayerInfo emenyInfo_;
    /// <summary>
    /// 0 for the left half and 1 for the right; sent as homeOrGuest in the detail request and cast
    /// to LeagueState for the detail table.
    /// </summary>
    private int homeOrGuest_;
    private int ourGoal_;
    private int enemyGoal_;
    private int discard_;
    private int scheduleId_;
    private int homeGuest_;
    private bool isBtnClcik;

    private void Start()
    {
        ResultButton.onClick.AddListener(Resultclick);
        IconBtn.onClick.AddListener(showEnemyInfoClick);
    }

    public void loadData(PKMatchSchedulePlayerInfo selfInfo, PKMatchSchedulePlayerInfo emenyInfo, int goal0, int goal1,int discard ,int homeOrGuest,int scheduleId, Sprite sprite,bool isLeft)
    {
        bgImg.sprite = sprite;
        info_ = selfInfo;
        homeOrGuest_ = homeOrGuest;
        ourGoal_ = goal0;
        enemyGoal_ = goal1;
        discard_ = discard;
        scheduleId_ = scheduleId;
        emenyInfo_ = emenyInfo;
        ClubName.text = selfInfo.name;
        ClubCombat.text = selfInfo.strength.ToString();
        RankNumTxt.text = selfInfo.rank.ToString();
        // Clears the holder first so that loading again replaces the border and does not stack a
        // second one.
        UIExtend.CCRemoveAllChildren(clubBorderTrans.transform);
        GameObject avgBtn = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(selfInfo.borderId, selfInfo.clubId, -99));
        clubBorder = Object.Instantiate(avgBtn);
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        var clubBorderAvter = clubBorder.GetComponent<BorderAvter>();
        clubBorderAvter.load(selfInfo.badgeId, MatchType.None, false, true,true);
        clubBorderAvter.changImg(0.7f, 1.2f);
        clubBorderAvter.loadWorldRank( info_.clubId, -99);


        // A forfeit comes first and shows a fixed 0:3 or 3:0 by side. Both goals at -1 means the
        // leg was not played and hides the result button. Otherwise the raw goals are shown.
        if(discard == 1)
        {
            scroeTxt.text = isLeft ? "0:3" : "3:0";
            ResultButton.enabled = true;
            ResultButton.image.enabled = true;
        }
        else if (goal0 == -1 && goal1 == -1)
        {
            scroeTxt.text = "未参赛";
            ResultButton.enabled = false;
            ResultButton.image.enabled = false;
        }
        else
        {
            scroeTxt.text = goal0+":"+ goal1;
            ResultButton.enabled = true;
            ResultButton.image.enabled = true;
        }

        // Spectators of a match between two other clubs cannot open the result, whatever the cases
        // above chose.
        if(GM.current.playerClub.id != selfInfo.clubId && GM.current.playerClub.id != emenyInfo.clubId)
        {
            ResultButton.enabled = false;
            ResultButton.image.enabled = false;
        }
    }

    /// <summary>
    /// Created once per item and overwritten on every result click before it is handed to the
    /// detail board.
    /// </summary>
    LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();

    private void Resultclick()
    {

        // Mirrors the score cases in loadData, so the request is only sent for a played,
        // non-forfeited leg.
        if (ourGoal_ == -1 && enemyGoal_ == -1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("玩家为参赛，无战报详情！"), 1.5f);
            return;
        }

        if (discard_ == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("玩家已弃赛，无战报详情！"), 1.5f);
            return;
        }

        StartCoroutine(gameReaultValue());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private IEnumerator gameReaultValue()
    {
        var async = new getDetailResult();
        async.scheduleId = scheduleId_;
        async.homeOrGuest = homeOrGuest_;
        yield return StartCoroutine(async.sync());

        if (async.hasServerError)
           yield break;

        async.syncToMemory();
        leagueRaceTable_.homeOrGuest = (LeagueState)homeOrGuest_;
        leagueRaceTable_.selfScore = ourGoal_;
        leagueRaceTable_.enemyScore = enemyGoal_;

        // The right half (1) puts its own club in the table and the left half (0) puts its
        // opponent's.
        if (homeOrGuest_ == 1)
        {
            leagueRaceTable_.clubName = info_.name;
            leagueRaceTable_.badgeId = info_.badgeId;
            leagueRaceTable_.borderId = info_.borderId;
            leagueRaceTable_.clubId = info_.clubId;
        }
        else
        {
            leagueRaceTable_.clubName = emenyInfo_.name;
            leagueRaceTable_.badgeId = emenyInfo_.badgeId;
            leagueRaceTable_.borderId = emenyInfo_.borderId;
            leagueRaceTable_.clubId = emenyInfo_.clubId;
        }

        // An empty response or "{}" means there is no detail to show. The table has already been
        // filled, but no board opens.
        if (async.detailResult == null || async.detailResult == "{}")
        {
            CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
            yield break;
        }

        CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, async.detailResult);
    }

    private void showEnemyInfoClick()
    {
        StartCoroutine(OnEnemyInfoClick());
    }

    private IEnumerator OnEnemyInfoClick()
    {
        // Blocks repeated taps while the club lookup is running; the flag is cleared on error or
        // after the board opens.
        if (isBtnClcik) yield break;

        isBtnClcik = true;

        var async = new GetSocietyClubInfoByIdWrapper();
        async.societyClubId = info_.clubId;
        yield return StartCoroutine(async.sync());

        if (async.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }

        async.syncToMemory();

        ArenaClub club = new ArenaClub();
        club.id = info_.clubId;
        club.borderId = info_.borderId;
        club.clubName = info_.name;
        club.badgeId = info_.badgeId;
        club.commonAttribute = async.commonAttribute;
        club.tmpTotalCardList = async.tmpTotalCardList;
        club.lineup = async.lineup;
        club.lineupGuest = async.lineupGuest;
        club.lineupGuestCards = async.lineupGuestCards;
        club.lineupCards = async.lineupCards;
        club.clubAreaId = CMM.current.user.areaId;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ShareBoard>().loadData(club, async.lineupCards);
        isBtnClcik = false;
    }
}
