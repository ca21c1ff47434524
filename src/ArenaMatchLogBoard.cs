/*
 * Fills the pre-match board that compares the player's club with an arena opponent, then starts
 * the match after a delay. Awake loads the arena settlement table and fills the player's side from
 * GM's playerClub, including an instantiated border prefab. loadData then fills the opponent side
 * and sets arenaClub_. Start waits three seconds, looks the opponent up by id in
 * playerClub.arenaClubs and starts LoadTeamData with the player's arena cards and lineup. Both
 * sides get their league label by matching cup counts against the settlement table's ranges.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ArenaMatchLogBoard : CCMaskBehaviour {
    [SerializeField]
    protected Text name_;
    
    [SerializeField]
    protected Text level_;   

    [SerializeField]
    protected Text cup_;   
    
    [SerializeField]
    protected Text rank_;   

    [SerializeField]
    protected Text strength_;

    [SerializeField]
    protected Transform clubBorderTransA_;

    [SerializeField]
    protected GameObject clubBorderA_;

    [SerializeField]
    protected Text nameOpponent_;
    
    [SerializeField]
    protected Text levelOpponent_;   

    [SerializeField]
    protected Text cupOpponent_;   
    
    [SerializeField]
    protected Text rankOpponent_;   

    [SerializeField]
    protected Text strengthOpponent_;

    [SerializeField]
    protected Transform clubBorderTransB_;

    [SerializeField]
    protected GameObject clubBorderB_;

    private ArenaSettlement[] arenaSettlementTab;
    private ArenaClub arenaClub_;
    private bool isExe;

    /// <summary>
    /// 設定段位
    /// </summary>
    /// <param name="id">段位</param>
    private string setMatch(int id){
        // Ids 1 to 8 pick a tier name, and any other id leaves the name empty. Only the format
        // string is localized, and the name is inserted afterwards, so for id 3 the result is the
        // localized pattern with the id 3 name in place of {0}.
        var level = "";
        if(id == 1){
            // 地區
            level =  "地区";
        }
        else if(id == 2){
            level =  "丙级";
        }
        else if(id == 3){
            level =  "乙级";
        }
        else if(id == 4){
            level =  "甲级";
        }
        else if(id == 5){
            level =  "超级";
        }
        else if(id == 6){
            level =  "冠军";
        }
        else if(id == 7){
            // 黃金
            level =  "黄金";
        }
        else if(id == 8){
            // 鑽石
            level =  "钻石";
        }

        return string.Format("{0}联赛".localize(), level);
    }

    private void Awake() {
        arenaSettlementTab = CCEntityFactory.createBySource<ArenaSettlement>();

        name_.text       = GM.current.playerClub.name;
        cup_.text        = GM.current.playerClub.cupNumbers.ToString();
        // A negative rank is shown as 0 rather than as the raw value.
        if(GM.current.playerClub.rank < 0){
            rank_.text   = "0";
        }else{
            rank_.text   = GM.current.playerClub.rank.ToString();
        }
        var badgeId      = GM.current.playerClub.badgeId;

        var borderResA   = ZalsaRexManager.loadAsset<GameObject>($"Prefabs/Border/{GM.current.playerClub.borderId}");
        clubBorderA_     = GameObject.Instantiate(borderResA);
        // Parenting with worldPositionStays false makes the border take its local layout from the
        // slot transform.
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);

        var borderAvter = clubBorderA_.GetComponent<BorderAvter>();
        borderAvter.load(badgeId, MatchType.None, false, true, true);
        borderAvter.loadWorldRank(-99, -99);
        
        // Every row is checked and later matches overwrite earlier ones. With 150 cups and the row
        // at index 2 spanning 100 to 199, the label becomes setMatch(3). With under 1 cup the
        // label is set to setMatch(1), but a row whose range includes that count still overrides
        // it. A count that matches no row leaves the text as it was.
        for(int i = 0, l = arenaSettlementTab.Length; i < l; i++){            
            if(GM.current.playerClub.cupNumbers < 1){
                level_.text = setMatch(1);
            }
            if(GM.current.playerClub.cupNumbers <= arenaSettlementTab[i].rankMax
            && GM.current.playerClub.cupNumbers >= arenaSettlementTab[i].rankMin){
                level_.text = setMatch(i + 1);
            }
        }
    }
    
    private IEnumerator Start() {
        // 檢查是否為執行中(防止誤連點)
        if (isExe == true) {
            yield break; 
        }
        isExe = true;

        // arenaClub_ is read only after this three-second wait, so loadData must have run by then.
        yield return new WaitForSeconds(3);

        var opponentClub = GM.current.playerClub.arenaClubs.FirstOrDefault(a => a.id == arenaClub_.id);
        var newTeamData = new TeamDataInfo();
        newTeamData.clubName     = opponentClub.clubName;
        newTeamData.badgeId      = opponentClub.badgeId;
        newTeamData.borderId     = opponentClub.borderId;
        newTeamData.jerseyId     = opponentClub.jerseyId;
        newTeamData.coachId      = opponentClub.coachId;
        newTeamData.matchType    = MatchType.Arena;
        newTeamData.cards        = GM.current.playerClub.arenaCards;
        newTeamData.lineup       = GM.current.playerClub.arenaLineup;
        StartCoroutine(LoadTeamData(newTeamData));

        isExe = false;
    }

    public void loadData(ArenaClub arenaClub, int strength) {
        arenaClub_ = arenaClub;
        strength_.text   = strength.ToString();

        nameOpponent_.text     = arenaClub.clubName;
        var cupNumbers   = arenaClub.cupNumbers;
        cupOpponent_.text      = cupNumbers.ToString();
        strengthOpponent_.text = arenaClub.strength.ToString();

        if(arenaClub.rank < 0){
            rankOpponent_.text = "0";
        }else{
            rankOpponent_.text = arenaClub.rank.ToString();
        }

        // Border ids below 25 are raised to 25 before the id is resolved through
        // playerClub.GetBorderId to pick the prefab.
        if(arenaClub.borderId < 25){
            arenaClub.borderId = 25;
        }
        var borderRes    = ZalsaRexManager.loadAsset<GameObject>($"Prefabs/Border/{GM.current.playerClub.GetBorderId(arenaClub.borderId, arenaClub.id, -99)}");
        clubBorderB_     = GameObject.Instantiate(borderRes);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);

        var borderAvter = clubBorderB_.GetComponent<BorderAvter>();
        borderAvter.loadWorldRank(arenaClub.id, -99);
        borderAvter.load(arenaClub.badgeId, MatchType.None, false, true, true);

        // Same range matching as in Awake, applied to the opponent's cup count.
        for(int i = 0, l = arenaSettlementTab.Length; i < l; i++){
            if(cupNumbers < 1){
                levelOpponent_.text = setMatch(1);
            }
            if(cupNumbers <= arenaSettlementTab[i].rankMax && cupNumbers >= arenaSettlementTab[i].rankMin){
                levelOpponent_.text = setMatch(i + 1);
            }
        }
    }
}
