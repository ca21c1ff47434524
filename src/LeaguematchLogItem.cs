/*
 * Fills one row of the league standings with a club's results, rank badge, background, own-club
 * markers and reward icons. The board calls load for each entry, and load first hides every
 * optional element so that the row shows only what the current entry enables. The row's button
 * either fetches that club's lineup from the server and opens it in a ShareBoard, or, for rows
 * loaded with isClick false, shows a notice instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LeaguematchLogItem : MonoBehaviour {
    [SerializeField]
    private Text rank_;

    [SerializeField]
    private GameObject[] bgImage_;

    [SerializeField]
    protected Image[]
    crowns_;

	[SerializeField]
    private Text name_;

	[SerializeField]
    private Text bisai_;

	[SerializeField]
    private Text win_;

	[SerializeField]
    private Text draw_;

	[SerializeField]
    private Text fail_;

	[SerializeField]
    private Text winBall_;

    [SerializeField]
    private Text failBall_;

    [SerializeField]
    private Text drawBall_;

    [SerializeField]
    private Text integral_;

    [SerializeField]
    private Image logo_;

    [SerializeField]
    protected Button button_;

    [SerializeField]
    protected RectTransform contert_;

    [SerializeField]
    protected RectTransform goodEffect_;

    [SerializeField]
    protected RectTransform badEffect_;

    private LeagueLog leagueLog_;

	/// <summary>
	/// Set from load; when false, a button press shows a notice instead of requesting the lineup.
	/// </summary>
	bool isClick_;

    void Start() {
        button_.onClick.AddListener(showLineupClick);
    }
	
    public void load(LeagueLog leagueLog, bool isClick, int leagueMatchLevel){
        for (int i = 0; i < bgImage_.Length; i++) {
            bgImage_[i].gameObject.SetActive(false);
        }
        goodEffect_.gameObject.SetActive(false);
        badEffect_.gameObject.SetActive(false);
        for (int i1 = 0, j1 = crowns_.Length; i1 < j1; i1++) {
            crowns_[i1].gameObject.SetActive(false);
        }
		isClick_ = isClick;
        leagueLog_ = leagueLog;
        rank_.text = leagueLog.rank.ToString();
        // Ranks 1–3 hide the rank number and show crowns_[0], [1] or [2] in its place.
        if (leagueLog.rank == 1) {
            rank_.gameObject.SetActive(false);
            crowns_[0].gameObject.SetActive(true);
        } else if (leagueLog.rank == 2) {
            rank_.gameObject.SetActive(false);
            crowns_[1].gameObject.SetActive(true);
        } else if (leagueLog.rank == 3) {
            rank_.gameObject.SetActive(false);
            crowns_[2].gameObject.SetActive(true);
        }
		// picId from the LeagueUp entry for this level and rank is 1-based, so picId 1 activates
		// bgImage_[0].
		int picId = CCEntityFactory.create<LeagueUp>(leagueMatchLevel).picId(leagueMatchLevel, leagueLog.rank);
		bgImage_[picId - 1].SetActive(true);

        name_.text = leagueLog.clubName;
        bisai_.text = leagueLog.race.ToString();
        win_.text = leagueLog.win.ToString();
        draw_.text = leagueLog.draw.ToString();
        fail_.text = leagueLog.lose.ToString();
        winBall_.text = leagueLog.getBall.ToString();
        failBall_.text = leagueLog.loseBall.ToString();
        drawBall_.text = leagueLog.ball.ToString();
        integral_.text = leagueLog.score.ToString();

        // Own-club markers appear only for the player's non-robot entry; variation 1 shows the
        // good effect, 2 the bad one, and any other value neither.
        if (leagueLog.id == GM.current.playerClub.id && leagueLog.isRobot == 0) {
            logo_.gameObject.SetActive(true);
            if (leagueLog.variation != 0) {
                if(leagueLog.variation == 1){
                    goodEffect_.gameObject.SetActive(true);
                } else if (leagueLog.variation == 2){
                    badEffect_.gameObject.SetActive(true);
                }
            }
        } else {
            logo_.gameObject.SetActive(false);
        }
        // Takes the first reward row whose level matches and whose rankMin–rankMax range contains
        // this rank, adds one accessory under contert_ for each group item, and returns. With no
        // match, no rewards are shown.
        LeagueMatchesReward[] leagueMatchesReward = CCEntityFactory.createBySource<LeagueMatchesReward>();
        for (int i = 0; i < leagueMatchesReward.Length; i++) {
            if (leagueMatchesReward[i].level == leagueMatchLevel && leagueLog.rank <= leagueMatchesReward[i].rankMax && leagueLog.rank >= leagueMatchesReward[i].rankMin)
            {
                for (int j = 0, k = leagueMatchesReward[i].itemGroup.groupItems.Length; j < k; j++) {
                    CMM.current.ui.show<LeagueRewardAccessory>(contert_).loadData(leagueMatchesReward[i].itemGroup.groupItems[j]);
                }
                return;
            }
        }
    }

    /// <summary>
    /// isClick_ holds the value the board passed: true for this week's list and false for last
    /// week's.
    /// </summary>
    void showLineupClick() {
		if (isClick_) {
			StartCoroutine(showLineup());
		} else {
			CMM.current.ui.showSingletonMessage(l.localize("上周的阵容不可显示"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    /// <summary>
    /// The request is keyed by the entry's id, robot flag, robot id and area; after a server error
    /// nothing is shown.
    /// </summary>
    IEnumerator showLineup() {
        LeagueMatchClubInfoWrapper wrapper = new LeagueMatchClubInfoWrapper();
        wrapper.id = leagueLog_.id;
        wrapper.isRobot = leagueLog_.isRobot;
        wrapper.nRobotId = leagueLog_.nRobotId;
        wrapper.areaId = leagueLog_.areaId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory();

        // Identity and badge fields come from the standings entry, while lineup and attribute data
        // come from the server reply.
        ArenaClub clubData = new ArenaClub();
        clubData.id = leagueLog_.id;
        clubData.borderId = leagueLog_.borderId;
        clubData.clubName = leagueLog_.clubName;
        clubData.badgeId = leagueLog_.badgeId;
        clubData.commonAttribute = wrapper.clubData.commonAttribute;
        clubData.tmpTotalCardList = wrapper.clubData.tmpTotalCardList;
        clubData.lineup = wrapper.clubData.lineup;
        clubData.lineupGuest = wrapper.clubData.lineupGuest;
        clubData.lineupGuestCards = wrapper.clubData.lineupGuestCards;
        clubData.lineupCards = wrapper.clubData.lineupCards;
        clubData.clubAreaId = wrapper.clubData.areaId;

        ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
        shareBoard.loadData(clubData, wrapper.clubData.lineupCards);
		// Robot clubs have the share board's honor room closed.
		if (leagueLog_.isRobot == 1) {
			shareBoard.closeHonorRoom();
		}
	}

}
