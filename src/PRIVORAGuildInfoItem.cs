/*
 * Shows one guild in a list row and lets the player apply to, join, view, or accept an invitation
 * from that guild. loadData stores the guild and fills the texts, avatar and button visibility.
 * Each button handler plays a sound and starts a coroutine that syncs a request wrapper, stops on
 * a server error, and otherwise writes the reply to memory. Every handler and OnEnable reads the
 * stored guild, so loadData must first run with a non-null guild. A successful join or invite
 * closes boardParent_ and opens the guild info board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildInfoItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image LianMengAvatar_;
    [SerializeField]
    protected Text GuildNameText_;
    [SerializeField]
    protected Text MemberNumText_;
    [SerializeField]
    protected Text LeaguePointsText_;
    [SerializeField]
    protected Button ShenqingBUtton_;
    [SerializeField]
    protected Button JiaruButton_;
    [SerializeField]
    protected Button InviteJoinButton_;
    [SerializeField]
    protected Button BtnWatch_;

    [SerializeField]
    protected GameObject RecommendFx;

    /// <summary>
    /// Last guild passed to loadData; every click handler and the OnEnable refresh read it.
    /// </summary>
    protected PRIVORASociety PRIVORASociety_;

    public Transform boardParent_;
    /// <summary>
    /// True while no application to the shown guild is recorded or has just been sent;
    /// OnShenQingClick only sends a request while it is true.
    /// </summary>
    bool flagOfClick = true;
    /// <summary>
    /// Apply button's text as first read by loadData, kept so it can be restored after it was
    /// switched to the applied label.
    /// </summary>
    string shenqingLabel_;
    void Start()
    {
        ShenqingBUtton_.onClick.AddListener(OnShenQingClick);
        JiaruButton_.onClick.AddListener(OnJiaruClick);
        BtnWatch_.onClick.AddListener(OnWatchClick);
        InviteJoinButton_.onClick.AddListener(InviteJoinClick);
    }

    void OnEnable()
    {
        // Runs only when the club's refresh flag is set and a guild was loaded before; the flag is
        // cleared and the row reloads its stored guild, so a row never loaded leaves the flag set
        // for another row.
        if (DFCGM.current.PRIVORAPlayerClub.socieryNeedRefresh && PRIVORASociety_ != null)
        {
            DFCGM.current.PRIVORAPlayerClub.socieryNeedRefresh = false;
            loadData(PRIVORASociety_);
        }
    }

    protected void OnWatchClick()
    {
        // Under a guild base info board, the other-info board opens as that board's child;
        // otherwise it opens without a given parent.
        PRIVORAGuildBaseInfoBoard guildBaseInfoBoard = transform.PRIVORAFindInParents<PRIVORAGuildBaseInfoBoard>();
        PRIVORAGuildOtherInfoBoard guildOtherInfoBoard;
        if (guildBaseInfoBoard != null)
        {
            guildOtherInfoBoard = CMM.current.ui.show<PRIVORAGuildOtherInfoBoard>("Prefabs/UI/Guild/", guildBaseInfoBoard.transform);
        }
        else
        {
            guildOtherInfoBoard = CMM.current.ui.show<PRIVORAGuildOtherInfoBoard>("Prefabs/UI/Guild/");
        }
        guildOtherInfoBoard.LoadData(PRIVORASociety_.id);
    }

    public void loadData(PRIVORASociety PRIVORASociety)
    {
        // A null argument reuses the stored guild, which is how OnEnable refreshes; with nothing
        // stored yet, the reads below throw.
        if (PRIVORASociety != null)
        {
            PRIVORASociety_ = PRIVORASociety;
        }

        GuildNameText_.text = PRIVORASociety_.name;

        // For example, 18 current and 30 maximum players show "18/30".
        MemberNumText_.text = string.Format("{0}/{1}", PRIVORASociety_.curPlayersCount, PRIVORASociety_.maxPlayersCount);
        LeaguePointsText_.text = PRIVORASociety_.leagueClubsPoints.ToString();

        LianMengAvatar_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(PRIVORASociety_.supportClubId);
        // flagOfClick and the apply label are reset first, so a reused row does not keep the
        // previous guild's state; a pending application for this guild then blocks re-applying.
        flagOfClick = true;
        Text shenqingText = ShenqingBUtton_.GetComponentInChildren<Text>(true);
        // Only the first call reads the label, so it holds the button's initial text and not an
        // applied label set later.
        if (shenqingLabel_ == null)
            shenqingLabel_ = shenqingText.text;
        shenqingText.text = shenqingLabel_;
        // Checks every pending application; any match with this guild's id clears flagOfClick, so
        // duplicates change nothing.
        for (int i = 0, c = DFCGM.current.PRIVORAPlayerClub.applySocietyInfos.Length; i < c; i++)
        {
            if (DFCGM.current.PRIVORAPlayerClub.applySocietyInfos[i].societyId == PRIVORASociety_.id)
            {
                flagOfClick = false;
            }
        }
        // A recommended guild shows only the invite button, and only while a slot is free: 29/30
        // shows it, 30/30 hides it.
        if (PRIVORASociety_.isRecommend == 1)
        {
            ShenqingBUtton_.gameObject.SetActive(false);
            JiaruButton_.gameObject.SetActive(false);
            InviteJoinButton_.gameObject.SetActive(PRIVORASociety_.curPlayersCount < PRIVORASociety_.maxPlayersCount);
        }
        else
        {
            InviteJoinButton_.gameObject.SetActive(false);
            // isApproval 1 shows apply and 0 shows join, each only while not full; any other value
            // hides both.
            ShenqingBUtton_.gameObject.SetActive(PRIVORASociety_.isApproval == 1 && PRIVORASociety_.curPlayersCount < PRIVORASociety_.maxPlayersCount);
            JiaruButton_.gameObject.SetActive(PRIVORASociety_.isApproval == 0 && PRIVORASociety_.curPlayersCount < PRIVORASociety_.maxPlayersCount);

            // The applied label is set only when the apply button is visible.
            if (!flagOfClick && ShenqingBUtton_.gameObject.activeSelf)
                ShenqingBUtton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已申请");
        }
    }
    protected void OnShenQingClick()
    {
        // With an application already pending, a warning sound and a 1.5 second message replace
        // the request.
        if (flagOfClick)
        {
            CMM.current.playSoundEffect("Audio/hitButton");

            StartCoroutine(SendApplyMsg());
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经申请过了！"), 1.5f);
        }
    }
    protected void OnJiaruClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(SendJoinMsg());

    }
    /// <summary>
    /// On success the flag drops and the label switches, so a second click warns without sending;
    /// on a server error both stay unchanged.
    /// </summary>
    protected IEnumerator SendApplyMsg()
    {
        PRIVORAApplyForSocietyWrapper m_SocietyInfoMessage = new PRIVORAApplyForSocietyWrapper();

        m_SocietyInfoMessage.societyId = PRIVORASociety_.id;
        yield return StartCoroutine(m_SocietyInfoMessage.sync());

        if (m_SocietyInfoMessage.hasServerError)
        {
            yield break;
        }
        m_SocietyInfoMessage.syncToMemory();

        flagOfClick = false;
        ShenqingBUtton_.GetComponentInChildren<Text>().text = DFCI.DFClocalize("已申请");

        yield return new WaitForEndOfFrame();
    }
    protected IEnumerator SendJoinMsg()
    {
        PRIVORAJoinSocietyWrapper m_SocietyInfoMessage = new PRIVORAJoinSocietyWrapper();

        m_SocietyInfoMessage.societyId = PRIVORASociety_.id;
        yield return StartCoroutine(m_SocietyInfoMessage.sync());

        if (m_SocietyInfoMessage.hasServerError)
        {
            yield break;
        }
        m_SocietyInfoMessage.syncToMemory();
        // The list board is closed before the guild info board opens, which shows the joined
        // guild's info.
        UIDFCExtend.PRIVORAClose(boardParent_, true);
        CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildInfo);
        yield return new WaitForEndOfFrame();
    }

    protected void InviteJoinClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(InviteJoin());
    }

    protected IEnumerator InviteJoin()
    {
        // Accepting sends the player's own club id together with the shown guild's id.
        PRIVORAAgreeInviteWrapper m_InviteInfoMessage = new PRIVORAAgreeInviteWrapper();
        m_InviteInfoMessage.clubId = DFCGM.current.PRIVORAPlayerClub.id;
        m_InviteInfoMessage.societyId = PRIVORASociety_.id;

        yield return StartCoroutine(m_InviteInfoMessage.sync());

        if (m_InviteInfoMessage.hasServerError)
        {
            yield break;
        }
        m_InviteInfoMessage.syncToMemory();
        UIDFCExtend.PRIVORAClose(boardParent_, true);
        CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildInfo);
        yield return new WaitForEndOfFrame();
    }
}
