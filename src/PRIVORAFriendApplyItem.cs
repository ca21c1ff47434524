/*
 * A UI row for one incoming friend application. loadData fills the club border, name, levels and
 * rank from a PRIVORAApplyFriend. The agree, reject and info buttons each start a coroutine that
 * calls a web API wrapper with the stored applyClubId. On success, agree and reject sync the
 * result to memory, ask an enclosing PRIVORAFriendBoard to recount applications and hide its red
 * point, then close this row. loadData must run before any button is pressed, because every
 * coroutine reads asyncFriend_.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAFriendApplyItem : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Text clubLevelText_;
    [SerializeField]
    protected Text VipLevelText_;
    [SerializeField]
    protected Text rankText_;
    [SerializeField]
    protected Text onlineTimeText_;
    [SerializeField]
    protected Button agreeButton_;
    [SerializeField]
    protected Button rejectButton_;
    [SerializeField]
    protected Button infoButton_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    /// <summary>
    /// Set only by loadData; it stays null until then.
    /// </summary>
    PRIVORAApplyFriend asyncFriend_;
    /// <summary>
    /// While a request for this button is in flight, a second click is ignored. The two flags are
    /// separate, so an agree and a reject request can run at the same time.
    /// </summary>
    bool b_isAgreeClicked = false;
    bool b_isRejectClicked = false;
    void Start()
    {
        this.agreeButton_.onClick.AddListener(this.agreeButton_click);
        this.rejectButton_.onClick.AddListener(this.rejectButton_click);
        this.infoButton_.onClick.AddListener(this.infoButton_click);
    }
    public void loadData(PRIVORAApplyFriend asyncFriend)
    {
        this.asyncFriend_ = asyncFriend;
        DFCGM.current.PRIVORAPlayerClub.loadBorder(asyncFriend.applyClubId, asyncFriend.borderId, asyncFriend.badgeId, clubBorderTrans_.transform);
        this.nameText_.text = asyncFriend.clubName;
        // oneOnOneRankInfo_ is optional on the prefab; when it is null, rank data is not loaded.
        if(this.oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(asyncFriend.applyClubId);
        }

        this.clubLevelText_.text = asyncFriend.clubLevel.ToString();
        this.VipLevelText_.text = "VIP." + asyncFriend.vipLevel.ToString();
        this.rankText_.text = asyncFriend.qualifyRank.ToString();
    }

    private void agreeButton_click()
    {
        StartCoroutine(agreeFriend());
    }

    private void rejectButton_click()
    {
        StartCoroutine(rejectFriend());
    }

    IEnumerator agreeFriend()
    {
        // A repeat click exits here before another request starts.
        if (b_isAgreeClicked)
            yield break;
        b_isAgreeClicked = true;
        PRIVORAAgreeFriendApplyWrapper webapi = new PRIVORAAgreeFriendApplyWrapper();
        webapi.applyClubId = asyncFriend_.applyClubId;
        yield return StartCoroutine(webapi.sync());
        // On a server error the flag is reset so the user can retry, and the row stays open.
        if (webapi.hasServerError)
        {
            b_isAgreeClicked = false;
            yield break;
        }
        webapi.syncToMemory();
        // CheckParentApplyCount searches upward from this transform, so it runs before the row is
        // closed.
        CheckParentApplyCount();
        UIDFCExtend.PRIVORAClose(transform);
        b_isAgreeClicked = false;
    }

    IEnumerator rejectFriend()
    {
        if (b_isRejectClicked)
            yield break;
        b_isRejectClicked = true;
        PRIVORARejectFriendApplyWrapper webapi = new PRIVORARejectFriendApplyWrapper();
        webapi.applyClubId = asyncFriend_.applyClubId;
        yield return StartCoroutine(webapi.sync());
        if (webapi.hasServerError)
        {
            b_isRejectClicked = false;
            yield break;
        }
        webapi.syncToMemory();
        CheckParentApplyCount();
        UIDFCExtend.PRIVORAClose(transform);
        b_isRejectClicked = false;
    }

    void infoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());

    }

    /// <summary>
    /// This coroutine has no click guard, so repeated taps each start their own request.
    /// </summary>
    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper api = new PRIVORAGetVisitingCardFalgWrapper();
        api.visitedClubId = this.asyncFriend_.applyClubId;
        yield return this.StartCoroutine(api.sync());
        if (api.hasServerError)
        {
            yield break;
        }
        api.syncToMemory();
        // The share board opens when the visit-card flag is 0 or the applicant is the player's own
        // club. Any other flag shows a message for 1.5 seconds instead.
        if (api.visitCardFlag == 0 || (DFCGM.current.PRIVORAPlayerClub.id == this.asyncFriend_.applyClubId))
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(this.asyncFriend_.applyClubId, api.visitCardFlag, api.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
    }

    void CheckParentApplyCount()
    {
        // The row may sit outside a PRIVORAFriendBoard, in which case there is nothing to refresh.
        PRIVORAFriendBoard l_board = UIDFCExtend.PRIVORAFindInParents<PRIVORAFriendBoard>(transform);
        // A null board means the row is not under a PRIVORAFriendBoard, and nothing is refreshed.
        if (l_board != null)
        {
            l_board.CheckApplyCount();
            l_board.ShowRedPoint(false);
        }
    }
}
