/*
 * Shows one club in a two-club team slot and opens that club's card when its icon is tapped.
 * loadData stores the club info for later clicks. It fills the name, league-level label, rank info
 * and border, or clears the slot when there is no valid club. A tap runs showInfo, which asks the
 * server for the club's visiting-card flags. It then opens a share board or shows a message, with
 * isBtnClcik blocking overlapping requests.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DoubleRowPlayerCell : MonoBehaviour {

    #region View
    [SerializeField] protected Transform clubBorderTrans_;
    [SerializeField] protected Text nameTxt;
    [SerializeField] protected Text doubleRowLevel;
    [SerializeField] protected Button iconBtn;
    [SerializeField] protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    protected PRIVORADoubleRowTeamClubInfo clubInfo_;
    #endregion View
    /// <summary>
    /// Set for the whole time showInfo runs, so further icon taps start no second request; it is
    /// cleared on both the server-error path and the normal end.
    /// </summary>
    private bool isBtnClcik = false;
    private void Start() {
        iconBtn.onClick.AddListener(iconClick);
    }

    /// <summary>
    /// A null club or a clubId of zero or less counts as an empty slot: both labels are hidden and
    /// every child under the border transform is removed instead of loading a border.
    /// </summary>
    public void loadData(PRIVORADoubleRowTeamClubInfo clubInfo) {
        clubInfo_=clubInfo;
        if (clubInfo != null && clubInfo.clubId > 0)
        {
            nameTxt.gameObject.SetActive(true);
            doubleRowLevel.gameObject.SetActive(true);
            nameTxt.text = clubInfo.name;
            if (oneOnOneRankInfo_ != null)
            {
                oneOnOneRankInfo_.LoadRankData(clubInfo.clubId);
            }
            doubleRowLevel.text = DFCI.MatchCodelocalize("联赛等级：") + clubInfo.doubleQualifyName;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(clubInfo.clubId, clubInfo.borderId, clubInfo.badgeId, clubBorderTrans_, PRIVORAMatchType.None, true, 1f, 1f);

        }
        else
        {
            nameTxt.gameObject.SetActive(false);
            doubleRowLevel.gameObject.SetActive(false);
            UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_);
        }
    }

    #region Button Callback

    protected void iconClick() {
        // A cell that was never given data, or was given null, ignores taps.
        if ((isBtnClcik || clubInfo_ == null)) return;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfo());

    }
    #endregion

    #region Private Methods
    private IEnumerator showInfo() {
        isBtnClcik = true;
        PRIVORAGetVisitingCardFalgWrapper gvcfWrapper = new PRIVORAGetVisitingCardFalgWrapper();
        gvcfWrapper.visitedClubId = clubInfo_.clubId;
        // Waits for the server round trip before reading any flags; on a server error the
        // coroutine stops here without showing anything.
        yield return StartCoroutine(gvcfWrapper.sync());
        if (gvcfWrapper.hasServerError) {
            isBtnClcik = false;
            yield break;
        }
        gvcfWrapper.syncToMemory ();
        // The share board opens when the fetched visitCardFlag is 0 or when the shown club is the
        // player's own club; any other flag value only shows a localized message.
        if (gvcfWrapper.visitCardFlag==0 || DFCGM.current.PRIVORAPlayerClub.id == clubInfo_.clubId) {
            PRIVORAShareBoard shareBoard = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
            shareBoard.hideBackward = false;
            shareBoard.onLoad(clubInfo_.clubId, gvcfWrapper.visitCardFlag, gvcfWrapper.doubleFlag);
        } else {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"),1.5f);
        }
        isBtnClcik = false;
    }

    #endregion Private Methods  
}
