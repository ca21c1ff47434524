/*
 * Shows one arena match record as a list row and opens detail boards from its buttons. loadData
 * stores the ArenaLog, fills the level, result, home/away, date, score and cup texts, and
 * instantiates border prefabs for both clubs. Each of the three buttons starts a coroutine that
 * sends a server request, stops quietly on a server error, and then opens a board. Those
 * coroutines read the stored log, so loadData must run before any button is pressed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class ArenaMatchLogItem : CCMaskBehaviour
{   
	/// <summary>
	/// Awake hides every entry, and loadData then turns on the one that matches the match state.
	/// </summary>
	[SerializeField] protected GameObject[] results;
	[SerializeField] protected Text levelText_;
	[SerializeField] protected Text levelVSText_;
	[SerializeField] protected Text logTimeText_;
	[SerializeField] protected Text scoreText_;
	[SerializeField] protected Text cupNumbersText_;
	[SerializeField] protected Text clubNameText_;
	[SerializeField] protected Transform clubBorderTransB_;
	[SerializeField] protected GameObject clubBorderB_;
	[SerializeField] protected Button teamAButton_;
	[SerializeField] protected Button teamBButton_;
	[SerializeField] protected Text resultText_;
    [SerializeField] protected Transform clubBorderTransA_;
    [SerializeField] protected GameObject clubBorderA_;
    [SerializeField] protected Text clubName_;
    [SerializeField] protected Text attackOrDefence_;
    [SerializeField] protected Text attackOrDefenceVS_;
    [SerializeField] protected Button ResultLogBtn_;

	/// <summary>
	/// Set by loadData and read by the result and opponent click handlers.
	/// </summary>
	protected ArenaLog arenaLog_;
    /// <summary>
    /// Made once in Awake and reused: each result click overwrites its fields before passing it on.
    /// </summary>
    protected LeagueRaceTable leagueRaceTable_;

	void Awake()
	{
		for(int i = 0; i < results.Length; i ++)
		{
		//result 0:胜;1:负;2:平	
			results[i].SetActive(false);
		}

		// The opponent's button opens the opponent's club, and the player's button opens the
		// player's own club.
		teamBButton_.onClick.AddListener(LogClick);
		teamAButton_.onClick.AddListener(showClickSelf);
        ResultLogBtn_.onClick.AddListener(ResultLogClick);
        leagueRaceTable_ = new LeagueRaceTable();
	}

    protected virtual void ResultLogClick()
    {
        StartCoroutine(gameReaultValue());
    }

    IEnumerator gameReaultValue()
    {
        // A negative id means the record has no detail, so a message is shown and no request is
        // sent.
        if (arenaLog_.detailResultId < 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("无战报详情"), 1.5f);
            yield break;
        }
        var request = new GetMatchDetailResultById();
        request.detailResultId = arenaLog_.detailResultId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        // An empty JSON object from the server is treated as a match that was left midway, and a
        // message is shown instead of the board.
        if(request.detailedResult == "{}")
        {
            CMM.current.ui.showSingletonMessage(l.localize("中途退出比赛，无战报详情！"), 1.5f);
            yield break;
        }

        leagueRaceTable_.homeOrGuest = (LeagueState)arenaLog_.homeOrAway;
        // The score is split at its first colon. For "3:1", scoreIndex is 1, selfScore parses "3",
        // and enemyScore takes 1 character from index 2, which gives 1.
        int scoreIndex = arenaLog_.score.IndexOf(":");
        leagueRaceTable_.selfScore = Convert.ToInt32(arenaLog_.score.Substring(0, scoreIndex));
        leagueRaceTable_.enemyScore = Convert.ToInt32(arenaLog_.score.Substring(scoreIndex + 1, (arenaLog_.score.Length - scoreIndex) - 1));
        leagueRaceTable_.clubName = arenaLog_.oppositeName;
        leagueRaceTable_.badgeId = arenaLog_.oppositeBadgeId;
        leagueRaceTable_.borderId = arenaLog_.oppositeBorderId;
        leagueRaceTable_.clubId = arenaLog_.oppositeId;
        // The board gets the filled table together with the raw detail string from the server.
        CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, request.detailedResult);
    }
    public void loadData(ArenaLog arenaLog, int index)
	{
        arenaLog_ = arenaLog;

		// The left level comes from the player's club and the right level from the log's opponent.
		levelText_.text = string.Format(l.localize("Lv.{0}"), GM.current.playerClub.level);
		levelVSText_.text = string.Format(l.localize("Lv.{0}"), arenaLog.oppositeClubLevel);

		// Any state that is neither Win nor Lose is shown as a draw.
		ArenaMatchLogState result = (ArenaMatchLogState)arenaLog.matchState;
		if(result == ArenaMatchLogState.Win)
		{
			resultText_.text = "胜利";
			results[0].SetActive(true);
		}
		else if(result == ArenaMatchLogState.Lose)
		{
			resultText_.text = "失败";
			results[1].SetActive(true);
		}
		else
		{
			resultText_.text = "平局";
			results[2].SetActive(true);
		}

		// A value of 1 puts the away label on the player's side and the home label on the
		// opponent's side. Any other value swaps them.
		if(arenaLog.attackOrDefence == 1)
		{
            attackOrDefence_.text = "客场";
            attackOrDefenceVS_.text = "主场";
		}
		else
		{
            attackOrDefence_.text = "主场";
            attackOrDefenceVS_.text = "客场";
        }	

		logTimeText_.text = arenaLog.recordTime.ToShortDateString();
        scoreText_.text = arenaLog.score;

		cupNumbersText_.text = arenaLog.cupVary.ToString();

		clubNameText_.text = arenaLog.oppositeName;
        // Border ids below 25 are raised to 25, so 10 becomes 25. The change is written back into
        // the passed log object, so later clicks see the raised id.
        if(arenaLog.oppositeBorderId < 25)
        {
            arenaLog.oppositeBorderId = 25;
        }
        // The prefab path ends in the id that GetBorderId returns for the opponent's border id and
        // club id. The badge and world rank are then loaded onto the new border.
        GameObject borderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(arenaLog.oppositeBorderId, arenaLog.oppositeId));
		clubBorderB_ = GameObject.Instantiate(borderPrefab);
		clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        BorderAvter borderA =  clubBorderB_.GetComponent<BorderAvter>();
        borderA.load(arenaLog.oppositeBadgeId);
        borderA.loadWorldRank(arenaLog.oppositeId);

        // The same floor of 25 is applied to the player's club and is written back to it.
        if (GM.current.playerClub.borderId < 25)
        {
            GM.current.playerClub.borderId = 25;
        }
		GameObject objA = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
		clubBorderA_ = GameObject.Instantiate(objA);
		clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        BorderAvter borderB = clubBorderA_.GetComponent<BorderAvter>();
        borderB.load(GM.current.playerClub.badgeId);
        // The player's own border gets -99 as its rank id instead of a club id.
        borderB.loadWorldRank(-99);
        clubName_.text = GM.current.playerClub.name;
	}

    protected virtual void LogClick()
    {
        StartCoroutine(OnLogClick());
    }

    /// <summary>
    /// The club request is filled for the opponent id. After the reply is synced, the identity
    /// fields come from the log and the lineup data comes from the reply.
    /// </summary>
    public IEnumerator OnLogClick()
	{
		var request = new GetSocietyClubInfoByIdWrapper();
		request.societyClubId = arenaLog_.oppositeId;
		yield return StartCoroutine(request.sync());
		if(request.hasServerError)
		{
			yield break;
		}
		request.syncToMemory();
        ArenaClub opponent = new ArenaClub();
        opponent.id = arenaLog_.oppositeId;
        opponent.borderId = arenaLog_.oppositeBorderId;
        opponent.clubName = arenaLog_.oppositeName;
        opponent.badgeId = arenaLog_.oppositeBadgeId;
        opponent.commonAttribute = request.commonAttribute;
        opponent.tmpTotalCardList = request.tmpTotalCardList;
        opponent.lineup = request.lineup;
        opponent.lineupGuest = request.lineupGuest;
        opponent.lineupGuestCards = request.lineupGuestCards;
        opponent.lineupCards = request.lineupCards;
        // The area id is the current user's, not one read from the opponent.
        opponent.clubAreaId = CMM.current.user.areaId;
		CMM.current.ui.show<ShareBoard>().loadData(opponent, request.lineupCards);
	}

    protected virtual void showClickSelf()
    {
        StartCoroutine(lineupClickValue());
    }

    protected int getLineupCardsAbillity(Card[] cards, Lineup lineup)
    {
        // Each card's ability is taken for its slot index in the formation, then the values are
        // summed and multiplied by 7. For example, cards worth 10 and 20 give 30 * 7 = 210.
        return cards.Select((a, i) => a.getAbilityValueByFormation(lineup.formation, i)).Sum() * 7;
    }

    public IEnumerator lineupClickValue()
    {
        var request = new GetSocietyClubInfoByIdWrapper();
        request.societyClubId = GM.current.playerClub.id;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        // The board gets the lineup cards from the player's club in memory, not the request's
        // lineupCards that were given to the opponent board.
        Card[] tmpSelfCards = GM.current.playerClub.getLineupCards(GM.current.playerClub.lineup);
        int attack = getLineupCardsAbillity(tmpSelfCards, GM.current.playerClub.lineup);
        ArenaClub opponent = new ArenaClub();
        opponent.id = GM.current.playerClub.id;
        opponent.borderId = GM.current.playerClub.borderId;
        opponent.clubName = GM.current.playerClub.name;
        opponent.badgeId = GM.current.playerClub.badgeId;
        opponent.commonAttribute = request.commonAttribute;
        opponent.tmpTotalCardList = request.tmpTotalCardList;
        opponent.lineup = request.lineup;
        opponent.lineupGuest = request.lineupGuest;
        opponent.lineupGuestCards = request.lineupGuestCards;
        opponent.lineupCards = request.lineupCards;
        opponent.clubAreaId = CMM.current.user.areaId;

        CMM.current.ui.show<ShareBoard>().loadData(opponent, tmpSelfCards);
    }
}
