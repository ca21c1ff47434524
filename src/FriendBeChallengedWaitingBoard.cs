/*
 * Pops up when another club invites the player to a match, shows a countdown and offers accept or
 * reject. loadData stores the challenger's details and starts the countdown, and Update then ticks
 * it down about once per second. When the countdown runs out, a message is shown and the board
 * destroys itself. Accepting sends the agreement, opens a FriendBeChallengeMatchBoard with the
 * stored details, runs a second request for the same room and then destroys this board. Rejecting
 * sends a cancel request and closes the board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FriendBeChallengedWaitingBoard : MonoBehaviour
{
    [SerializeField]
    protected Text memoText_;
    [SerializeField]
    protected Text countdownText_;
    [SerializeField]
    protected Button rejectButton_;
    [SerializeField]
    protected Button agreeButton_;

    /// <summary>
    /// Countdown length in milliseconds; each tick subtracts 1000, so 30000 gives 30 displayed
    /// seconds.
    /// </summary>
    int countdownTime = 30 * 1000;
    bool timeStart = false;
    /// <summary>
    /// Whole seconds shown in the label, derived from countdownTime.
    /// </summary>
    int ss = 0;
    /// <summary>
    /// Seconds accumulated since the last tick; it is reset to zero at each tick.
    /// </summary>
    float elapsedTime_;

    string challengeRoomId_;
    int challengeClubId_;
    int challengeBorderId_;
    int challengeBadgeId_;
    string challengeName_;

    void Start()
    {
        rejectButton_.onClick.AddListener(rejectButton_click);
        agreeButton_.onClick.AddListener(agreeButton_click);
    }

    public void loadData(string challengeName,
                         string challengeRoomId,
                         int challengeClubId,
                         int challengeBorderId,
                         int challengeBadgeId)
    {
        challengeRoomId_ = challengeRoomId;
        challengeClubId_ = challengeClubId;
        challengeBorderId_ = challengeBorderId;
        challengeBadgeId_ = challengeBadgeId;
        challengeName_ = challengeName;

        memoText_.text = string.Format(l.localize("<color=red>{0}</color>向您发起了比赛邀请。"), challengeName);
        // 30000 / 1000 = 30, and 30 % 60 stays 30, so the label opens at 30 seconds.
        ss = countdownTime / 1000;
        if (ss > 0)
        {
            ss = ss % 60;
            countdownText_.text = "等待对方回应：<color=yellow>" + ss + "</color>秒";
            timeStart = true;
        }
    }

    void Update()
    {
        //倒计时操作
        if (this.timeStart == true)
        {
            // The label is rewritten every frame, but ss changes only on a tick.
            countdownText_.text = "等待对方回应：<color=yellow>" + ss + "</color>秒";
            this.elapsedTime_ += Time.deltaTime;
            // The reset drops any fraction past one second, so each tick takes slightly longer
            // than a second.
            if (this.elapsedTime_ > 1.0f)
            {
                this.elapsedTime_ = 0.0f;
                // Starting from 30, thirty ticks bring ss to 0, and the next tick shows the
                // no-response message and destroys the board.
                if (ss <= 0)
                {
                    this.timeStart = false;
                    CMM.current.ui.showSingletonMessage(l.localize("对方没有回应。"), 1.5f);
                    DestroyImmediate(this.transform.gameObject);
                }
                else
                {

                    this.countdownTime = this.countdownTime - 1000;
                    ss = countdownTime / 1000;
                    if (ss < 0)
                    {
                        Debug.Log("ss < 0 ____________");
                        this.timeStart = false;
                        CMM.current.ui.showSingletonMessage(l.localize("对方没有回应。"), 1.5f);
                        DestroyImmediate(this.transform.gameObject);
                    }
                }
            }
        }
    }

    void rejectButton_click()
    {
        StartCoroutine(rejectButton_clickIE());
    }

    /// <summary>
    /// 拒绝
    /// </summary>
    IEnumerator rejectButton_clickIE()
    {
        FriendCancelChallengeWrapper wrapper = new FriendCancelChallengeWrapper();

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();

        UIExtend.CCClose(transform);
        yield break;
    }

    void agreeButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(friendAgreeChallenge());
    }

    IEnumerator friendAgreeChallenge()
    {
        FriendAgreeChallengeWrapper agreeWrapper = new FriendAgreeChallengeWrapper();
        agreeWrapper.challengeId = challengeRoomId_;
        yield return StartCoroutine(agreeWrapper.sync());
        
        if (agreeWrapper.hasServerError)
            yield break;

        agreeWrapper.syncToMemory();

        yield return new WaitForEndOfFrame();

        //我方进入准备阶段
        FriendBeChallengeMatchBoard board = CMM.current.ui.show<FriendBeChallengeMatchBoard>();
        board.loadData(challengeName_, challengeRoomId_, challengeClubId_, challengeBorderId_, challengeBadgeId_);

        // The second request for the same room runs while the match board is already showing; on
        // error this board is left in place.
        FriendChallengeIsCancelWrapper wrapper = new FriendChallengeIsCancelWrapper();
        wrapper.challengeId = challengeRoomId_;
        yield return StartCoroutine(wrapper.sync());
        
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();

        yield return new WaitForEndOfFrame();
        // This board is destroyed only after that request succeeds and another frame has ended.
        DestroyImmediate(transform.gameObject);
    }
}
