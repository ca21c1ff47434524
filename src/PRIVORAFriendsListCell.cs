/*
 * Extends the team-slot cell for a friends list by adding the friend's online state and an invite
 * button with a 60-second cooldown. loadData fills the same fields as the base cell, plus state
 * colours and text. It also decides whether the invite button is usable and whether it is shown at
 * all. invitationClick sends a team invitation through IEInvitation. A successful send starts
 * CountDownTime, and isTime rejects repeat invites until that finishes. The icon tap still goes
 * through the inherited iconClick.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORAFriendsListCell : DoubleRowPlayerCell {  
	[SerializeField] protected Text friendStateTxt;
	[SerializeField] protected Button invitationBtn;
    /// <summary>
    /// Seconds left before another invite may be sent; it is also the number printed in the
    /// rejection message.
    /// </summary>
    private int countDowntime = 60;
    /// <summary>
    /// Guards the in-flight invitation request; isTime separately guards the cooldown after a
    /// successful send.
    /// </summary>
    private bool isClick = false;
    private bool isTime = false;

    /// <summary>
    /// Registers both the inherited icon handler and the invite handler.
    /// </summary>
    private void Start() {
        iconBtn.onClick.AddListener(iconClick);
        invitationBtn.onClick.AddListener(invitationClick);
    }

    
    /// <summary>
    /// Hides the base loadData rather than overriding it, so the friend-specific version runs only
    /// when called through this type. It has no empty-slot branch and reads clubInfo members
    /// directly.
    /// </summary>
    public new void loadData(PRIVORADoubleRowTeamClubInfo clubInfo) {
        clubInfo_=clubInfo;
        nameTxt.text = clubInfo.name;
        if (oneOnOneRankInfo_ != null) {
            oneOnOneRankInfo_.LoadRankData(clubInfo.clubId);
        }
        doubleRowLevel.text = DFCI.MatchCodelocalize("联赛等级：") + clubInfo.doubleQualifyName;
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clubInfo.clubId, clubInfo.borderId, clubInfo.badgeId, clubBorderTrans_, PRIVORAMatchType.None, true, 0.7f, 1f);
        // Friend states below 3 allow invites. The button is also hidden once the player's team
        // already has 2 clubs.
        invitationBtn.interactable = clubInfo.friendState<3;
        invitationBtn.image.color = clubInfo.friendState<3 ? Color.white : Color.black;
        invitationBtn.gameObject.SetActive(clubInfo.friendState<3&&DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.teamClubs.Length<2);
        switch ((FriendState)clubInfo.friendState) {
            case FriendState.game:
                friendStateTxt.color = Color.yellow;
                friendStateTxt.text = DFCI.MatchCodelocalize("游戏中");
                break;
            case FriendState.room:
                friendStateTxt.color = Color.yellow;
                friendStateTxt.text = DFCI.MatchCodelocalize("组队中");
                break;   
            case FriendState.offLine:
                friendStateTxt.color = Color.grey;
                nameTxt.color = Color.gray;
                doubleRowLevel.color = Color.gray;
                friendStateTxt.text = DFCI.MatchCodelocalize("离线");
                break;
            case FriendState.onLine:
                friendStateTxt.color = Color.green;
                friendStateTxt.text = DFCI.MatchCodelocalize("在线");
                break;
            default:
                break;
        }
    }

    private void invitationClick() {
        if (isClick) return ;
        if (isTime)
        {
            CMM.current.ui.showSingletonMessage(string.Format((DFCI.DFClocalize("{0}秒后才能再次邀请")), countDowntime),1.5f);
            return;
        }

        isClick = true;
        StartCoroutine(IEInvitation());
    }

    /// <summary>
    /// Counts countDowntime from its current value down to -1 with one-second waits, starting at
    /// 60, that is 61 waits, then lifts the cooldown.
    /// </summary>
    public virtual IEnumerator CountDownTime()
    {
        while (countDowntime >= 0)
        {
            countDowntime -= 1;
            yield return new WaitForSeconds(1);
        }

        isTime = false;
    }

    IEnumerator IEInvitation() {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORADoubleRowInvitationTeamWrapper invitationWrapper = new PRIVORADoubleRowInvitationTeamWrapper();
        invitationWrapper.doubleRowMatchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        invitationWrapper.doubleRowTeamId = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo.doubleRowTeamId;
        invitationWrapper.clubId = clubInfo_.clubId;
        yield return StartCoroutine(invitationWrapper.sync());
        // On a server error only the request guard is cleared, so no cooldown starts and the
        // player can retry at once.
        if (invitationWrapper.hasServerError) {
            isClick = false;
            yield break;
        }
            
        invitationWrapper.syncToMemory();
        isClick=false;
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已发送邀请"),1.5f);
        // The cooldown starts only after a successful send; countDowntime is reset to 60 each
        // time.
        isTime = true;
        countDowntime = 60;
        StartCoroutine(CountDownTime());
    }
}
