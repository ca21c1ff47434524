/*
 * Shows one guild member in a row and, on tap, opens that member's share card when allowed.
 * loadData stores the member and fills name, level, job, contribution, rank, VIP level, border and
 * a star marking the player's own club. click then uses the stored member's id to request the
 * visiting-card flag and shows either the share board or a message. loadData must run with a
 * non-null member before any click, since both read the stored member.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildMemberItem : MonoBehaviour
{
    [SerializeField]
    protected Text memberNameText_;
    [SerializeField]
    protected Text clubLvlText_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text jobText_;
    [SerializeField]
    protected Text contributeText_;
    [SerializeField]
    protected Text rankText_;
    [SerializeField]
    protected Text vipText_;
    [SerializeField]
    protected Button itemButton_;
    [SerializeField]
    protected GameObject star_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    protected PRIVORAGuildInfoBoard guildInfoBoard_;
    protected PRIVORASocietyClub societyClub_;


    /// <summary>
    /// Job labels, chosen by societyPrivilegeId minus one.
    /// </summary>
    protected string[] jobs = new string[] { "会长", "副会长", "会员", "新人" };

    private void Awake()
    {
        itemButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// A null societyClub keeps the previously stored member for every field shown.
    /// </summary>
    public virtual void loadData(PRIVORASocietyClub societyClub, int maxWeekDiamond = 0)
    {
        if (societyClub != null)
        {
            societyClub_ = societyClub;
        }

        memberNameText_.text = societyClub_.name;

        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(societyClub_.id);
        }


        clubLvlText_.text = societyClub_.level.ToString();
        // The id is cast to ushort before the check. Only 1 to 4 pick a label, e.g. 3 gives
        // jobs[2]; any other value leaves the previous job text in place on a reused row.
        int index = (ushort)societyClub_.societyPrivilegeId;
        if (index > 0 && index <= 4)
        {
            jobText_.text = jobs[index - 1];
        }

        // For example, allSocietySumPercent 12 shows "12%".
        contributeText_.text = string.Format("{0}%", societyClub_.allSocietySumPercent);

        rankText_.text = societyClub_.rank.ToString();

        vipText_.text = societyClub_.vipLevel.ToString();

        DFCGM.current.PRIVORAPlayerClub.loadBorder(societyClub_.id, societyClub_.borderId, societyClub_.badgeId, clubBorderTrans_.transform, PRIVORAMatchType.None, true, 1f, 1f);
        // The star shows only on the row of the player's own club.
        star_.gameObject.SetActive(societyClub_.id == DFCGM.current.PRIVORAPlayerClub.id);
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper m_cardInfo = new PRIVORAGetVisitingCardFalgWrapper();
        m_cardInfo.visitedClubId = societyClub_.id;
        yield return StartCoroutine(m_cardInfo.sync());
        if (m_cardInfo.hasServerError)
        {
            yield break;
        }
        m_cardInfo.syncToMemory();

        // The share board opens when visitCardFlag is 0 or the member is the player's own club;
        // otherwise only a 1.5 second message is shown.
        if (m_cardInfo.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == societyClub_.id)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(societyClub_.id,m_cardInfo.visitCardFlag, m_cardInfo.doubleFlag);
        }
        else {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }

    }
}
