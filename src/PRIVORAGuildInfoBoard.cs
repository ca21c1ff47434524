/*
 * A Unity panel for a society screen, with a column of tab buttons on the left and sub-boards on
 * the right, one of which is shown at a time. Awake wires each button to a handler, hides every
 * selection highlight and computes the red-dot badges. Show then opens a first tab: the info tab
 * right away, or, for rent, task and league, a tab opened only after Load has synced society data
 * from the server. Every tab switch goes through OnChangeButton, which keeps the previous
 * highlight and page in two fields so it can hide them. Closing first saves the approval switch to
 * the server when the approval page is open, then closes the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildInfoBoard : PRIVORAMaskBehaviour, IDFCRedPoint
{
    [SerializeField]
    protected GameObject[] redImage_;

    [SerializeField]
    protected Button InfoButton_;

    [SerializeField]
    protected Button LogButton_;

    [SerializeField]
    protected Button ApprovalButton_;

    [SerializeField]
    protected Button ShopButton_;

    [SerializeField]
    protected Button RentButton;

    [SerializeField]
    protected Button TaskButton_;

    [SerializeField]
    protected Button LeagueButton_;//联盟按钮

    [SerializeField]
    protected Button BuffButton_;

    [SerializeField]
    protected Text ApprovalText_;

    [SerializeField]
    protected RectTransform board_;

    [SerializeField]
    protected GameObject[] BtnSelects_;

    [SerializeField]
    protected GameObject leftImageButtons_;

    [SerializeField]
    protected GameObject rightBoard_;

    public Button CloseButton_;
    public PRIVORAGuildBoard guildBoard_;//公会信息
    public PRIVORAGuildDescInfoBoard guildDescInfoBoard_;//简介
    public PRIVORAGuildLogBoard guildLogBoard_;
    public PRIVORAGuildCheckMangerBoard guildApprovalBoard_;
    public PRIVORAGuildTaskBoard guildTaskBoard_;
    public PRIVORAGuildRentBoard guildRentBoard_;
    public PRIVORAGuildLeagueBoard guildLeagueBoard_;
    public PRIVORAGuildBuffBoard guildBuffBoard_;

    public PRIVORASocietyClub selGuilMember;//要处理的会员信息

    /// <summary>
    /// The highlight and page shown now, which OnChangeButton hides before showing new ones; both
    /// are null until the first tab switch.
    /// </summary>
    protected GameObject lastSelectedButton_;
    protected GameObject lastselLayout;

    public PRIVORAGuildGoto guildGoto;

    /// <summary>
    /// Set by ShowRight and passed to guildBoard_.loadData in RefreshAll; only OnInfoClick sets it
    /// to true.
    /// </summary>
    private bool isShowye_ = false;

    void Awake()
    {
        // Only the buff button is hidden in debug state; its click listener below is still added.
        if (CMM.current.getDebugState())
        {
            BuffButton_.gameObject.SetActive(false);

        }
        CloseButton_.onClick.AddListener(OnCloseClick);
        InfoButton_.onClick.AddListener(OnInfoClick);
        LogButton_.onClick.AddListener(OnLogClick);
        ApprovalButton_.onClick.AddListener(OnApprovalClick);
        ShopButton_.onClick.AddListener(OnShopClick);
        RentButton.onClick.AddListener(OnRentClick);
        TaskButton_.onClick.AddListener(OnTaskClick);
        LeagueButton_.onClick.AddListener(OnLeagueClick);
        BuffButton_.onClick.AddListener(OnBuffClick);

        // Start with every highlight off, so that only the one OnChangeButton turns on is visible.
        for (int i = 0, c = BtnSelects_.Length; i < c; i++)
        {
            BtnSelects_[i].SetActive(false);
        }

        ShowRedPoint();
    }
    private void Start()
    {
        UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_.transform);
        UIDFCExtend.PRIVORAPlayRightAnimator(rightBoard_.transform);
    }

    //显示社团信息
    public void Show(PRIVORAGuildGoto guildGoto_ = PRIVORAGuildGoto.GuildInfo)
    {
        //关闭在比赛也看到的社团面板
        if (DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.Society)
        {
            // While a society match is being waited for, the floating match board and the start
            // notice in uiStay are closed so they don't sit over this panel; OnCloseClick may
            // reopen the notice.
            PRIVORAMatchFloatingBoard tempPRIVORAMatchFloatingBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchFloatingBoard>();
            if (tempPRIVORAMatchFloatingBoard != null)
            {
                UIDFCExtend.PRIVORAClose(tempPRIVORAMatchFloatingBoard.transform);
            }
            PRIVORAMatchStartNoticeBoard tempPRIVORAMatchStartNoticeBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>();
            if (tempPRIVORAMatchStartNoticeBoard != null)
            {
                UIDFCExtend.PRIVORAClose(tempPRIVORAMatchStartNoticeBoard.transform);
            }
        }

        guildGoto = guildGoto_;

        // Privilege ids of 3 and above grey out the approval label, the same rule by which
        // OnApprovalClick refuses them.
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId >= 3)
        {
            ApprovalText_.color = Color.gray;
        }

        // Rent, task and league first need fresh society data, so they go through Load and the
        // description page stays hidden until then. Every other value, GuildInfo included, opens
        // the info tab at once.
        switch (guildGoto)
        {
            case PRIVORAGuildGoto.GuildRent:
            case PRIVORAGuildGoto.GuildTask:
            case PRIVORAGuildGoto.GuildLeague:
                guildDescInfoBoard_.gameObject.SetActive(false);
                StartCoroutine(Load(guildGoto));
                break;
            default:
                OnInfoClick();
                guildGoto = PRIVORAGuildGoto.GuildInfo;
                break;
        }
    }

    /// <summary>
    /// Syncs society data, writes it to memory, refreshes the visible boards and red dots, then
    /// opens the requested tab. On a server error it stops before any tab is opened.
    /// </summary>
    IEnumerator Load(PRIVORAGuildGoto tempGuildGoto)
    {
        PRIVORAGetClubSociety tempPRIVORAGetClubSociety = new PRIVORAGetClubSociety();
        yield return StartCoroutine(tempPRIVORAGetClubSociety.sync());
        if (tempPRIVORAGetClubSociety.hasServerError)
        {
            yield break;
        }

        tempPRIVORAGetClubSociety.syncToMemory();
        RefreshAll();
        switch (tempGuildGoto)
        {
            case PRIVORAGuildGoto.GuildRent:
                OnRentClick();
                break;
            case PRIVORAGuildGoto.GuildTask:
                OnTaskClick();
                break;
            case PRIVORAGuildGoto.GuildLeague:
                OnLeagueClick();
                break;
            default:
                break;
        }
        guildGoto = PRIVORAGuildGoto.GuildInfo;
    }

    #region 页面控制部分
    /// <summary>
    /// 切换页签时使用
    /// </summary>
    /// <param name="curbtn"></param>
    /// <param name="curlay"></param>
    private void OnChangeButton(GameObject curbtn, GameObject curlay)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The previous highlight's parent LayoutElement is shrunk back to minHeight 0, while the
        // new one gets minHeight equal to its preferredHeight, so only the selected tab is
        // expanded in the layout. Each highlight's parent must carry a LayoutElement.
        if (lastSelectedButton_ != null)
        {
            lastSelectedButton_.gameObject.SetActive(false);
            (lastSelectedButton_.transform.parent).GetComponent<LayoutElement>().minHeight = 0;
        }
        if (lastselLayout != null)
        {
            lastselLayout.SetActive(false);
        }
        // The new page is shown after the old one is hidden, so picking the same tab twice still
        // leaves it visible.
        curlay.SetActive(true);
        lastSelectedButton_ = curbtn;
        lastSelectedButton_.gameObject.SetActive(true);
        var tempLayoutElement = (lastSelectedButton_.transform.parent).GetComponent<LayoutElement>();
        tempLayoutElement.minHeight = tempLayoutElement.preferredHeight;
        lastselLayout = curlay;
    }

    /// <summary>
    /// 点击简介显示信息页面
    /// </summary>
    private void OnInfoClick()
    {
        ShowRight(true, true);
        OnChangeButton(BtnSelects_[0], guildDescInfoBoard_.gameObject);
    }

    /// <summary>
    /// 点击日志显示相应页面
    /// </summary>
    private void OnLogClick()
    {
        ShowRight(false);
        OnChangeButton(BtnSelects_[1], guildLogBoard_.gameObject);
    }

    /// <summary>
    /// 点击审批显示相应页面
    /// </summary>
    private void OnApprovalClick()
    {
        // Only privilege ids below 3, such as 1 or 2, can open the approval page; every other id
        // gets a short message.
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3)
        {
            ShowRight(false);
            OnChangeButton(BtnSelects_[2], guildApprovalBoard_.gameObject);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您当前没有权限！"), 1.5f);
        }
    }

    private void OnShopClick()
    {
        // The shop opens as a separate board, so no highlight or page changes here.
        CMM.current.ui.show<PRIVORAShopBoard>("Prefabs/UI/Shop/").loadData(PRIVORAShopBoardType.ShopSocietyBoard);
    }

    private void OnRentClick()
    {
        // Only while the rent dot is visible: it is hidden, the current server time is stored as
        // the last rent click in the per-account red-point data, which is created if none exists
        // yet, and both rent red-point states in the club data are changed.
        if (redImage_[1].gameObject.activeSelf)
        {
            redImage_[1].gameObject.SetActive(false);
            // The storage key joins the channel, area and account ids with underscores; for
            // example 1, 2 and 3 give "1_2_3".
            string tempPath = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            var tempPRIVORASocietyRedPointData = PRIVORADiskDataFactory.createFromDisk<PRIVORASocietyRedPointData>(tempPath + "_PRIVORASocietyRedPointData");
            if (tempPRIVORASocietyRedPointData == null)
            {
                tempPRIVORASocietyRedPointData = new PRIVORASocietyRedPointData();
            }
            tempPRIVORASocietyRedPointData.lastRentClickTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString();
            tempPRIVORASocietyRedPointData.saveResponse(tempPath);

            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyRent);
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyNewRent);
        }
        ShowRight(false);
        OnChangeButton(BtnSelects_[4], guildRentBoard_.gameObject);
    }

    private void OnTaskClick()
    {
        // Same steps as for rent, but with the task dot, the lastTaskClickTime stamp and a single
        // state change.
        if (redImage_[2].gameObject.activeSelf)
        {
            redImage_[2].gameObject.SetActive(false);
            string tempPath = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            var tempPRIVORASocietyRedPointData = PRIVORADiskDataFactory.createFromDisk<PRIVORASocietyRedPointData>(tempPath + "_PRIVORASocietyRedPointData");
            if (tempPRIVORASocietyRedPointData == null)
            {
                tempPRIVORASocietyRedPointData = new PRIVORASocietyRedPointData();
            }
            tempPRIVORASocietyRedPointData.lastTaskClickTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString();
            tempPRIVORASocietyRedPointData.saveResponse(tempPath);
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyTask);
        }
        ShowRight(false);
        OnChangeButton(BtnSelects_[5], guildTaskBoard_.gameObject);
    }

    private void OnLeagueClick()
    {
        // League shows the right-side board, like the info tab, but without the info flag.
        ShowRight(true);
        OnChangeButton(BtnSelects_[6], guildLeagueBoard_.gameObject);
    }

    private void OnBuffClick()
    {
        // Same steps as for rent, but with the buff dot and the lastBuffClickTime stamp.
        if (redImage_[3].gameObject.activeSelf)
        {
            redImage_[3].gameObject.SetActive(false);
            string tempPath = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            var tempPRIVORASocietyRedPointData = PRIVORADiskDataFactory.createFromDisk<PRIVORASocietyRedPointData>(tempPath + "_PRIVORASocietyRedPointData");
            if (tempPRIVORASocietyRedPointData == null)
            {
                tempPRIVORASocietyRedPointData = new PRIVORASocietyRedPointData();
            }
            tempPRIVORASocietyRedPointData.lastBuffClickTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString();
            tempPRIVORASocietyRedPointData.saveResponse(tempPath);
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyBuff);
        }
        ShowRight(false);
        OnChangeButton(BtnSelects_[7], guildBuffBoard_.gameObject);
    }

    private void OnNoStart()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该功能暂未开启！"), 1.5f);
    }

    /// <summary>
    /// 控制右侧面板显隐
    /// </summary>
    /// <param name="show"></param>
    public void ShowRight(bool show, bool isShouye = false)
    {
        // The flag is stored even when the board is hidden, and RefreshAll reads it on its next
        // call.
        isShowye_ = isShouye;
        guildBoard_.gameObject.SetActive(show);
    }
    //刷新红点状态
    public void ShowRedPoint(bool fromServer = false)
    {
        //红点状态
        redImage_[0].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyApplyNew));

        bool isShowRedPointTask = false;
        bool isShowRedPointRent = false;
        bool isShowRedPointBuff = false;
        string tempPath = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        var tempPRIVORASocietyRedPointData = PRIVORADiskDataFactory.createFromDisk<PRIVORASocietyRedPointData>(tempPath + "_PRIVORASocietyRedPointData");

        // The task dot may show when there is no stored data, no stamp, or a server date later
        // than the stamp's date. Only calendar days are compared: a click at 23:50 yesterday and a
        // check at 00:10 today give a positive Compare, so the dot may show again. A second click
        // on the same day keeps it off.
        if (tempPRIVORASocietyRedPointData == null || tempPRIVORASocietyRedPointData.lastTaskClickTime == null || DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, DateTime.Parse(tempPRIVORASocietyRedPointData.lastTaskClickTime).Date) > 0)
        {
            isShowRedPointTask = true;
        }
        else
        {
            isShowRedPointTask = false;
        }

        // Same daily rule for rent, based on lastRentClickTime.
        if (tempPRIVORASocietyRedPointData == null || tempPRIVORASocietyRedPointData.lastRentClickTime == null || DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, DateTime.Parse(tempPRIVORASocietyRedPointData.lastRentClickTime).Date) > 0)
        {
            isShowRedPointRent = true;
        }
        else
        {
            isShowRedPointRent = false;
        }

        // Same daily rule for buff, based on lastBuffClickTime.
        if (tempPRIVORASocietyRedPointData == null || tempPRIVORASocietyRedPointData.lastBuffClickTime == null || DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, DateTime.Parse(tempPRIVORASocietyRedPointData.lastBuffClickTime).Date) > 0)
        {
            isShowRedPointBuff = true;
        }
        else
        {
            isShowRedPointBuff = false;
        }

        // The rent dot shows when the SocietyRent state is set and rent was not yet clicked today,
        // or whenever the SocietyNewRent state is set, whatever the date.
        redImage_[1].gameObject.SetActive((DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyRent) && isShowRedPointRent) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyNewRent));
        redImage_[2].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyTask) && isShowRedPointTask);
        //只有团长，副团长可以看到馈赠红点
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId > 2)
        {
            redImage_[3].gameObject.SetActive(false);
            return;
        }
        redImage_[3].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.SocietyBuff) && isShowRedPointBuff);
    }
    #endregion

    #region 外部驱动功能
    /// <summary>
    /// 关闭时候的操作
    /// </summary>
    private void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The start notice is shown again only while a society match is awaited, no notice exists
        // yet and all three wait flags are set; the floating board closed in Show is not restored.
        if (DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.Society &&
            CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null &&
            DFCGM.current.PRIVORAPlayerClub.showNoticeBoard &&
            DFCGM.current.PRIVORAPlayerClub.haveWaitMatch &&
            DFCGM.current.PRIVORAPlayerClub.haveWaitTime)
        {
            CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
        }
        StartCoroutine(IEOnCloseClick());
    }

    IEnumerator IEOnCloseClick()
    {
        // The approval switch is saved before closing, but only if the approval page is visible;
        // the save waits to finish before PRIVORAClose runs.
        if (guildApprovalBoard_.gameObject.activeSelf && this.gameObject.activeSelf)
        {
            yield return StartCoroutine(IEOnSaveClick());
        }
        UIDFCExtend.PRIVORAClose(this.transform);
        yield return null;
    }

    /// <summary>
    /// 保存社团审批开关状态到服务器
    /// </summary>
    public void SaveApprovalState()
    {
        // StartCoroutine needs an active GameObject, so an inactive panel skips the save.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(IEOnSaveClick());
        }
    }

    /// <summary>
    /// 保存社团审批开关状态到服务器
    /// </summary>
    IEnumerator IEOnSaveClick()
    {
    
            PRIVORASaveSocietyIsApprovalWrapper tempPRIVORASaveSocietyIsApprovalWrapper = new PRIVORASaveSocietyIsApprovalWrapper();
            // Sends the approval board's isNeed value. When the server reports an error, the
            // result is not written to memory.
            tempPRIVORASaveSocietyIsApprovalWrapper.isApproval = guildApprovalBoard_.isNeed;
            yield return StartCoroutine(tempPRIVORASaveSocietyIsApprovalWrapper.sync());
            if (tempPRIVORASaveSocietyIsApprovalWrapper.hasServerError)
            {
                yield break;
            }
            tempPRIVORASaveSocietyIsApprovalWrapper.syncToMemory();  
    }
    #endregion

    //同步界面所有数据，防止外部数据被更改，导致数据不统一
    public void RefreshAll()
    {
        // Only boards that are active now are refreshed; hidden boards keep their data until they
        // are refreshed elsewhere.
        if (guildDescInfoBoard_.gameObject.activeSelf)
        {
            guildDescInfoBoard_.refresh();
        }
        if (guildBoard_.gameObject.activeSelf)
        {
            guildBoard_.loadData( DFCGM.current.PRIVORAPlayerClub.society, isShowye_);
        }

        ShowRedPoint();
    }

    public void ShowLeftButtons(bool show)
    {
        leftImageButtons_.gameObject.SetActive(show);
    }
}
