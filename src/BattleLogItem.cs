/*
 * Shows one club's standings row, and when tapped fetches that club's lineup from the server and
 * opens it in a share board. load fills the texts, marks the player's own non-robot club with a
 * star and possibly an up or down effect, and stores the row and whether tapping is allowed.
 * showLineupClick then either starts showLineup or shows a warning message with a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BattleLogItem : MonoBehaviour
{
    [SerializeField] private Text rank_;
    [SerializeField] private Text name_;
    [SerializeField] private Text bisai_;
    [SerializeField] private Text win_;
    [SerializeField] private Text draw_;
    [SerializeField] private Text fail_;
    [SerializeField] private Text winBall_;
    [SerializeField] private Text failBall_;
    [SerializeField] private Text drawBall_;
    [SerializeField] private Text integral_;

    [SerializeField] private Image logo_;
    [SerializeField] private Image logoStar_;
    [SerializeField] protected Button button_;


    [SerializeField] protected RectTransform goodEffect_;
    [SerializeField] protected RectTransform badEffect_;

    LeagueLog leagueLog_;
    bool isClick_;

    void Start()
    {
        button_.onClick.AddListener(showLineupClick);
    }

    public void load(LeagueLog leagueLog, bool isClick)
    {
        // Both effects are reset first so that a later load never keeps an effect from an earlier
        // row.
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        isClick_ = isClick;
        leagueLog_ = leagueLog;

        rank_.text = leagueLog.rank.ToString();
        name_.text = leagueLog.clubName;

        bisai_.text = leagueLog.race.ToString();
        win_.text = leagueLog.win.ToString();
        draw_.text = leagueLog.draw.ToString();
        fail_.text = leagueLog.lose.ToString();
        winBall_.text = leagueLog.getBall.ToString();
        failBall_.text = leagueLog.loseBall.ToString();
        drawBall_.text = leagueLog.ball.ToString();
        integral_.text = leagueLog.score.ToString();


        // Highlighting needs both a matching id and isRobot 0. A variation of 1 shows goodEffect_
        // and 2 shows badEffect_; any other value shows neither, but the star still appears.
        if (leagueLog.id == GM.current.playerClub.id && leagueLog.isRobot == 0)
        {   
            if (leagueLog.variation != 0) {
                if (leagueLog.variation == 1) {
                    goodEffect_.gameObject.SetActive(true);
                }else if (leagueLog.variation == 2) {
                    badEffect_.gameObject.SetActive(true);
                }
            }

            logoStar_.gameObject.SetActive(true);
        }else {
            logoStar_.gameObject.SetActive(false);
        }
    }

    void showLineupClick()
    {
        // isClick_ comes from load, and the board passes false for last week's rows and true for
        // this week's.
        if (isClick_)
        {
            StartCoroutine(showLineup());
        }else {
            CMM.current.ui.showSingletonMessage(l.localize("上周的阵容不可显示"));
			CMM.current.playSoundEffect ("Audio/waringEffect");
        }
    }

    IEnumerator showLineup()
    {
        LeagueMatchClubInfoWrapper leagueMatchClubInfoWrapper = new LeagueMatchClubInfoWrapper();
        // The request is keyed by the row's id, robot flag, robot id and area id. If the server
        // reports an error, nothing is opened.
        leagueMatchClubInfoWrapper.id = leagueLog_.id;
        leagueMatchClubInfoWrapper.isRobot = leagueLog_.isRobot;
        leagueMatchClubInfoWrapper.nRobotId = leagueLog_.nRobotId;
        leagueMatchClubInfoWrapper.areaId = leagueLog_.areaId;
        yield return StartCoroutine(leagueMatchClubInfoWrapper.sync());

        if (leagueMatchClubInfoWrapper.hasServerError)
        {
            yield break;
        }
        leagueMatchClubInfoWrapper.syncToMemory();


        // The club shown combines identity fields from the row with attribute, lineup and card
        // data from the server response.
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = leagueLog_.id;
        arenaClub.borderId = leagueLog_.borderId;
        arenaClub.clubName = leagueLog_.clubName;
        arenaClub.badgeId = leagueLog_.badgeId;
        arenaClub.commonAttribute = leagueMatchClubInfoWrapper.clubData.commonAttribute;
        arenaClub.tmpTotalCardList = leagueMatchClubInfoWrapper.clubData.tmpTotalCardList;

        arenaClub.lineup = leagueMatchClubInfoWrapper.clubData.lineup;
        arenaClub.lineupGuest = leagueMatchClubInfoWrapper.clubData.lineupGuest;
        arenaClub.lineupGuestCards = leagueMatchClubInfoWrapper.clubData.lineupGuestCards;
        arenaClub.lineupCards = leagueMatchClubInfoWrapper.clubData.lineupCards;
        arenaClub.clubAreaId = leagueMatchClubInfoWrapper.clubData.areaId;

        ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
        shareBoard.loadData(arenaClub, leagueMatchClubInfoWrapper.clubData.lineupCards);
        //如果是机器人关闭名人堂按钮
        if (leagueLog_.isRobot == 1) {
            shareBoard.closeHonorRoom();
        }
    }


}
