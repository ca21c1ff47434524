/*
 * Confirmation dialog for starting a guild league battle. LoadData sets the prompt and the used
 * battle count. Confirming requests a match start, then the lineup against the returned opponent.
 * On success it builds the opponent's TeamDataInfo, starts LoadTeamData, and stores the start
 * wrapper as the delivery that GuildLeagueOverTimeExit later reads.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


public class GuildLeagueConfirmBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button BtnConfirm_;
    [SerializeField]
    protected Button BtnCancel_;
    [SerializeField]
    protected Text Tip_;

    private int battleNum_;
    private bool isExe;

    private void Start()
    {
        BtnConfirm_.onClick.AddListener(OnConfirmClick);
        BtnCancel_.onClick.AddListener(OnCancelClick);
    }

    /// <summary>
    /// totalSelectNumber only appears in the prompt. battleNum is the number of battles already
    /// used, and it is kept for the start request.
    /// </summary>
    public void LoadData(int totalSelectNumber,int battleNum)
    {
        battleNum_ = battleNum;

        Tip_.text = string.Format("对战会在对方{0}名参赛队员中随机抽取一名玩家进行匹配，您确认吗？", totalSelectNumber);
    }

    private void OnConfirmClick()
    {
        StartCoroutine(IEFight());
    }

    private void OnCancelClick()
    {
        transform.CCClose(true);
    }

    private IEnumerator IEFight()
    {
        // isExe blocks a second request while one is running, for example from a double click on
        // confirm. Every path out of the request chain clears it.
        if (isExe)
            yield break;
        isExe = true;
        StartSocietyMatchWrapper wrapper = new StartSocietyMatchWrapper();
        // Requests the next match number: with 0 battles used, this asks for match 1.
        wrapper.guildMatchCount = battleNum_ + 1;
        yield return StartCoroutine(wrapper.sync());
        if (!wrapper.hasServerError)
        {
            wrapper.syncToMemory();

            GuildMatchLineupWrapper arenaLineupWrapper = new GuildMatchLineupWrapper();
            arenaLineupWrapper.teamId = GM.current.playerClub.showTeamId;
            arenaLineupWrapper.oppositeClubId = wrapper.opponentClub.id;
            yield return StartCoroutine(arenaLineupWrapper.sync());
            if (!arenaLineupWrapper.hasServerError)
            {
                arenaLineupWrapper.syncToMemory();
                TeamDataInfo data = new TeamDataInfo();
                data.clubName = wrapper.opponentClub.matchSocietyClub.name;
                data.badgeId = wrapper.opponentClub.matchSocietyClub.badgeId;
                data.borderId = wrapper.opponentClub.matchSocietyClub.borderId;
                data.jerseyId = wrapper.opponentClub.jerseyId;
                data.coachId = wrapper.opponentClub.coachId;
                data.matchType = MatchType.GuildBattle;
                data.cards = GM.current.playerClub.arenaCards;
                data.lineup = arenaLineupWrapper.arenaLineup;
                StartCoroutine(LoadTeamData(data));

                // The delivery keeps the start wrapper for the quit flow, which reads its match
                // count, enemy area and opponent id.
                GM.current.setDelivery(wrapper);
                GM.current.resetLastShowBoard();
                GM.current.lastShowBoard = "GuildInfoBoard";
                GM.current.playerClub.isWorldBoss = false;

                isExe = false;
            }
            else
            {
                isExe = false;
            }
        }
        else
        {
            isExe = false;
        }
    }
}
