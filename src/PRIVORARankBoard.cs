/*
 * Top-level ranking screen: each tab button switches the highlighted tab marker, the visible child
 * board and the footer tip, while the child boards load their own data when activated. Awake finds
 * the boards, wires the listeners, opens the home page and hides tabs whose sign flags on the
 * player club are not set. initBoard lets callers open a specific tab directly. The share button
 * briefly shows the logo and hides itself for a capture, then opens the share chooser.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button btnHomepage_;

    [SerializeField]
    protected Button btnSocietyReputationRealClick_;

    [SerializeField]
    protected Button btnQualifyRankClick_;

    [SerializeField]
    protected Button btnCityMatchRankClick_;

    [SerializeField]
    protected Button btnOneOnOneRankClick_;

    [SerializeField]
    protected Button btnGuildLeague_;

    [SerializeField]
    protected Button btnDoubleRowRankClick_;

    [SerializeField]
    protected Transform[] btnSelected_;

    [SerializeField]
    protected Transform leftImageButtons_;

    [SerializeField]
    protected Text titleText_;

    [SerializeField]
    protected Text tip_;

    [SerializeField]
    protected Image logoImage_;

    [SerializeField]
    protected Button shareButton_;

    [SerializeField]
    protected Button GuildRuleButton_;

    private IEnumerator reloadRankDataIEnumerator_;
    private IEnumerator reloadSocietyRankDataIEnumerator_;

    private PRIVORARankHomePageBoard rankHomePageBoard_;
    private PRIVORAQualiyingRankBorad qualiyingRankBorad_;
    private PRIVORAGuildLeagueRankBoard guildLeagueRankBoard_;
    private PRIVORAGuildRankingsBoard guildRankingsBoard_;
    private PRIVORADoubleRowRankBorad doublerowRankBorad_;
    private PRIVORACityMatchRankBorad cityMatchRankBorad_;
    private PRIVORAOneOnOneRankBorad oneOnOneRankBorad_;
 

    /// <summary>
    /// Boards are found with GetComponentInChildren, which skips inactive objects by default, so
    /// each board must be active when Awake runs or its field stays null.
    /// </summary>
    protected void Awake()
    {
        rankHomePageBoard_ = GetComponentInChildren<PRIVORARankHomePageBoard>();
        qualiyingRankBorad_ = GetComponentInChildren<PRIVORAQualiyingRankBorad>();
        guildLeagueRankBoard_ = GetComponentInChildren<PRIVORAGuildLeagueRankBoard>();
        guildRankingsBoard_ = GetComponentInChildren<PRIVORAGuildRankingsBoard>();
        doublerowRankBorad_ = GetComponentInChildren<PRIVORADoubleRowRankBorad>();
        cityMatchRankBorad_ = GetComponentInChildren<PRIVORACityMatchRankBorad>();
        oneOnOneRankBorad_ = GetComponentInChildren<PRIVORAOneOnOneRankBorad>();

        btnHomepage_.onClick.AddListener(btnHomePage_click);
        btnSocietyReputationRealClick_.onClick.AddListener(SocietyReputationRealClick);
        shareButton_.onClick.AddListener(shareButton_click);
        btnQualifyRankClick_.onClick.AddListener(QualifyRankClick_click);
        btnCityMatchRankClick_.onClick.AddListener(CityRankClick);
        btnGuildLeague_.onClick.AddListener(GuildLeagueClick);
        btnDoubleRowRankClick_.onClick.AddListener(DoubleRowRank_Click);
        btnOneOnOneRankClick_.onClick.AddListener(OneOnOneRankClick);

        // Opening the home page here hides every other board, so only the home board stays active
        // after Awake; it also plays the click sound.
        btnHomePage_click();

        // A tab appears only when its sign flag equals 1; any other value hides it.
        btnDoubleRowRankClick_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.doubleRowSign == 1);

        btnCityMatchRankClick_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.cityMatchSign == 1);

        btnOneOnOneRankClick_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.oneOnOneSign == 1);

        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);
        SetTipText(PRIVORARankClick.Homepage);

        GuildRuleButton_.onClick.AddListener(GuildRuleButton_click);

        

    }
    /// <summary>
    /// Maps a rank type to its tab handler; PRIVORARankSociety opens the guild-rank tab, which
    /// still refuses when the player has no society. Other types only log and leave the current tab
    /// as it is.
    /// </summary>
    public void initBoard(PRIVORARankType rankType)
    {
        if(rankType == PRIVORARankType.PRIVORARankSociety)
        {
            SocietyReputationRealClick();
        }
        else if(rankType == PRIVORARankType.GuildLeague)
        {
            GuildLeagueClick();
        }
        else if(rankType == PRIVORARankType.PRIVORARankCity)
        {
            CityRankClick();
        }
        else if(rankType == PRIVORARankType.PRIVORARankOneOnOne)
        {
            OneOnOneRankClick();
        }
        else
        {
            Debug.Log("else rankType : " + rankType);
            return;
        }
 
    }

    void Start()
    {
        UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_);
    }

    /// <summary>
    /// Turns on only the marker whose index equals the enum's integer value and turns off the rest;
    /// for example, value 2 with 7 markers activates btnSelected_[2] alone. A value equal to the
    /// array length passes the guard and leaves every marker off. The guild rule button is visible
    /// only on the guild-rank tab.
    /// </summary>
    void controlSelectShow(PRIVORARankClick privoraRankClick)
    {
        int value = (int)privoraRankClick;
        int itemLength = btnSelected_.Length;
        if (value > itemLength)
        {
            return;
        }
        for (int i = 0; i < itemLength; i++)
        {
            btnSelected_[i].gameObject.SetActive(i == value);
        }
        if (privoraRankClick == PRIVORARankClick.GuildRank)
        {
            GuildRuleButton_.gameObject.SetActive(true);
        }
        else
        {
            GuildRuleButton_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each board is active only when its own enum value matches, so with the value each handler
    /// passes one board stays active; activating a board runs its OnEnable, which for the
    /// qualifying board sends a fresh request.
    /// </summary>
    void controlPanelShow(PRIVORARankClick clickType)
    {
        rankHomePageBoard_.gameObject.SetActive(clickType == PRIVORARankClick.Homepage);
        qualiyingRankBorad_.gameObject.SetActive(clickType == PRIVORARankClick.Qualiying);
        guildRankingsBoard_.gameObject.SetActive(clickType == PRIVORARankClick.GuildRank);
        guildLeagueRankBoard_.gameObject.SetActive(clickType == PRIVORARankClick.GuildLeague);
        doublerowRankBorad_.gameObject.SetActive(clickType == PRIVORARankClick.DoubleRow);
        cityMatchRankBorad_.gameObject.SetActive(clickType == PRIVORARankClick.City);
        oneOnOneRankBorad_.gameObject.SetActive(clickType == PRIVORARankClick.OneOnOne);
    }

    #region events

    /// <summary>
    /// Every tab handler follows the same order: click sound, tab marker, board, footer tip.
    /// </summary>
    void btnHomePage_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.Homepage);
        controlPanelShow(PRIVORARankClick.Homepage);
        SetTipText(PRIVORARankClick.Homepage);
    }

    public void QualifyRankClick_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.Qualiying);
        controlPanelShow(PRIVORARankClick.Qualiying);
        SetTipText(PRIVORARankClick.Qualiying);
    }
    public void CityRankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.City);
        controlPanelShow(PRIVORARankClick.City);
        SetTipText(PRIVORARankClick.City);
    }

    public void OneOnOneRankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.OneOnOne);
        controlPanelShow(PRIVORARankClick.OneOnOne);
        SetTipText(PRIVORARankClick.OneOnOne);
    }

    void DoubleRowRank_Click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.DoubleRow);
        controlPanelShow(PRIVORARankClick.DoubleRow);
        SetTipText(PRIVORARankClick.DoubleRow);
    }

    public void SocietyReputationRealClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // When societyId equals -99 a localized message shows for 1.5 seconds and the tab marker,
        // board and tip stay as they were.
        if (DFCGM.current.PRIVORAPlayerClub.societyId == -99)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有公会"), 1.5f);
            return;
        }
        controlSelectShow(PRIVORARankClick.GuildRank);
        controlPanelShow(PRIVORARankClick.GuildRank);
        SetTipText(PRIVORARankClick.GuildRank);
    }

    public void GuildLeagueClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(PRIVORARankClick.GuildLeague);
        controlPanelShow(PRIVORARankClick.GuildLeague);
        SetTipText(PRIVORARankClick.GuildLeague);
    }

    void GuildRuleButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Opens the rule board with the guild rule content; it is reachable only from the
        // guild-rank tab, the only tab that shows this button.
        var rulePoint = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        rulePoint.load(PRIVORARuleType.GuildRule);
        rulePoint.setTitleText(DFCI.DFClocalize("排行规则"));
    }

    /// <summary>
    /// Shows the logo and hides the share button so the screen looks right for a capture;
    /// waitForScreenShot puts both back afterward.
    /// </summary>
    void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        StartCoroutine(waitForScreenShot());
    }

    /// <summary>
    /// The 0.2 second wait lets the logo and hidden button state reach the screen before the
    /// message; the next wait uses the same 1.5 passed to the message, after which both are
    /// restored and the share chooser opens.
    /// </summary>
    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        CMM.current.ui.show<PRIVORAShareChooseSceneBoard>("Prefabs/Common/");
    }

    #endregion


    /// <summary>
    /// City and one-on-one tabs get the monthly-reset tip; every other tab gets the hourly-update
    /// tip.
    /// </summary>
    void SetTipText(PRIVORARankClick rankClick)
    {
        if (rankClick == PRIVORARankClick.City || rankClick == PRIVORARankClick.OneOnOne)
        {
            tip_.text = "每月重置排名";
        }
        else
        {
            tip_.text = "整点更新排行榜数据";
        }
    }

}
