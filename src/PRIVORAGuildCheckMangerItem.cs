/*
 * Shows one join application as a row and handles approving or rejecting that single applicant.
 * loadData fills the texts, and each button sends a request carrying the applicant's id. On
 * success the row refreshes the parent info board, updates the red point if no applications
 * remain, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAGuildCheckMangerItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text MemberNameText_;
    [SerializeField]
    protected Text RankText_;
    [SerializeField]
    protected Text ClubLvlText_;
    [SerializeField]
    protected Text CombatText_;
    [SerializeField]
    protected Text VipLvlText_;
    [SerializeField]
    protected Text offLineText_;
    [SerializeField]
    protected Button AgreeButton_;
    [SerializeField]
    protected Button refuseButton_;

    public GameObject parentBoard_;
    protected PRIVORAApplySocietyInfo applyInfo_;
    public PRIVORAGuildInfoBoard guildInfoBoard_;
    private void Awake()
    {
        AgreeButton_.onClick.AddListener(OnAgreeClick);
        refuseButton_.onClick.AddListener(OnrefuseClick);
    }
    public void loadData(PRIVORAApplySocietyInfo applyInfo)
    {
        // A null argument re-renders the application that was loaded before.
        if (applyInfo != null)
        {
            applyInfo_ = applyInfo;
        }
        MemberNameText_.text = applyInfo_.name;
        RankText_.text = applyInfo_.rank.ToString();
        ClubLvlText_.text = applyInfo_.level.ToString();
        CombatText_.text = applyInfo_.leagueName;
        VipLvlText_.text = applyInfo_.vipLevel.ToString();
        if(applyInfo_.isOnline)
        {
            offLineText_.text = "在线";
        }
        else
        {
            offLineText_.text = DFCGM.current.PRIVORAPlayerClub.GetOffLineTime(applyInfo_.exitGameTime);
        }
        // The colour is picked by comparing the text with the online label: white for online, gray
        // otherwise.
        offLineText_.color = offLineText_.text.Equals("在线")?Color.white:Color.gray;
    }

    protected void OnAgreeClick()
    {
        // Adding is blocked once the guild is full. Example: 30 of 30 members shows the limit
        // message and sends nothing.
        if (DFCGM.current.PRIVORAPlayerClub.society.curPlayersCount >= DFCGM.current.PRIVORAPlayerClub.society.maxPlayersCount)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会人数已达上限"));
        }
        else
        {
            StartCoroutine(returnValue(1));
        }
    }
    protected void OnrefuseClick()
    {
        StartCoroutine(returnValue(2));
    }
    IEnumerator returnValue(int value)
    {
        // applyState 1 approves and 2 rejects, and the applicant is identified by applyInfo_.id.
        PRIVORACheckSocietyApplyWrapper request = new PRIVORACheckSocietyApplyWrapper();
        request.playerClubId = applyInfo_.id;
        request.applyState = value;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        if (guildInfoBoard_ == null)
        {
            // The board doesn't assign this field when it creates rows, so the row finds the info
            // board among its parents.
            guildInfoBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform);
        }
        if (request.society.applyInfos == null || request.society.applyInfos.Length == 0)
        {

            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyApplyNew);


        }
        guildInfoBoard_.RefreshAll();
        // Removes the row at once, so the board's bulk actions no longer count it among the
        // children of the list content.
        DestroyImmediate(transform.gameObject);
    }
}
