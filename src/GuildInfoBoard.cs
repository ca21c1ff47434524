/*
 * Shows a guild panel whose tab buttons switch between sub-boards, with one selection highlight
 * and one layout visible at a time. Show either opens the info tab right away, or for rent, task,
 * match and world-boss targets it runs a server sync in a coroutine, refreshes the boards and then
 * opens the requested tab. Red-dot images are set from global notification flags in Awake, and
 * opening the rent, league or boss tab clears both the image and its flag. Closing first waits for
 * the approval setting to be saved when the approval board is showing.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class GuildInfoBoard : CCMaskBehaviour {

    /// <summary>
    /// Awake and the tab handlers use indexes 0 to 3 for the society, lend-card, match and
    /// world-boss notices, so at least four entries are required.
    /// </summary>
    [SerializeField]
    protected GameObject[] redImage_;
    public Button CloseButton_;
    [SerializeField]
    protected GameObject TopBg_;
    [SerializeField]
    protected Button InfoButton_;                       //公会信息
    [SerializeField]
    protected Button LogButton_;                        //公会日志
    [SerializeField]
    protected Button ApprovalButton_;                   //批准管理
    [SerializeField]
    protected Button ShopButton_;                       //公会商店
    [SerializeField]
    protected Button RentButton;                        //出租和入住
    [SerializeField]
    protected Button TaskButton_;                       //公会任务
    [SerializeField]
    protected Button LeagueButton_;                     //公会活动
    [SerializeField]
    protected Button BossButton_;                       //世界Boss
    [SerializeField]
    protected Button BagButton_;                        //公会藏品

    [SerializeField]
    protected Text ApprovalText_;
    [SerializeField]
    protected Button HonorRoomBtn_;
    /// <summary>
    /// Tab handlers index this array up to 7, so the boss tab needs at least eight entries.
    /// </summary>
    [SerializeField]
    protected GameObject[] BtnSelects_;

    [SerializeField]
    public GuildBoard guildBoard_;
    [SerializeField]
    public GuildDescInfoBoard guildDescInfoBoard_;
    [SerializeField]
    public GuildLogBoard guildLogBoard_;
    [SerializeField]
    public GuildCheckMangerBoard guildApprovalBoard_;
    [SerializeField]
    public GuildTaskBoard guildTaskBoard_;
    [SerializeField]
    public GuildRentBoard guildRentBoard_;
    [SerializeField]
    public GuildLeagueBoard guildLeagueBoard_;
    [SerializeField]
    public GuildWorldBossBoard guildWorldBossBoard_;

    [SerializeField]
    protected GameObject leftImageButtons_;
    public SocietyClub selGuilMember;
    /// <summary>
    /// Together with lastselLayout, this holds the highlight and layout that are currently shown so
    /// the next tab switch can hide them. Both are null until the first switch.
    /// </summary>
    GameObject lastSelectedButton_;
    protected GameObject lastselLayout;

    [SerializeField]
    protected GameObject worldBossBg_;

    /// <summary>
    /// Holds the target of the latest Show. It is set back to GuildInfo once navigation finishes or
    /// the default branch runs.
    /// </summary>
    public GuildGoto guildGoto;

    void Awake()
    {
        CloseButton_.onClick.AddListener(OnCloseClick);
        InfoButton_.onClick.AddListener(OnInfoClick);
        LogButton_.onClick.AddListener(OnLogClick);
        ApprovalButton_.onClick.AddListener(OnApprovalClick);
        ShopButton_.onClick.AddListener(OnShopClick);
        RentButton.onClick.AddListener(OnRentClick);
        TaskButton_.onClick.AddListener(OnTaskClick);
        LeagueButton_.onClick.AddListener(OnLeagueClick);
        BossButton_.onClick.AddListener(OnBossClick);
        BagButton_.onClick.AddListener(OnBagClick);
        HonorRoomBtn_.onClick.AddListener(OnHonorRoomClick);

        // All highlights start hidden, so after the first tab switch only the chosen one is
        // visible.
        for(int i = 0, n = BtnSelects_.Length; i < n; i++)
        {
            BtnSelects_[i].SetActive(false);
        }

        redImage_[0].SetActive(CCGlobalVariable.notifySociety);
        redImage_[1].SetActive(CCGlobalVariable.notifySocietyLendCard);
        redImage_[2].SetActive(CCGlobalVariable.notifySocietyMatch);
        redImage_[3].SetActive(CCGlobalVariable.notifySocietyWorldBoss);
    }

    void OnHonorRoomClick()
    {
        CMM.current.ui.showScale<GuildHonorRoomBoard>().onLoad(GM.current.playerClub.society.id, -99);
    }

    public void Show(GuildGoto guildGoto_ = GuildGoto.GuildInfo)
    {
         guildGoto = guildGoto_;
        // Privilege ids below 3 are also the only ones for which OnApprovalClick opens the
        // approval board. For those ids the label is drawn black.
        if(GM.current.playerClub.societyPrivilegeId < 3)
        {
            ApprovalText_.color = Color.black;
        }
        switch(guildGoto)
        {
            case GuildGoto.GuildRent:
            case GuildGoto.GuildTask:
            case GuildGoto.GuildMatch:
            case GuildGoto.WorldBoss:
              {
                // The info layout is hidden while Load runs. If the sync fails, no tab is opened
                // afterwards.
                guildDescInfoBoard_.gameObject.SetActive(false);
                StartCoroutine(Load(guildGoto));
                break;
              }
            default:
            {
                OnInfoClick();
                guildGoto = GuildGoto.GuildInfo;
                break;
            }
        }
    }

    IEnumerator Load(GuildGoto tempGuildGoto)
    {
        var inter = new GetClubSociety();

        // The tab switch waits for the sync. On a server error the coroutine stops before updating
        // memory or changing tabs.
        yield return StartCoroutine(inter.sync());

        if (inter.hasServerError)
        {
            yield break;
        }
        
        inter.syncToMemory();
        RefreshAll();

        // Only the four deferred targets appear here, which matches the cases that Show passes to
        // Load.
        switch (tempGuildGoto)
        {
            case GuildGoto.GuildRent:
            {
                OnRentClick();
                break;
            }
            case GuildGoto.GuildTask:
            {
                OnTaskClick();
                break;
            }
            case GuildGoto.GuildMatch:
            {
                OnLeagueClick();
                break;
            }
            case GuildGoto.WorldBoss:
            {
                OnBossClick();
                break;
            }
        }
        
        guildGoto = GuildGoto.GuildInfo;
    }

    /// <summary>
    /// The previous highlight and layout are hidden before the new ones are shown. This means
    /// clicking the current tab again hides it and then shows it again, leaving it visible.
    /// </summary>
    void OnChangeButton(GameObject curbtn, GameObject curlay)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (lastSelectedButton_ != null)
        {
            lastSelectedButton_.gameObject.SetActive(false);
        }
        if (lastselLayout != null)
        {
            lastselLayout.SetActive(false);
        }

        curlay.SetActive(true);

        lastSelectedButton_ = curbtn;
        lastSelectedButton_.gameObject.SetActive(true);
        
        lastselLayout = curlay;
    }

    void OnInfoClick()
    {
        ShowTop(true);
        OnChangeButton(BtnSelects_[0], guildDescInfoBoard_.gameObject);
    }

    void OnLogClick()
    {
        ShowTop(false);
        OnChangeButton(BtnSelects_[1], guildLogBoard_.gameObject);
    }

    /// <summary>
    /// For privilege ids of 3 or more the click does nothing. Only the red image is cleared here,
    /// and CCGlobalVariable.notifySociety keeps its value.
    /// </summary>
    void OnApprovalClick()
    {
        if(GM.current.playerClub.societyPrivilegeId < 3)
        {
            ShowTop(false);
            OnChangeButton(BtnSelects_[2], guildApprovalBoard_.gameObject);
            redImage_[0].SetActive(false);
        }
    }

    void OnShopClick()
    {
        CMM.current.ui.show<ShopSocietyBoard>();
    }

    /// <summary>
    /// Besides switching tabs, this writes the current lend-card notices to disk so a later
    /// comparison has a stored baseline.
    /// </summary>
    void OnRentClick()
    {
        ShowTop(false);
        OnChangeButton(BtnSelects_[4], guildRentBoard_.gameObject);
        redImage_[1].SetActive(false);
        CCGlobalVariable.notifySocietyLendCard = false;

        // 保存出租记录, 用于公会红点
        var tempKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        // The key joins channel, area and account ids. For example, channel 3, area 12 and account
        // 5001 give "3_12_5001", so the file read is "3_12_5001_RentDiskData". A null result,
        // which means nothing was stored yet, falls back to a fresh record.
        var rentDiskData = DiskDataFactory.createFromDisk<RentDiskData>(tempKey + "_RentDiskData");
        if (rentDiskData == null)
        {
            rentDiskData = new RentDiskData();
        }
        

        // A non-empty notice array is stored as JSON wrapped in LastSocietyLendCard. A null or
        // empty array is stored as an empty string.
        if (CCGlobalVariable.notifySocietyLendCards != null && CCGlobalVariable.notifySocietyLendCards.Length > 0)
        {
            LastSocietyLendCard lastData = new LastSocietyLendCard();
            lastData.notifyLastSocietyLendCards = CCGlobalVariable.notifySocietyLendCards;
            rentDiskData.notifyLastSocietyLendCardsStr = JsonMapper.ToJson(lastData);
        }
        else
        {
            rentDiskData.notifyLastSocietyLendCardsStr = "";
        }

        rentDiskData.saveResponse(tempKey);
    }

    void OnTaskClick()
    {
        ShowTop(false);
        OnChangeButton(BtnSelects_[5], guildTaskBoard_.gameObject);
    }

    void OnLeagueClick()
    {
        ShowTop(false);
        redImage_[2].SetActive(false);
        CCGlobalVariable.notifySocietyMatch = false;
        OnChangeButton(BtnSelects_[6], guildLeagueBoard_.gameObject);
    }

    void OnBossClick()
    {
        // When the world boss is closed, a message shows for 1.5 seconds and the tab, red image
        // and flag are all left as they were.
        if(!GM.current.playerClub.guildWorldBossOpenState)
        {
            CMM.current.ui.showSingletonMessage(l.localize("狂欢之夜暂未开启"), 1.5f);
            return;
        }
        ShowTop(false, true);
        redImage_[3].SetActive(false);
        CCGlobalVariable.notifySocietyWorldBoss = false;
        OnChangeButton(BtnSelects_[7], guildWorldBossBoard_.gameObject);
    }

    void OnBagClick()
    {
        CMM.current.ui.show<GuildBagBoard>();
    }

    void OnNoStart()
    {
        CMM.current.ui.showSingletonMessage(l.localize("该功能暂未开启！"), 1.5f);
    }

    /// <summary>
    /// The guild summary board appears only on the info tab, where TopBg_ is hidden instead.
    /// worldBossBg_ is shown only when the boss tab passes true.
    /// </summary>
    void ShowTop(bool show, bool isWorldBoss = false)
    {
        guildBoard_.gameObject.SetActive(show);
        TopBg_.SetActive(!show);
        worldBossBg_.SetActive(isWorldBoss);
    }

    void OnCloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnCloseClick_Ie());
    }

    IEnumerator OnCloseClick_Ie()
    {
        // The save runs only while the approval board and this panel are both active, and closing
        // waits for it to finish. The close still happens if the save reports an error.
        if(guildApprovalBoard_.gameObject.activeSelf && gameObject.activeSelf )
        {
            yield return StartCoroutine(OnSaveClick_Ie());
        }

        UIExtend.CCClose(transform, true);
        yield return null;
    }
    
    /// <summary>
    /// This saves without closing. It is skipped when the panel is inactive, because Unity cannot
    /// start a coroutine on an inactive object.
    /// </summary>
    public void SaveApprovalState()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(OnSaveClick_Ie());
        }
    }

    IEnumerator OnSaveClick_Ie()
    {
        var inter = new SaveSocietyIsApprovalWrapper();
        // The approval flag is read from the board at the moment the save starts.
        inter.isApproval = guildApprovalBoard_.isNeed;

        yield return this.StartCoroutine(inter.sync());

        // On a server error the in-memory data is left unchanged.
        if(inter.hasServerError)
            yield break;
        inter.syncToMemory();
    }

    /// <summary>
    /// The description board refreshes only when its layout is visible. The summary board is always
    /// reloaded from the player's current society data.
    /// </summary>
    public void RefreshAll()
    {
        if (guildDescInfoBoard_.gameObject.activeSelf)
        {
            guildDescInfoBoard_.refresh();
        }
        guildBoard_.loadData(GM.current.playerClub.society);
    }
}
