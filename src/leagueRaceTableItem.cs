using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One match of the league schedule: kick-off time, the opponent, home or away, and the score once
/// played (-99 before). Tapping a match not played yet starts it on the server
/// (LeagueMatchWrapper), which is handed on for the match and its settlement, and plays it against
/// the league's current opponent (its club, lineup and cards, from getClubMatchInfo).
/// </summary>
public class leagueRaceTableItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text time_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text clubLevel_;
    [SerializeField]
    protected Image badge_;
    [SerializeField]
    protected Image border_;
    /// <summary>
    /// Shown for a home match, hidden for an away one.
    /// </summary>
    [SerializeField]
    protected GameObject home_;
    [SerializeField]
    protected Text score_;
    [SerializeField]
    protected GameObject beAttack_;
    [SerializeField]
    protected Button startButton_;

    private LeagueRaceTable leagueRaceTable_;
    private bool isExe;

    void Start()
    {
        startButton_.onClick.AddListener(startClick);
    }

    /// <summary>
    /// day is today's weekday, Monday 1 to Sunday 7; notifyBeAttack above 0 marks today's match of
    /// a club that is being challenged.
    /// </summary>
    public void load(LeagueRaceTable leagueRaceTable, int day, int notifyBeAttack)
    {
        leagueRaceTable_ = leagueRaceTable;
        time_.text = string.Format("{0:d2}:{1:d2}", leagueRaceTable.time.Hour, leagueRaceTable.time.Minute);
        clubName_.text = leagueRaceTable.clubName;
        clubLevel_.text = leagueRaceTable.clubLevel.ToString();
        var logo = CCEntityFactory.create<ClubTeamLogo>(leagueRaceTable.badgeId);
        badge_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        border_.sprite = CMM.current.ui.createSprite<Border>(leagueRaceTable.borderId);
        home_.SetActive(leagueRaceTable.homeOrGuest == LeagueState.Home);
        bool played = leagueRaceTable.selfScore != -99 && leagueRaceTable.enemyScore != -99;
        score_.text = played ? string.Format("{0}:{1}", leagueRaceTable.selfScore, leagueRaceTable.enemyScore) : "";
        int matchDay = (int)leagueRaceTable.time.DayOfWeek == 0 ? 7 : (int)leagueRaceTable.time.DayOfWeek;
        beAttack_.SetActive(notifyBeAttack > 0 && matchDay == day && !played);
        startButton_.gameObject.SetActive(!played);
    }

    private void startClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(startMatch());
    }

    private IEnumerator startMatch()
    {
        if (isExe || leagueRaceTable_ == null)
        {
            yield break;
        }
        isExe = true;
        LeagueMatchWrapper wrapper = new LeagueMatchWrapper();
        wrapper.leagueMatchCount = leagueRaceTable_.leagueMatchCount;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        wrapper.syncToMemory();
        GM.current.playerClub.leagueMatchCount = leagueRaceTable_.leagueMatchCount;
        // The opponent's lineup takes its cards from arenaCards, as a challenged club's does.
        ArenaClub enemy = GM.current.playerClub.leagueClub;
        GM.current.playerClub.arenaCards = enemy.lineupCards;
        TeamDataInfo teamInfo = new TeamDataInfo();
        teamInfo.clubName = enemy.clubName;
        teamInfo.badgeId = enemy.badgeId;
        teamInfo.borderId = enemy.borderId;
        teamInfo.jerseyId = enemy.jerseyId;
        teamInfo.coachId = enemy.coachId;
        teamInfo.matchType = MatchType.League;
        teamInfo.cards = enemy.lineupCards;
        teamInfo.lineup = new ArenaTeam
        {
            formationId = enemy.formationId, coachId = enemy.coachId, jerseyId = enemy.jerseyId,
            tacticsAttackId = enemy.tacticsAttackId, tacticsDefendId = enemy.tacticsDefendId,
            cardStartingIds = enemy.cardStartingIds, captainCardId = enemy.captainCardId,
            penaltyKickCardId = enemy.penaltyKickCardId, freeKickCardId = enemy.freeKickCardId,
            rightCornerKickCardId = enemy.rightCornerKickCardId, leftCornerKickCardId = enemy.leftCornerKickCardId
        };
        StartCoroutine(LoadTeamData(teamInfo));
        GM.current.setDelivery(wrapper);
        isExe = false;
    }
}
