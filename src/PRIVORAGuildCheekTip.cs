/*
 * Pops up an action panel for one guild member, letting the local player kick that member or
 * change their rank through server requests. loadData fills in the name, shows or hides the action
 * buttons based on the local player's privilege id, and caches the PRIVORAGuildInfoBoard found
 * among the parent transforms. Every click handler reads the member currently selected on that
 * board, so loadData must run before any button is pressed. Each action asks for confirmation,
 * then runs a coroutine that syncs a wrapper with the server, writes the result to memory,
 * refreshes the board and closes both the confirm box and this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PRIVORAGuildCheekTip : MonoBehaviour
{
    [SerializeField] private Text name_;
    [SerializeField] protected Button closeButton_;
    [SerializeField] private Button changeLeaderButton_;
    [SerializeField] private Button changeViceLeaderButton_;
    [SerializeField] private Button changeNormalButton_;
    [SerializeField] private Button delMemberButton_;

    private PRIVORAGuildInfoBoard guildInfoBoard_;
    private PRIVORASocietyClub societyClub_;
    /// <summary>
    /// Set while a kick request is in flight, so a second confirm press during the wait exits at
    /// once; it is cleared on both the error path and the success path.
    /// </summary>
    private bool delClick = false;
    /// <summary>
    /// Re-entry guard for the rank-change coroutine, shared by all three rank buttons, so at most
    /// one rank change can be pending at a time.
    /// </summary>
    private bool changeLClick = false;

    void Awake()
    {
        closeButton_.onClick.AddListener(closeClick);
        changeLeaderButton_.onClick.AddListener(OnChangeLeaderClick);
        changeViceLeaderButton_.onClick.AddListener(OnChangeViceLeaderClick);
        changeNormalButton_.onClick.AddListener(OnChangeNormalClick);
        delMemberButton_.onClick.AddListener(OnDelMemberClick);
    }

    /// <summary>
    /// A null argument keeps the club stored by an earlier call, so the panel can be refreshed
    /// without passing the club again; the parent lookup for the board runs only until it finds
    /// one.
    /// </summary>
    public void loadData(PRIVORASocietyClub societyClub)
    {
        if (societyClub != null)
        {
            societyClub_ = societyClub;
        }
        name_.text = societyClub_.name;
        // The three rank buttons appear only when the local player's privilege id equals 1, while
        // the kick button appears for any id below 3, such as 1 or 2.
        changeLeaderButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1);
        changeViceLeaderButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1);
        changeNormalButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId == 1);
        delMemberButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3);
        if (guildInfoBoard_ == null)
        {
            guildInfoBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform);
        }
    }

    void closeClick()
    {
        UIDFCExtend.PRIVORAClose(transform);
    }

    /// <summary>
    /// Rejects the click with a 1.5 second message when no member is selected on the board;
    /// otherwise the kick starts only when the confirm box fires OnConfirm.
    /// </summary>
    void OnDelMemberClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您没有选择想要进行开除的成员"), 1.5f);
            return;
        }

        string msg = DFCI.DFClocalize("您确定要开除") + guildInfoBoard_.selGuilMember.name;
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(msg), "");
        board.OnConfirm = delegate
        {
            StartCoroutine(IEOnDelMemberClick(board));
        };
    }

    private IEnumerator IEOnDelMemberClick(PRIVORAControllableConfirmBoard board)
    {
        if (delClick) yield break;
        delClick = true;
        PRIVORAKickClubWrapper playerWrapper = new PRIVORAKickClubWrapper();
        playerWrapper.playerId = guildInfoBoard_.selGuilMember.id;

        // Waits for the server round trip; on a server error the flag is cleared and the confirm
        // box stays open, so the player can confirm again or dismiss it.
        yield return StartCoroutine(playerWrapper.sync());
        if (playerWrapper.hasServerError)
        {
            delClick = false;
            yield break;
        }

        // Local data is updated only after a successful reply, and the board is refreshed
        // afterward so it redraws from the updated data.
        playerWrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        delClick = false;

        // The confirm box is closed first, then this panel, and each is closed through its own
        // transform.
        UIDFCExtend.PRIVORAClose(board.gameObject.transform);
        closeClick();

        yield return new WaitForEndOfFrame();
    }

    void OnChangeLeaderClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您没有选择想要进行会长变更的成员"), 1.5f);
            return;
        }

        string msg = DFCI.DFClocalize("您确定要将会长转让给") + guildInfoBoard_.selGuilMember.name;
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(msg), "");
        board.OnConfirm = delegate
        {
            StartCoroutine(IEOnChangePrivilegeClick(board, PRIVORASocietyPrivilege.Leader));
        };
    }

    void OnChangeViceLeaderClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您没有选择想要进行会长变更的成员"), 1.5f);
            return;
        }

        // If the selected member already holds the vice-leader rank, the handler stops here with a
        // message and sends no request. The leader handler has no such check.
        if (guildInfoBoard_.selGuilMember.societyPrivilegeId == PRIVORASocietyPrivilege.ViceLeader)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是副会长了"), 1.5f);
            return;
        }

        string msg = string.Format(DFCI.DFClocalize("您确定要任命{0}为副会长"), guildInfoBoard_.selGuilMember.name);
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(msg), "");
        board.OnConfirm = delegate
        {
            StartCoroutine(IEOnChangePrivilegeClick(board, PRIVORASocietyPrivilege.ViceLeader));
        };
    }

    void OnChangeNormalClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您没有选择想要进行会长变更的成员"), 1.5f);
            return;
        }

        if (guildInfoBoard_.selGuilMember.societyPrivilegeId == PRIVORASocietyPrivilege.Normal)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是会员了"), 1.5f);
            return;
        }

        string msg = string.Format(DFCI.DFClocalize("您确定要降{0}为会员"), guildInfoBoard_.selGuilMember.name);
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(msg), "");
        board.OnConfirm = delegate
        {
            StartCoroutine(IEOnChangePrivilegeClick(board, PRIVORASocietyPrivilege.Normal));
        };
    }
    /// <summary>
    /// The target rank comes from the caller. The player id comes from the member selected on the
    /// board when the coroutine starts, not when the confirm box opened.
    /// </summary>
    private IEnumerator IEOnChangePrivilegeClick(PRIVORAControllableConfirmBoard board, PRIVORASocietyPrivilege societyPrivilege)
    {
        if (changeLClick) yield break;
        changeLClick = true;
        PRIVORAChangePrivilegeWrapper changePrivilegeWrapper = new PRIVORAChangePrivilegeWrapper();
        changePrivilegeWrapper.playerId = guildInfoBoard_.selGuilMember.id;
        changePrivilegeWrapper.changePrivilegeId = societyPrivilege;

        yield return StartCoroutine(changePrivilegeWrapper.sync());
        if (changePrivilegeWrapper.hasServerError)
        {
            changeLClick = false;
            yield break;
        }

        changePrivilegeWrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        changeLClick = false;

        UIDFCExtend.PRIVORAClose(board.gameObject.transform);
        closeClick();

        yield return new WaitForEndOfFrame();
    }
}
