/*
 * Shows the guild's pending join applications as a sorted list of rows and lets a manager approve
 * or reject all of them at once. Start wires the buttons, fetches the list from the server, copies
 * it into the shared club state, sets the two approval toggles from the society's isApproval flag,
 * then builds rows through reload. Bulk agree and refuse both go through returnValue, which sends
 * one request, rebuilds the rows and refreshes the parent info board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

//公会审核
public class PRIVORAGuildCheckMangerBoard : MonoBehaviour
{
    [SerializeField]
    protected Button RecommendButton_;
    [SerializeField]
    protected Button recruitBtn_;
      [SerializeField]
    protected Button AgreeButton_;
    [SerializeField]
    protected Button refuseButton_;
    [SerializeField]
    protected Toggle toggleNeed_;
    [SerializeField]
    protected Toggle toggleNoNeed_;

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Transform bottom_;
    public PRIVORAGuildInfoBoard guildInfoBoard_;

    /// <summary>
    /// Guards returnValue so a second bulk request can't start while one is pending.
    /// </summary>
    private bool isExe = false;
    private void OnEnable()
    {
        // If the object is deactivated mid-request, the coroutine stops before clearing isExe.
        // Resetting it here keeps the bulk buttons from staying blocked.
        isExe = false;
    }
    IEnumerator Start()
    {
        if (guildInfoBoard_ == null)
        {
            guildInfoBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform);
        }
        AgreeButton_.onClick.AddListener(OnAgreeClick);
        refuseButton_.onClick.AddListener(OnrefuseClick);
        RecommendButton_.onClick.AddListener(RecommendClick);
        recruitBtn_.onClick.AddListener(OnRecruitClick);

        PRIVORAGetApplyInfoList request = new PRIVORAGetApplyInfoList();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        // An isApproval of 1 turns the "need approval" toggle on, and isNeed mirrors the flag.
        if (DFCGM.current.PRIVORAPlayerClub.society.isApproval == 1)
        {
            toggleNeed_.isOn = true;
            toggleNoNeed_.isOn = false;
            this.isNeed = 1;
        }
        else
        {
            toggleNeed_.isOn = false;
            toggleNoNeed_.isOn = true;
            this.isNeed = 0;

        }
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.society.applyInfos));
        // The listener is added after isOn is set, so the initial assignment doesn't fire
        // onDataChanged or its click sound.
        toggleNoNeed_.onValueChanged.AddListener(onDataChanged);
    }
    protected void OnAgreeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var checkLists = contentTrans_.GetComponentsInChildren<PRIVORAGuildCheckMangerItem>();
        if (checkLists == null || checkLists.Length == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("无人申请加入公会"));
        }
        else
        {
            // The check counts the rows on screen. Example: 28 members, 3 rows and a maximum of 30
            // gives 31 > 30, so the message is shown and nothing is sent.
            if (DFCGM.current.PRIVORAPlayerClub.society.curPlayersCount + checkLists.Length > DFCGM.current.PRIVORAPlayerClub.society.maxPlayersCount)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会名额不足"));
            }
            else
            {
                // applyState 1 means agree, and 2 (from OnrefuseClick) means refuse.
                StartCoroutine(returnValue(1));
            }
        }
    }

    protected void OnrefuseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var checkLists = contentTrans_.GetComponentsInChildren<PRIVORAGuildCheckMangerItem>();
        if (checkLists == null || checkLists.Length == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("无人申请加入公会"));
        }
        else
        {
            StartCoroutine(returnValue(2));
        }
    }

    protected void RecommendClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAGuildNewRecommendBoard>("Prefabs/UI/Guild/");
    }
    private void OnRecruitClick()
    {
        CMM.current.ui.showPRIVORAScale<PRIVORAGuildRecruitConfirmBoard>("Prefabs/UI/Guild/");
    }

    IEnumerator returnValue(int value)
    {
        if (this.isExe)
        {
            yield break;
        }
        this.isExe = true;
        PRIVORAOneKeyCheckSocietyApplyWrapper request = new PRIVORAOneKeyCheckSocietyApplyWrapper();
        request.applyState = value;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            this.isExe = false;
            yield break;
        }
        request.syncToMemory();
        // When the server reports no remaining applications, the new-application red point state
        // is changed.
        if (request.society.applyInfos == null || request.society.applyInfos.Length == 0)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.SocietyApplyNew);
        }
        contentTrans_.PRIVORARemoveAllChildren();
        yield return StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.society.applyInfos));
        guildInfoBoard_.RefreshAll();
        this.isExe = false;
    }
    public virtual void onDataChanged(bool changed)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The value is toggleNoNeed_'s state. On means no approval is needed (isNeed 0), and off
        // means approval is needed (isNeed 1).
        if (changed)
        {
            this.isNeed = 0;
        }
        else
        {
            this.isNeed = 1;
        }
    }
    public int isNeed = 1;
    protected IEnumerator reload(PRIVORAApplySocietyInfo[] applyInfos)
    {
        // A null list leaves the existing rows untouched.
        if (applyInfos == null) yield break;

        // The sort order is VIP descending, then exitGameTime descending, then qualifyLevel
        // descending, then ranked before unranked, then rank ascending. Example: with equal
        // earlier keys, ranks 0 and 5 give haveRank 0 and 1, so rank 5 comes first even though 0 <
        // 5.
        var applyInfoList = GetApplyInfos(applyInfos)
            .OrderByDescending(a => a.vipLevel)
            .ThenByDescending(a => a.exitGameTime)
            .ThenByDescending(a => a.qualifyLevel)
            .ThenByDescending(a => a.haveRank)
            .ThenBy(a => a.rank);
        
        PRIVORAApplySocietyInfo[] applyInfos_ = applyInfoList.ToArray();

        contentTrans_.PRIVORARemoveAllChildren();
        for (int i = 0, max = applyInfos_.Length; i < max; i++)
        {
            var applyInfo = applyInfos_[i];
            PRIVORAGuildCheckMangerItem item = CMM.current.ui.show<PRIVORAGuildCheckMangerItem>("Prefabs/UI/Guild/", contentTrans_);
            item.loadData(applyInfo);
            // Only parentBoard_ is set here. Each row looks up the info board itself when it needs
            // it.
            item.parentBoard_ = this.gameObject;
        }
    }

    /// <summary>
    /// Mutates the given array in place and returns that same array, so the haveRank values stay on
    /// the shared club data.
    /// </summary>
    public PRIVORAApplySocietyInfo[] GetApplyInfos(PRIVORAApplySocietyInfo[] applyInfos_)
    {
        if (applyInfos_ == null)
        {
            return null;
        }
        for (int i = 0, max = applyInfos_.Length; i < max; i++)
        {
            if (applyInfos_[i].rank == 0)
            {
                applyInfos_[i].haveRank = 0;
            }
            else
            {
                applyInfos_[i].haveRank = 1;
            }
        }
        return applyInfos_;
    }
    void OnDisable()
    {
        // Persists the approval setting through the info board each time this panel is disabled.
        guildInfoBoard_.SaveApprovalState();
    }
}
