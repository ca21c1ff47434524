/*
 * Exit dialog for a guild league match that ran past its time. Start restores the normal time
 * scale. The button reports the match as quit midway with a 0 to 3 score, then returns to the
 * Community scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GuildLeagueOverTimeExit : CCMaskBehaviour
{
    [SerializeField]
    protected Button button;

    private void Start()
    {
        //积分赛规定时间后强制退出重置为正常播放
        CoreGameManager.current.setTimeScale(GM.current.TIME_SCALE);

        button.onClick.AddListener(click);
    }

    void click()
    {
        StartCoroutine(Onclick());
    }

    IEnumerator Onclick()
    {
        // This relies on the StartSocietyMatchWrapper stored as the delivery when the match was
        // started.
        StartSocietyMatchWrapper previousWrapper = GM.current.getDelivery<StartSocietyMatchWrapper>();
        FinishSocietyMatchWrapper wrapper = new FinishSocietyMatchWrapper();
        wrapper.guildMatchCount = previousWrapper.guildMatchCount;
        wrapper.quitMidWay = 1;
        wrapper.ourGoal = 0;
        wrapper.npcGoal = 3;
        wrapper.teamAName = GM.current.playerClub.name;
        wrapper.teamBName = GM.current.playerClub.opponentClub.matchSocietyClub.name;
        wrapper.enemyAreaId = previousWrapper.enemyAreaId;
        wrapper.enemyClubId = previousWrapper.opponentClub.id;
        yield return StartCoroutine(wrapper.sync());
        if (!wrapper.hasServerError)
        {
            GM.current.clearDelivery();
            wrapper.syncToMemory();
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            // On a server error the delivery is not cleared, and the scene loads without the
            // loading board.
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
    }
}
