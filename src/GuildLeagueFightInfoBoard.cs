/*
 * Shows both teams of a started guild match. After a two-second pause it fetches the player's
 * lineup against the opponent and hands the opponent's data to LoadTeamData. The build steps match
 * GuildLeagueConfirmBoard, but the start wrapper comes from the caller instead of a request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class GuildLeagueFightInfoBoard : CCMaskBehaviour
{
    [SerializeField]
    protected GuildLeagueTeamInfo TeamAInfo;
    [SerializeField]
    protected GuildLeagueTeamInfo TeamBInfo;

    private StartSocietyMatchWrapper wrapper_;
    private bool isExe;

    /// <summary>
    /// This must be the entry point, because IEFight reads the wrapper_ set here. TeamAInfo gets
    /// true and TeamBInfo gets false, both from the same wrapper.
    /// </summary>
    public void loadData(StartSocietyMatchWrapper wrapper)
    {
        wrapper_ = wrapper;

        TeamAInfo.loadData(true, wrapper);
        TeamBInfo.loadData(false, wrapper);

        StartCoroutine(IEFight());
    }

    private IEnumerator IEFight()
    {
        // isExe is cleared only on the error path. Once a lineup loads, further loadData calls on
        // this instance start no new fight.
        if (isExe)
            yield break;
        isExe = true;
        yield return new WaitForSeconds(2);
        GuildMatchLineupWrapper arenaLineupWrapper = new GuildMatchLineupWrapper();
        arenaLineupWrapper.teamId = GM.current.playerClub.showTeamId;
        arenaLineupWrapper.oppositeClubId = wrapper_.opponentClub.id;
        yield return StartCoroutine(arenaLineupWrapper.sync());
        if (!arenaLineupWrapper.hasServerError)
        {
            arenaLineupWrapper.syncToMemory();
            TeamDataInfo data = new TeamDataInfo();
            data.clubName = wrapper_.opponentClub.matchSocietyClub.name;
            data.badgeId = wrapper_.opponentClub.matchSocietyClub.badgeId;
            data.borderId = wrapper_.opponentClub.matchSocietyClub.borderId;
            data.jerseyId = wrapper_.opponentClub.jerseyId;
            data.coachId = wrapper_.opponentClub.coachId;
            data.matchType = MatchType.GuildBattle;
            data.cards = GM.current.playerClub.arenaCards;
            data.lineup = arenaLineupWrapper.arenaLineup;
            StartCoroutine(LoadTeamData(data));

            GM.current.setDelivery(wrapper_);
            GM.current.resetLastShowBoard();
            GM.current.lastShowBoard = "GuildInfoBoard";
        }
        else
        {
            isExe = false;
            DestroyImmediate(gameObject);
        }
    }
}
