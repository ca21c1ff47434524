/*
 * Shows a club's name, level and border badge in a popup. Depending on the local player's
 * privilege id, it also lets them kick the member selected on the parent GuildInfoBoard or set
 * that member's rank to leader, vice leader or normal. Every action follows the same order: check
 * that a member is selected, show a ControllableConfirmBoard, and on confirm start a coroutine.
 * That coroutine sends a wrapper request, stores the response, refreshes the parent board and
 * closes both popups. loadData has to run before any button is used, because it is what locates
 * the parent board that every handler reads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuildCheekTip : MonoBehaviour
{


    [SerializeField]
    private Text name_;
    [SerializeField]
    private Text level_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    private Button changeLeaderButton_;
    [SerializeField]
    private Button changeViceLeaderButton_;
    [SerializeField]
    private Button changeNormalButton_;
    [SerializeField]
    private Button delMemberButton_;

    /// <summary>
    /// Supplies selGuilMember to every handler. It is found once by searching parent transforms in
    /// loadData and reused on later calls.
    /// </summary>
    private GuildInfoBoard guildInfoBoard_;
    private SocietyClub societyClub_;

    /// <summary>
    /// Listeners are attached once per instance, so repeated loadData calls do not stack duplicate
    /// handlers.
    /// </summary>
    void Awake()
    {
        closeButton_.onClick.AddListener(closeClick);
        changeLeaderButton_.onClick.AddListener(OnChangeLeaderClick);
        changeViceLeaderButton_.onClick.AddListener(OnChangeViceLeaderClick);
        changeNormalButton_.onClick.AddListener(OnChangeNormalClick);
        delMemberButton_.onClick.AddListener(OnDelMemberClick);
    }

    public void loadData(SocietyClub societyClub)
    {
        // A null argument keeps the club stored by the previous call, and the name and level texts
        // are read from that stored field.
        if(societyClub != null)
        {
            societyClub_ = societyClub;
        }
        name_.text = societyClub_.name;
        level_.text = societyClub_.level.ToString();
        // The id returned here becomes the prefab name under Prefabs/Border/, so its string form
        // must match an asset in that folder.
        var badId = GM.current.playerClub.GetBorderId(societyClub.borderId, societyClub.id, -99);
        var borderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + badId);
        clubBorder_ = GameObject.Instantiate<GameObject>(borderPrefab);
        // Passing false for worldPositionStays makes the new border take its layout relative to
        // clubBorderTrans_ rather than keeping a world position.
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        BorderAvter borderAvter = clubBorder_.GetComponent<BorderAvter>();
        borderAvter.load(societyClub.badgeId, MatchType.None, true);
        borderAvter.loadWorldRank(societyClub.id, -99);
        // The three rank buttons appear only when the player's privilege id equals 1, while kick
        // appears for any id below 3. For example, id 2 sees only kick, and id 3 sees none of the
        // four.
        changeLeaderButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId == 1);
        changeViceLeaderButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId == 1);
        changeNormalButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId == 1);
        delMemberButton_.gameObject.SetActive(GM.current.playerClub.societyPrivilegeId < 3);

        if(guildInfoBoard_ == null)
        {
            guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
        }

    }

    private void closeClick()
    {
        UIExtend.CCClose(transform);
    }

    /// <summary>
    /// Set while a kick request is in flight, so a second confirm press starts a coroutine that
    /// exits at once. It is cleared on both the error and the success path.
    /// </summary>
    bool delClick = false;
    private void OnDelMemberClick()
    {
        if(guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage("您没有选择想要进行开除的成员",1.5f);
            return;
        }
        string str = "您确定要开除" + guildInfoBoard_.selGuilMember.name;
        ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(str), "");
        // The confirm callback only starts the request; the confirm board stays open until the
        // request succeeds.
        board.OnConfirm = () =>
        {
            StartCoroutine(OnDelMemberClick_Ie(board));
        };
    }

    private IEnumerator OnDelMemberClick_Ie(ControllableConfirmBoard board)
    {
        if (delClick)
        {
            yield break;
        }
        delClick = true;
        KickClubWrapper wrapper = new KickClubWrapper();
        wrapper.playerId = guildInfoBoard_.selGuilMember.id;
        // Waits for the server round trip. On error the flag is reset and both popups stay open,
        // so the player can confirm again or dismiss.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            delClick = false;
            yield break;
        }

        // The response is stored before RefreshAll redraws the parent board, and only then are the
        // confirm board and this popup closed.
        wrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        delClick = false;
        UIExtend.CCClose(board.gameObject.transform);
        closeClick();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Unlike the vice leader and normal actions, transfer does not check the member's current rank
    /// before asking for confirmation.
    /// </summary>
    private void OnChangeLeaderClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage("您没有选择想要进行会长变更的成员", 1.5f);
            return;
        }
        string str = "您确定要将会长转让给" + guildInfoBoard_.selGuilMember.name;
        ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(str), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(OnChangeLeaderClick_Ie(board));
        };
    }

    /// <summary>
    /// Blocks overlapping leader-transfer requests in the same way delClick blocks overlapping
    /// kicks.
    /// </summary>
    bool changeLClick = false;
    private IEnumerator OnChangeLeaderClick_Ie(ControllableConfirmBoard board)
    {
        if (changeLClick)
        {
            yield break;
        }
        changeLClick = true;
        TransferableSocietyWrapper wrapper = new TransferableSocietyWrapper();
        wrapper.playerId = guildInfoBoard_.selGuilMember.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            changeLClick = false;
            yield break;
        }

        wrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        changeLClick = false;
        UIExtend.CCClose(board.gameObject.transform);
        closeClick();
        yield return new WaitForEndOfFrame();
    }

    private void OnChangeViceLeaderClick()
    {
        if (guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage("您没有选择想要进行会阶变更的成员", 1.5f);
            return;
        }

        // A member who is already ViceLeader is rejected locally with a message, and no confirm
        // board or request follows.
        if(guildInfoBoard_.selGuilMember.societyPrivilegeId == SocietyPrivilege.ViceLeader)
        {
            CMM.current.ui.showSingletonMessage("已经是副会长了", 1.5f);
            return;
        }

        string str = "您确定要任命" + guildInfoBoard_.selGuilMember.name + "为副会长";
        ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(str), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(OnChangeViceLeaderClick_Ie(board));
        };
    }

    /// <summary>
    /// Guards the vice leader request against repeated confirm presses while it is pending.
    /// </summary>
    bool changeVClick = false;
    private IEnumerator OnChangeViceLeaderClick_Ie(ControllableConfirmBoard board)
    {
        if (changeVClick)
        {
            yield break;
        }
        changeVClick = true;
        UpToViceMasterWrapper wrapper = new UpToViceMasterWrapper();
        wrapper.playerId = guildInfoBoard_.selGuilMember.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            changeVClick = false;
            yield break;
        }

        wrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        changeVClick = false;
        UIExtend.CCClose(board.gameObject.transform);
        closeClick();
    }

    private void OnChangeNormalClick()
    {
        if(guildInfoBoard_.selGuilMember == null)
        {
            CMM.current.ui.showSingletonMessage("您没有选择想要进行会阶变更的成员", 1.5f);
            return;
        }

        // A member already at Normal rank is rejected locally, so no request is sent.
        if (guildInfoBoard_.selGuilMember.societyPrivilegeId == SocietyPrivilege.Normal)
        {
            CMM.current.ui.showSingletonMessage("已经是会员了", 1.5f);
            return;
        }

        string str = "您确定要降" + guildInfoBoard_.selGuilMember.name + "为会员";
        ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(str), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(OnChangeNormalClick_Ie(board));
        };
    }

    /// <summary>
    /// Guards the demotion request; it is cleared whether the server returns an error or succeeds.
    /// </summary>
    bool changeNClick = false;
    private IEnumerator OnChangeNormalClick_Ie(ControllableConfirmBoard board)
    {
        if (changeNClick)
        {
            yield break;
        }
        changeNClick = true;
        DownToNormalWrapper wrapper = new DownToNormalWrapper();
        wrapper.playerId = guildInfoBoard_.selGuilMember.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            changeNClick = false;
            yield break;
        }

        wrapper.syncToMemory();
        guildInfoBoard_.RefreshAll();
        changeNClick = false;
        UIExtend.CCClose(board.gameObject.transform);
        closeClick();
    }
}
