/*
 * Shows one recommended club as a row in a guild invitation list, with its name, border, rank,
 * league, level, VIP and online status. loadData fills the row and keeps the club in
 * recommendClub_. The invite button then runs InviteClub, which sends an invite from the player's
 * society for that club's id. On success the row greys its button and asks the enclosing recommend
 * board to refresh. The isExe flag stops overlapping requests, and OnEnable resets it together
 * with isExe1.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildNewRecommendItem : MonoBehaviour {

    [SerializeField]
    protected Text memberNameText_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text rankText_;

    [SerializeField]
    protected Text offLineText = null;

    [SerializeField]
    protected Text leagueText_;

    [SerializeField]
    protected Text clubLvlText_;

    [SerializeField]
    protected Text vipText_;

    [SerializeField]
    protected Button inviteButton_;

    [SerializeField]
    protected Button itemButton_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Set only by loadData, so the invite request and the board refresh both use the id of the
    /// club last shown.
    /// </summary>
    private PRIVORARecommendClub recommendClub_;

    void Awake()
    {
        inviteButton_.onClick.AddListener(OnInviteClick);
        itemButton_.onClick.AddListener(OnItemClick);
    }
    /// <summary>
    /// Unity stops coroutines when the object is disabled, so OnEnable clears these flags;
    /// otherwise a request cut off mid-flight would leave the row locked for good.
    /// </summary>
    bool isExe = false;
    bool isExe1 = false;
    void OnEnable()
    {
        isExe = false;
        isExe1 = false;
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="recommendClub"></param>
    public void loadData(PRIVORARecommendClub recommendClub)
    {
        // A null club leaves the row showing whatever it held before.
        if (recommendClub ==null)
        {
            return;
        }
        recommendClub_ = recommendClub;
        memberNameText_.text = recommendClub.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(recommendClub.id);
        }
        DFCGM.current.PRIVORAPlayerClub.loadBorder(recommendClub.id,recommendClub.borderId,recommendClub.badgeId, clubBorderTrans_.transform, PRIVORAMatchType.None, true);
        rankText_.text = recommendClub.rank.ToString();
        leagueText_.text = recommendClub.leagueName;
        clubLvlText_.text = recommendClub.level.ToString();
        vipText_.text = recommendClub.vipLevel.ToString();
        if (recommendClub.isOnline)
        {
            //在线
            offLineText.text = "在线";
        }
        else
        {
            offLineText.text = DFCGM.current.PRIVORAPlayerClub.GetOffLineTime(recommendClub.exitGameTime);
        }

        // The colour comes from comparing the final text with the online string, so any
        // offline-time text turns grey.
        offLineText.color = offLineText.text.Equals("在线") ? Color.white : Color.grey;

        //recommendClub.invited 1表示今日邀请过该俱乐部
        if (recommendClub.invited == 1)
        {
            // This path can only disable inviting; an invited value other than 1 does not set
            // canInvite_ back to true.
            SetInviteGray();
        }
    }

    protected void OnInviteClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (canInvite_)
        {
            // An id of 0 makes the click do nothing beyond the sound.
            if (recommendClub_.id != 0)
            {
                StartCoroutine(InviteClub());
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已经邀请过了"),1.5f);
        }     
    }
    /// <summary>
    /// Starts true and is cleared only by SetInviteGray; OnInviteClick reads it to choose between
    /// sending and the already-invited message.
    /// </summary>
    bool canInvite_ = true;

    private IEnumerator InviteClub()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        PRIVORAInviteClubWrapper wrapper = new PRIVORAInviteClubWrapper();
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        wrapper.clubIds = new int[] { recommendClub_.id };
        yield return StartCoroutine(wrapper.sync());
        // On a server error the guard is released and the button stays enabled, so the player can
        // try again.
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        // The response is applied to local state before the UI changes, so the board refresh below
        // sees the new invite.
        wrapper.syncToMemory();
        SetInviteGray();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("邀请成功！"),1.5f);
        // The row searches upward for its board; if none is found, only the button changes.
        PRIVORAGuildNewRecommendBoard board = transform.PRIVORAFindInParents<PRIVORAGuildNewRecommendBoard>();
        if (board != null)
        {
            // The invited club's id is passed so the board can update that entry, and then it
            // re-reads every row's invite state.
            board.RefreshRecommendClubs(recommendClub_.id);
            board.GetAllInviteState();
        }
        isExe = false;
    }

    public void SetInviteGray()
    {
        canInvite_ = false;
        // Besides blocking later sends, the button is tinted black and relabelled, marking it as
        // already invited.
        inviteButton_.image.color = Color.black;
        inviteButton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已邀请");
    }

    protected void OnItemClick()
    {
        StartCoroutine(OnClick());
    }

    IEnumerator OnClick()
    {
        if (isExe1)
        {
            yield break;
        }
        isExe1 = true;
    }
}
