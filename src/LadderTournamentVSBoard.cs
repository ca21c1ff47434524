/*
 * Shows the versus screen before a ladder match, with the player's club on one side and an
 * opponent on the other, each with name, cups, rank, level or strength and a border prefab holding
 * its badge. Awake loads the settlement table and fills the player's side from the global player
 * club. loadData fills the opponent's side and the player's strength. Start reads superArenaClub_
 * only after a three-second wait, so loadData must have been called by then; it then builds the
 * team data and starts loading the match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LadderTournamentVSBoard : CCMaskBehaviour    // 天梯赛（等级赛）
{
    [SerializeField] protected Text name_;
    [SerializeField] protected Text level_;
    [SerializeField] protected Text cup_;
    [SerializeField] protected Text rank_;
    [SerializeField] protected Text strength_;
    [SerializeField] protected Transform clubBorderTransA_;
    [SerializeField] protected GameObject clubBorderA_;

    [SerializeField] protected Text nameOpponent_;
    [SerializeField] protected Text levelOpponent_;
    [SerializeField] protected Text cupOpponent_;
    [SerializeField] protected Text rankOpponent_;
    [SerializeField] protected Text strengthOpponent_;
    [SerializeField] protected Transform clubBorderTransB_;
    [SerializeField] protected GameObject clubBorderB_;

    ArenaSettlement[] arenaSettlementTab;

    SuperArenaClub superArenaClub_;

    bool isExe = false;

    /// <summary>
    /// Ids 1 to 8 each select a league name, which is formatted into a localized pattern. Any other
    /// id inserts an empty name into that pattern.
    /// </summary>
    string setMatch(int id)
    {
//      1-5，6冠，7黄金，8钻石'     
        string matchName = "";
        if (id == 1)
        {
            matchName = "地区";
        }
        else if (id == 2)
        {
            matchName = "丙级";
        }
        else if (id == 3)
        {
            matchName = "乙级";
        }
        else if (id == 4)
        {
            matchName = "甲级";
        }
        else if (id == 5)
        {
            matchName = "超级";
        }
        else if (id == 6)
        {
            matchName = "冠军";
        }
        else if (id == 7)
        {
            matchName = "黄金";
        }
        else if (id == 8)
        {
            matchName = "钻石";
        }
        return string.Format (l.localize ("{0}联赛"), matchName);

    }



    void Awake()
    {

        arenaSettlementTab = CCEntityFactory.createBySource<ArenaSettlement> ();


        name_.text = GM.current.playerClub.name;
        cup_.text = GM.current.playerClub.cupNumbers.ToString ();


        // A negative rank is displayed as 0.
        if (GM.current.playerClub.rank < 0) {
            rank_.text = 0.ToString ();
        } else {
            rank_.text = GM.current.playerClub.rank.ToString ();
        }


        int badageId = GM.current.playerClub.badgeId;


        // The border prefab is picked by the club's borderId, and the badge is then loaded into
        // its BorderAvter.
        var retVal = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.borderId.ToString ());
        clubBorderA_ = Instantiate (retVal) as GameObject;
        clubBorderA_.transform.SetParent (clubBorderTransA_.transform, false);

        BorderAvter borderAvter = clubBorderA_.GetComponent<BorderAvter> ();
        borderAvter.load (badageId);
        borderAvter.loadWorldRank (-99);


        // Each table entry i whose rankMin..rankMax range contains the cup count sets league i +
        // 1, and later entries overwrite earlier ones. Fewer than 1 cup forces league 1 unless a
        // later range also matches. For example, with ranges 0–99, 100–299 and 300–999, 150 cups
        // gives league 2. If no range matches and cups are at least 1, the text keeps its prefab
        // value.
        for (int i = 0; i < arenaSettlementTab.Length; i++) {
            if (GM.current.playerClub.cupNumbers < 1) {
                level_.text = setMatch (1);
            }

            if ( GM.current.playerClub.cupNumbers <= arenaSettlementTab [i].rankMax && GM.current.playerClub.cupNumbers >= arenaSettlementTab [i].rankMin) {
                level_.text = setMatch (i + 1);
            }

        }





    }


    public void loadData(SuperArenaClub superArenaClub, int strength)
    {
        superArenaClub_ = superArenaClub;
        strength_.text = strength.ToString ();

        nameOpponent_.text = superArenaClub.clubName;
        int cupNumber = superArenaClub.cupNumbers;
        cupOpponent_.text = cupNumber.ToString ();
        strengthOpponent_.text = superArenaClub.strength.ToString ();
        if (superArenaClub.rank < 0) {
            rankOpponent_.text = 0.ToString ();
        } else {
            rankOpponent_.text = superArenaClub.rank.ToString ();
        }

        // The opponent's borderId is raised to at least 25 before GetBorderId uses it, together
        // with the opponent's id, to pick the prefab.
        if (superArenaClub.borderId < 25) {
            superArenaClub.borderId = 25;
        }

        var retVal = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (superArenaClub.borderId, superArenaClub.id, -99));
        clubBorderB_ = Instantiate (retVal) as GameObject;
        clubBorderB_.transform.SetParent (clubBorderTransB_.transform, false);

        BorderAvter borderAvter = clubBorderB_.GetComponent<BorderAvter> ();
        borderAvter.loadWorldRank (superArenaClub.id, -99);
        borderAvter.load (superArenaClub.badgeId);


        // The opponent's level follows the same cup-range rule as the player's.
        for (int i = 0; i < arenaSettlementTab.Length; i++) {
            if (cupNumber < 1) {
                levelOpponent_.text = setMatch (1);
            }

            if (cupNumber <= arenaSettlementTab [i].rankMax && cupNumber >= arenaSettlementTab [i].rankMin) {
                levelOpponent_.text = setMatch (i + 1);
            }
        }
    }




    IEnumerator Start()
    {
        // isExe stops a second run from starting while one is still waiting, and is cleared once
        // the match load has begun.
        if (isExe)
            yield break;
        isExe = true;
        yield return new WaitForSeconds (3);


        TeamDataInfo teamDataInfo = new TeamDataInfo ();
        teamDataInfo.clubName = superArenaClub_.clubName;
        teamDataInfo.badgeId = superArenaClub_.badgeId;
        teamDataInfo.borderId = superArenaClub_.borderId;
        teamDataInfo.jerseyId = superArenaClub_.jerseyId;
        teamDataInfo.coachId = superArenaClub_.coachId;
        teamDataInfo.matchType = MatchType.LadderTournament;
        // The opponent supplies the identity fields, while the cards and lineup come from the
        // player's own arena squad.
        teamDataInfo.cards = GM.current.playerClub.arenaCards;
        teamDataInfo.lineup = GM.current.playerClub.arenaLineup;

        StartCoroutine (LoadTeamData (teamDataInfo));
        GM.current.resetLastShowBoard ();
        GM.current.lastShowBoard = "LadderTournamentBoard";
        isExe = false;
    }

}
