/*
 * Shows a waiting popup with an elapsed-time counter while an arena match is set up. loadData
 * starts a coroutine that refreshes the player's arena club list while it is empty, challenges the
 * first club and resets the match state. It then opens the match log board with that club and the
 * given strength and removes itself. Cancel stops the wait loop and destroys the board, if one was
 * opened, along with the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArenaTips : MonoBehaviour
{
    [SerializeField]
    protected Text timeCounter_;
    [SerializeField]
    protected Button cancelButton_;
    public bool isInfo;
    float timeSpend;
    string memo_;
    ArenaClub[] arenaClub_;
    ArenaMatchLogBoard arenaMatchLogBoard;
    int strength_;
    bool isExe;
    /// <summary>
    /// Caches the player club's arena clubs before loadData, because load's wait loop tests this
    /// field.
    /// </summary>
    void Awake()
    {
        timeSpend = 0;
        cancelButton_.onClick.AddListener(cancelButton_click);
        arenaClub_ = GM.current.playerClub.arenaClubs;
    }

    private void Update()
    {
        timeSpend += GM.current.deltaTime;
        // Worked example: 125.7 seconds is truncated to 125, giving hour 0, minute 2 and second 5.
        int hour = (int)timeSpend / 3600;
        int minute = ((int)timeSpend - hour * 3600) / 60;
        int second = (int)timeSpend - hour * 3600 - minute * 60;

        // Below one minute only seconds are shown, with the numbers coloured yellow.
        if (minute > 0)
            memo_ = string.Format("已用时：<color=#FFFF00>{0}</color>分<color=#FFFF00>{1}</color>秒", minute, second);
        else
            memo_ = string.Format("已用时：<color=#FFFF00>{0}</color>秒", second);


        timeCounter_.text = memo_;
    }

    public void loadData(int strength)
    {
        strength_ = strength;
        StartCoroutine(load());
    }
    IEnumerator load()
    {
        // isExe allows only one list request at a time. After a successful refresh the loop waits
        // 3 seconds before checking again; otherwise it waits for the end of the frame.
        while (arenaClub_.Length < 1)
        {
            if (isInfo)
            {
                break;
            }
            if (!isExe)
            {
                isExe = true;
                ChangeArenaListWrapper changeArenaWrapper = new ChangeArenaListWrapper();
                yield return StartCoroutine(changeArenaWrapper.sync());
                // On a server error the coroutine ends here and the popup is not destroyed.
                if (changeArenaWrapper.hasServerError)
                {
                    yield break;
                }
                changeArenaWrapper.syncToMemory();
                // The field is re-read after syncToMemory, so the loop condition checks the player
                // club's current list.
                arenaClub_ = GM.current.playerClub.arenaClubs;
                isExe = false;
                yield return new WaitForSeconds(3);
            }
            yield return new WaitForEndOfFrame();
        }

        ChallengeClubWrapper challengeClubWrapper = new ChallengeClubWrapper();
        // The first arena club in the list is the one that is challenged.
        challengeClubWrapper.arenaClubId = arenaClub_[0].id;
        yield return StartCoroutine(challengeClubWrapper.sync());

        // On error the popup destroys itself and the board is never opened.
        if (challengeClubWrapper.hasServerError)
        {
            isExe = false;
            DestroyImmediate(gameObject);
            yield break;
        }

        challengeClubWrapper.syncToMemory();

        GM.current.setDelivery(challengeClubWrapper);

        // Before the board opens, the match state is set to a score of 0:0, time 1 and round 0.
        setArenaMatchingInfo setArenaMatching = new setArenaMatchingInfo();
        setArenaMatching.ourGoal = 0;
        setArenaMatching.npcGoal = 0;
        setArenaMatching.time = 1;
        setArenaMatching.curRound = 0;
        yield return StartCoroutine(setArenaMatching.sync());
        if (setArenaMatching.hasServerError)
        {
            isExe = false;
            DestroyImmediate(gameObject);
            yield break;
        }
        setArenaMatching.syncToMemory();

        // The board receives the challenged club and the strength stored by loadData.
        arenaMatchLogBoard = CMM.current.ui.show<ArenaMatchLogBoard>();
        arenaMatchLogBoard.loadData(arenaClub_[0], strength_);
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Setting isInfo makes load's wait loop break on its next pass.
    /// </summary>
    void cancelButton_click()
    {
        isInfo = true;
        if (arenaMatchLogBoard != null)
        {
            DestroyImmediate(arenaMatchLogBoard.gameObject);
        }

        DestroyImmediate(gameObject);
    }
}
