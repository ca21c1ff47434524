/*
 * Shows one side of a matchup: the player's club or an opponent from practice or tower data. Each
 * load method sets the name, the self or enemy marker and the parent PRIVORALineupBoard; the
 * practice and tower loads also set the border, rank info and rankInfoType_. For an opponent, a
 * club info click opens a PRIVORARankLineupBoard with a team built from whichever data
 * rankInfoType_ selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPracticeRankPlayerInfo : MonoBehaviour
{
    [SerializeField]
    protected Text nameTxt;

    [SerializeField]
    protected Image stateSelfImg;

    [SerializeField]
    protected Image stateEnemyImg;

    [SerializeField]
    protected Button clubInfoBtn;
    PRIVORALineupBoard lineupBoard_;
    PRIVORAPracticeData privoRaPracticeData_;
    PRIVORATowerData towerData_;
    bool isSelf_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Set by loadData or loadTowerData; loadNoviceData leaves it unchanged.
    /// </summary>
    PRIVORARankInfoType rankInfoType_;
    bool isBtnClcik;
    private void Start()
    {
        clubInfoBtn.onClick.AddListener(clubInfoClick);
    }

    /// <summary>
    /// When isSelf is false, privoRaPracticeData must be non-null, since its name and lineupId are
    /// read.
    /// </summary>
    public void loadData(bool isSelf, PRIVORAPracticeData privoRaPracticeData = null)
    {

        rankInfoType_ = PRIVORARankInfoType.Practice;
        isSelf_ = isSelf;
        privoRaPracticeData_ = privoRaPracticeData;
        if (isSelf)
        {
            nameTxt.text = DFCGM.current.PRIVORAPlayerClub.name;
            // The self side uses the club's own badgeId with MatchType None; the opponent passes
            // lineupId in the badge position with Practice.
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, false, 0.5f, 1f);
        }
        else
        {
            nameTxt.text = privoRaPracticeData.name;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, privoRaPracticeData.lineupId, clubBorderTrans_, PRIVORAMatchType.Practice, false, 0.5f, 1f);
        }
        // The optional rank info always loads data for the player's own club id, whichever side
        // this is.
        if (oneOnOneRankInfo_ != null)
            oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);

        stateSelfImg.gameObject.SetActive(isSelf);
        stateEnemyImg.gameObject.SetActive(!isSelf);

        lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();
    }
    public void loadTowerData(bool isSelf, PRIVORATowerData towerData = null)
    {

        rankInfoType_ = PRIVORARankInfoType.Tower;
        isSelf_ = isSelf;
        towerData_ = towerData;
        if (isSelf)
        {
            nameTxt.text = DFCGM.current.PRIVORAPlayerClub.name;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, false, 0.5f, 1f);
        }
        else
        {
            nameTxt.text = towerData.name;
            // The tower opponent passes towerData.type in the badge position, while IEClubInfo
            // uses lineupId as the badge.
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, towerData.type, clubBorderTrans_,PRIVORAMatchType.Tower, false, 0.5f, 1f);
        }
        if (oneOnOneRankInfo_ != null)
            oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);

        stateSelfImg.gameObject.SetActive(isSelf);
        stateEnemyImg.gameObject.SetActive(!isSelf);

        lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();
    }

    private void clubInfoClick()
    {
        // Only opponent entries react to the button.
        if (!isSelf_)
            StartCoroutine(IEClubInfo());
    }

    /// <summary>
    /// The sound plays before the guard, so repeated clicks still sound. No yield follows the
    /// guard, so the body runs to the end inside StartCoroutine and clears isBtnClcik before
    /// returning.
    /// </summary>
    IEnumerator IEClubInfo()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isBtnClcik)
            yield break;
        isBtnClcik = true;
        var t = new PRIVORATeamData();
        if (rankInfoType_ == PRIVORARankInfoType.Practice)
        {
            t.name = privoRaPracticeData_.name;
            t.badgeId = privoRaPracticeData_.lineupId;
            t.jerseyId = privoRaPracticeData_.dFCNPCTeamPractice.jerseyId;
            t.id = privoRaPracticeData_.id;
            t.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
            t.lineup = privoRaPracticeData_.dFCNPCTeamPractice;
            var cards = privoRaPracticeData_.getAllcard();

            // Fetters are computed before cards get their team here, the opposite order from
            // PRIVORAPracticeCell.
            t.qualifySocre = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre;
            t.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
            t.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
            t.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, t.lineup.cardStartingIds, cards, t.teamFetterOpen);
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i].setTeam(t);
            }

            var _lineupUI = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
            // hideBackward is set before loadData, so the board already has it when loading.
            _lineupUI.hideBackward = true;
            _lineupUI.loadData(t, cards, privoRaPracticeData_.cardArmors,PRIVORAMatchType.Practice);
        }
        else if (rankInfoType_ == PRIVORARankInfoType.Tower)
        {
            t.name = towerData_.name;
            t.badgeId = towerData_.lineupId;
            t.jerseyId = towerData_.npcTeamTower.jerseyId;
            t.id = towerData_.id;
            t.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
            t.lineup = towerData_.npcTeamTower;
            // The tower branch repeats the practice steps with npcTeamTower and the tower's own
            // cardArmors.
            var cards1 = towerData_.getAllcard();

            t.qualifySocre = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre;
            t.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
            t.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
            t.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, t.lineup.cardStartingIds, cards1, t.teamFetterOpen);
            for (int i = 0; i < cards1.Length; i++)
            {
                cards1[i].setTeam(t);
            }

            var _lineupUI = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
            _lineupUI.hideBackward = true;
            _lineupUI.loadData(t, cards1, towerData_.cardArmors,PRIVORAMatchType.Tower);
        }
        isBtnClcik = false;
    }

    /// <summary>
    /// Sets only the name and markers; the border, rank info, rankInfoType_ and stored data keep
    /// whatever an earlier load left, and a club info click uses those.
    /// </summary>
    public void loadNoviceData(bool isSelf, string name)
    {
        isSelf_ = isSelf;

        if (isSelf)
        {
            nameTxt.text = DFCGM.current.PRIVORAPlayerClub.name;
        }
        else
        {
            nameTxt.text = name;
        }
        stateSelfImg.gameObject.SetActive(isSelf);
        stateEnemyImg.gameObject.SetActive(!isSelf);

        lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();
    }
}
