/*
 * Shows another guild's public details and lets the player apply to it or join it. LoadData starts
 * IELoadData, which fetches the society. It fills the header through loadTopData, then sorts the
 * member clubs into clubs_. DFCUIWarpContent builds the list and calls onInitializeItem for each
 * row with an index into clubs_. loadTopData decides whether Apply or Join is visible. Apply sends
 * a request and flips flagOfClick. Join sends a request, closes the parent board and opens the
 * player's guild info.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildOtherInfoBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text guildName_;

    [SerializeField]
    protected Image supportClubImage_;

    [SerializeField]
    protected Text MemberText_;

    [SerializeField]
    protected Text leveText_;

    [SerializeField]
    protected Text expText_;

    [SerializeField]       
    protected Text bossNameText_;

    //公会
    [SerializeField]
    protected Text GuildRankText_;

    [SerializeField]
    protected PRIVORASocietyReputationPointsController societyReputationPointsController_;

    [SerializeField]
    protected Text ChampionText_;

    [SerializeField]
    protected PRIVORASocietyLeaguePointsController societyLeaguePointsController_;

    [SerializeField]
    protected PRIVORASocietyMoneyController societyMoneyController_;

    [SerializeField]
    protected PRIVORABillboardShow billboardShow_;

    //按钮
    [SerializeField]
    protected Button BtnApply_;

    [SerializeField]
    protected Button BtnJoin_;

    [SerializeField]
    protected Button CloseButton_;

    [SerializeField]
    protected RectTransform board_;

    [SerializeField]
    protected RectTransform contentTrans_;


    [SerializeField]
    private Scrollbar scrollBar_;

    /// <summary>
    /// Looked up again from the children on every reload, rather than assigned in the inspector.
    /// </summary>
    private DFCUIWarpContent warpContent;

    /// <summary>
    /// Sorted member array; onInitializeItem indexes it directly, so it must be assigned before
    /// reload calls Init.
    /// </summary>
    private PRIVORASocietyClub[] clubs_;

    private PRIVORASociety society_;

    /// <summary>
    /// Society id taken from the server response; apply, join and the already-applied check in
    /// loadTopData use it.
    /// </summary>
    private int societyId_;

    void Awake()
    {
        CloseButton_.onClick.AddListener(OnCloseClick);
        BtnApply_.onClick.AddListener(OnApplyClick);
        BtnJoin_.onClick.AddListener(OnJoinClick);
    }

    public void LoadData(int societyId)
    {
        StartCoroutine(IELoadData(societyId));
    }

    IEnumerator IELoadData(int societyId)
    {
        //公会信息
        PRIVORAGetOtherClubSociety wrapper = new PRIVORAGetOtherClubSociety();
        wrapper.societyId = societyId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        society_ = wrapper.society;
        // This must be set before loadTopData, whose pending-application loop compares against
        // societyId_.
        societyId_ = wrapper.societyId;
        loadTopData(society_);
        // With no clubs, the header is shown but the member list is neither cleared nor rebuilt.
        if (society_.clubs == null)
        {
            yield break;
        }
        //排序
        clubs_ = DFCGM.current.PRIVORAPlayerClub.GetSocietyClub(society_.clubs).OrderBy(a => (int)a.societyPrivilegeId).ThenByDescending(a => a.haveRank)
            .ThenBy(a => a.rank).ThenByDescending(a => a.qualifyLevel).ThenByDescending(a => a.allSocietySum).ThenByDescending(a => a.level).ToArray();
        reload(clubs_);
    }

    private void reload(PRIVORASocietyClub[] societyClub)
    {
        contentTrans_.PRIVORARemoveAllChildren();
        // Moves the scrollbar to 1 so the rebuilt list does not keep the previous scroll offset.
        scrollBar_.value = 1;
        warpContent = base.gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        // The callback is set before Init, so rows created during Init already get their data.
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(societyClub.Length);
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        // Reads clubs_ rather than reload's parameter; this holds because reload is only passed
        // clubs_.
        go.transform.GetComponent<PRIVORAGuildMemberViewItem>().loadData(clubs_[dataIndex]);
    }

    private void loadTopData(PRIVORASociety Info)
    {
        if (Info == null)
        {
            return;
        }

        guildName_.text = Info.name;
        // A supportClubId of 0 means no supported club, and the icon sprite is left as it was.
        if (Info.supportClubId != 0)
        {
            PRIVORASocietyIcons icon = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(Info.supportClubId);
            supportClubImage_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(icon.societyResId);
        }
        // A society with no clubs or no Leader-privilege club leaves bossNameText_ unchanged.
        PRIVORASocietyClub leader = Info.clubs == null ? null : Info.clubs.FirstOrDefault(a => a.societyPrivilegeId == PRIVORASocietyPrivilege.Leader);
        if (leader != null)
        {
            bossNameText_.text = DFCI.DFClocalize("会长：") + leader.name;
        }
        leveText_.text = Info.level.ToString();
        MemberText_.text = string.Format(DFCI.DFClocalize("成员：{0}/{1}"), Info.curPlayersCount, Info.maxPlayersCount);
        GuildRankText_.text = string.Format(DFCI.DFClocalize("公会排行：{0}"), Info.societyRank);
        societyReputationPointsController_.setValue(Info.reputationPoints);//声望
        ChampionText_.text = string.Format(DFCI.DFClocalize("公会排名冠军：{0}次"), Info.champion);
        societyLeaguePointsController_.setValue(Info.leagueClubsPoints);//联赛
        societyMoneyController_.setValue(Info.societyMoney);//低保
                                                            //等级经验
        PRIVORASocietyLevel societyLevel = PRIVORAEntityFactory.createBySource<PRIVORASocietyLevel>().FirstOrDefault(a => a.id == Info.level);
        expText_.text = string.Format("Lv.{0}（{1}/{2}）", Info.level, Info.exp, societyLevel.levelUpExp);

        billboardShow_.Show(Info.declaration, 400);

        if (DFCGM.current.PRIVORAPlayerClub.applySocietyInfos != null)
        {
            // A pending application by the player to this society marks Apply as already used;
            // nothing in this loop sets flagOfClick back to true.
            for (int i = 0, iMax = DFCGM.current.PRIVORAPlayerClub.applySocietyInfos.Length; i < iMax; i++)
            {
                if (DFCGM.current.PRIVORAPlayerClub.applySocietyInfos[i].societyId == societyId_)
                {
                    flagOfClick = false;
                }
            }
        }
        // Apply shows only when approval is required (isApproval 1), Join only when it is 0, and
        // both need the player to have no guild and a free slot. At 30/30 members, or with any
        // other isApproval value, neither button shows.
        BtnApply_.gameObject.SetActive(Info.isApproval == 1 && !DFCGM.current.PRIVORAPlayerClub.IsJoinUnion() && Info.curPlayersCount < Info.maxPlayersCount);
        BtnJoin_.gameObject.SetActive(Info.isApproval == 0 && !DFCGM.current.PRIVORAPlayerClub.IsJoinUnion() && Info.curPlayersCount < Info.maxPlayersCount);

        // The label is changed only when Apply is actually visible.
        if (!flagOfClick && BtnApply_.gameObject.activeSelf)
        {
            BtnApply_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已申请");
        }
    }
    private void OnCloseClick()
    {
        transform.PRIVORAClose();
    }
    /// <summary>
    /// Stays true until a pending application is found or sent, and then blocks repeat
    /// applications.
    /// </summary>
    bool flagOfClick = true;
    protected void OnApplyClick()
    {
        if (flagOfClick)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            StartCoroutine(SendApplyMsg());
            return;
        }
        // A repeated apply gets a warning sound and a message instead of a second request.
        CMM.current.playSoundEffect("Audio/waringEffect");
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经申请过了！"), 1.5f);
    }

    protected void OnJoinClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(SendJoinMsg());
    }

    //发送申请
    protected IEnumerator SendApplyMsg()
    {
        PRIVORAApplyForSocietyWrapper wrapper = new PRIVORAApplyForSocietyWrapper();
        wrapper.societyId = societyId_;
        yield return StartCoroutine(wrapper.sync());
        // On error flagOfClick stays true, so the player can apply again.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        flagOfClick = false;
        // Flags the player's society data for a refresh after a successful application.
        DFCGM.current.PRIVORAPlayerClub.socieryNeedRefresh = true;
        BtnApply_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已申请");
        yield return new WaitForEndOfFrame();
    }
    //发送加入
    protected IEnumerator SendJoinMsg()
    {
        PRIVORAJoinSocietyWrapper wrapper = new PRIVORAJoinSocietyWrapper();
        wrapper.societyId = societyId_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // Closes the parent transform, not this board's own transform, before opening the player's
        // guild info view on its GuildInfo page.
        UIDFCExtend.PRIVORAClose(this.transform.parent);
        PRIVORAGuildInfoBoard guildInfo = CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/");
        guildInfo.Show(PRIVORAGuildGoto.GuildInfo);
        yield return new WaitForEndOfFrame();
    }
}
