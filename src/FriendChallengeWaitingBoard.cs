/*
 * Shows a waiting panel after a friend-challenge invite, counting down while polling the server
 * about once a second for the invite's state. loadData must run first: it reads the challenge
 * fields from the given string and sets timeStart, and Update does nothing until then. Each tick,
 * Update calls startGetIsCancelState, whose coroutine stores the server answer in isCancel_ for a
 * later tick to act on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/*
* 好友挑战等待界面
*/
public class FriendChallengeWaitingBoard : MonoBehaviour
{
    [SerializeField] protected Text memoText_;
    [SerializeField] protected Text countdownText_;
    /// <summary>
    /// Milliseconds. Update takes 1000 off per tick and recomputes ss from it.
    /// </summary>
    private int countdownTime = 30000;//接受等待时间 30秒 后销毁等待界面
    private bool timeStart = false;
    private int ss = 0;//倒计时秒数
    private float elapsedTime_;

    private string challengeClubName_;
    private string challengeRoomId_;
    private string challengeClubId_;
    private string challengeBorderId_;
    private string challengeBadgeId_;

    /// <summary>
    /// Set while a state request is in flight, so later ticks do not start overlapping requests.
    /// </summary>
    private bool isExe = false;
    private int isCancel_;//0:初始状态；1为取消；2确认

    public void loadData(string str)
    {
        challengeClubId_ = GM.current.playerClub.getAttributeStringValue(str, SocietyFriendChallengeRatio.kRoomId);
        challengeBadgeId_ = GM.current.playerClub.getAttributeStringValue(str, SocietyFriendChallengeRatio.kBadgeId);
        challengeBorderId_ = GM.current.playerClub.getAttributeStringValue(str, SocietyFriendChallengeRatio.kBorderId);
        challengeClubName_ = GM.current.playerClub.getAttributeStringValue(str, SocietyFriendChallengeRatio.kInviteClubName);
        challengeRoomId_ = GM.current.playerClub.getAttributeStringValue(str, SocietyFriendChallengeRatio.kInviteRoomId);

        memoText_.text = string.Format(l.localize("您向<color=red>{0}</color>发起了比赛邀请。"), challengeClubName_);

        // With 30000 ms this gives 30. The modulo leaves 30 unchanged, since it is under 60.
        ss = countdownTime / 1000;
        if (ss > 0)
        {
            ss %= 60;
            countdownText_.text = "等待对方回应：<color=yellow>" + ss.ToString() + "</color>秒";
            timeStart = true;
        }
    }

    void Update()
    {
        if (timeStart)
        {
            countdownText_.text = "等待对方回应：<color=yellow>" + ss.ToString() + "</color>秒";
            elapsedTime_ += Time.deltaTime;

            // Resetting to zero rather than subtracting 1 drops any overshoot, so ticks run
            // slightly over a second apart.
            if (elapsedTime_ > 1f)
            {
                // The stored server answer is handled before the countdown is checked on each
                // tick.
                startGetIsCancelState();

                elapsedTime_ = 0f;
                // From 30, later ticks bring ss down through 29, 28 and so on to 0, and the tick
                // that then reads 0 closes the panel. That makes about 31 ticks in all.
                if (ss <= 0)
                {
                    timeStart = false;
                    CMM.current.ui.showSingletonMessage(l.localize("对方没有回应。"), 1.5f);
                    DestroyImmediate(transform.gameObject);
                }
                else
                {
                    countdownTime -= 1000;//1秒减慢
                    ss = countdownTime / 1000;
                    if (ss < 0)
                    {
                        Debug.Log("ss < 0 ____________");
                        timeStart = false;
                        CMM.current.ui.showSingletonMessage(l.localize("对方没有回应。"), 1.5f);
                        DestroyImmediate(transform.gameObject);
                    }
                }

            }
        }
    }

    private void startGetIsCancelState()
    {
        if (isExe)
            return;
        // States 1 and 2 close the panel and 3 keeps waiting with no new request. Any other value,
        // such as the initial 0, starts a request.
        if (isCancel_ == 3)//不要访问服务器，就处于等待状态
            return;
        if (isCancel_ == 2)
        {
            // int.Parse throws if the club, border or badge id string is not an integer.
            CMM.current.ui.show<FriendChallengeMatchBoard>().loadData(challengeClubName_,
                challengeRoomId_, int.Parse(challengeClubId_), int.Parse(challengeBorderId_), int.Parse(challengeBadgeId_));
            DestroyImmediate(transform.gameObject);
            return;
        }
        if (isCancel_ == 1)
        {
            DestroyImmediate(transform.gameObject);
            return;
        }
        isExe = true;
        StartCoroutine(getIsCancelState());

    }

    private IEnumerator getIsCancelState()
    {
        FriendChallengeIsCancelWrapper friendChallengeIsCancelWrapper = new FriendChallengeIsCancelWrapper();
        friendChallengeIsCancelWrapper.challengeId = challengeRoomId_;

        yield return StartCoroutine(friendChallengeIsCancelWrapper.sync());
        if (friendChallengeIsCancelWrapper.hasServerError)
            yield break;
        friendChallengeIsCancelWrapper.syncToMemory();
        // Only stored here. startGetIsCancelState acts on it on the next tick.
        isCancel_ = friendChallengeIsCancelWrapper.isCancel;

        isExe = false;
    }
}
