/*
 * Shows one arena opponent and sends the challenge for it. loadData fills the badge, border and
 * text fields and keeps the club in arenaClub_. The button, wired in Start, plays a sound and
 * starts OnChallegeClick. That coroutine ignores taps while isExe is set and stops during the
 * arena cooldown. Otherwise it syncs a ChallengeClubWrapper, builds team data for the refreshed
 * opponent and hands the wrapper to GM.setDelivery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ArenaMatchItem : CCMaskBehaviour {
    [SerializeField]
    protected Image arenaBagdeImage_;

    [SerializeField]
    protected Text clubLevelText_;

    [SerializeField]
    protected Text clubNameText_;

    [SerializeField]
    protected Text strengthText_;

    [SerializeField]
    protected Text cupNumberText_;

    [SerializeField]
    protected Button challegeButton_;

    [SerializeField]
    protected Image arenaBorderImage_;

    protected ArenaClub arenaClub_;

    public int index;

    private bool isExe;    

    void Start() {
        challegeButton_.onClick.AddListener(click);
    }

    public void loadData(ArenaClub arenaClub) {
        arenaClub_ = arenaClub;
        var ctd = CCEntityFactory.create<ClubTeamLogo>(arenaClub.badgeId);
        arenaBagdeImage_.sprite = CMM.current.ui.createSprite((ClassType)ctd.resType, ctd.resId);
        clubNameText_.text = arenaClub.clubName;
        clubLevelText_.text = arenaClub.clubLevel.ToString();
        strengthText_.text = arenaClub.strength.ToString();
        cupNumberText_.text = arenaClub.cupNumbers.ToString();
        arenaBorderImage_.sprite = CMM.current.ui.createSprite<Border>(arenaClub.borderId);
    }

    protected void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnChallegeClick());
    }

    protected IEnumerator OnChallegeClick() {
        if (arenaClub_ == null) {
            yield break;
        }     
        // 檢查是否為執行中(防止誤連點)
        if (isExe == true) {
            yield break; 
        }
        // Each later exit path below resets isExe to false, so a new tap is accepted once the
        // request finishes or fails.
        isExe = true;

        var led = GM.current.playerClub.nextArenaMatchTime;
        var sctd = GM.current.playerClub.serverCurrentTime;
        
        // The cooldown blocks only while the next allowed time is in the future, timeStart() has
        // not been called, and that time is not the fixed 2010 value, which this check lets
        // through.
        if (led > sctd && timeStart_ && led != new DateTime(2010, 1, 1, 1, 1, 1))
        {
            CMM.current.ui.showSingletonMessage($"{"挑战时间冷却中...!".localize()}", 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExe = false;
            yield break;
        }
        var wp = new ChallengeClubWrapper
        {
            arenaClubId = arenaClub_.id
        };
        yield return StartCoroutine(wp.sync());

        if (wp.hasServerError)
        {
            isExe = false;
            yield break;
        }

        wp.syncToMemory();
        // The opponent is read again from arenaClubs after syncToMemory, so the team data uses the
        // copy stored from the server reply rather than the one passed to loadData.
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
        // LoadTeamData is started but not awaited, so setDelivery and the isExe reset run right
        // after it begins.
        StartCoroutine(LoadTeamData(newTeamData));

        GM.current.setDelivery(wp);
        isExe = false;
    }

    private bool timeStart_ = true;
    public void timeStart () {
        timeStart_ = false;
    }
}
