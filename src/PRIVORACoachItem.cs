/*
 * Drives one coach row: loadData fills the shared visuals through LoadCommon, switches between the
 * owned and rented panels, and for rented coaches runs a once-per-second countdown coroutine. The
 * buttons start coroutines that talk to the server through wrapper objects, each following the
 * pattern sync, check hasServerError, then syncToMemory. Identity changes may first mark guide
 * steps. Decompose waits for a confirm board. Both rent buttons route to the guild screens. The
 * isExe and isExe2 flags stop a second identity or decompose request from starting while one is
 * still running.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoachItem: PRIVORACoachCommonItem
{
    [SerializeField]
    protected GameObject self_;
    [SerializeField]
    protected Button btnChiefCoach_;
    [SerializeField]
    protected Button btnAssistant_;
    [SerializeField]
    protected Button btnDecompose_;
    [SerializeField]
    protected GameObject rent_;
    [SerializeField]
    protected Text countDown_;
    [SerializeField]
    protected Button btnChange_;
    [SerializeField]
    protected Button btnAdd_;
    [SerializeField]
    protected Image new_;
    [SerializeField]
    protected Sprite[] btnSprites_;

    protected Coroutine timeCoroutine_;

    void Awake()
    {
        // In debug state the inherited country and club labels are hidden before any data is
        // loaded.
        if (CMM.current.getDebugState())
        {
            country_.gameObject.SetActive(false);
            club_.gameObject.SetActive(false);
        }
        btnChiefCoach_.onClick.AddListener(OnSetChiefCoachClick);
        btnAssistant_.onClick.AddListener(OnSetAssistantClick);
        btnDecompose_.onClick.AddListener(OnDecomposeClick);
        btnChange_.onClick.AddListener(OnChangeRentClick);
        btnAdd_.onClick.AddListener(OnAddRentClick);
    }

    /// <summary>
    /// Blocks a second SetCoachIdentity run while one is pending; OnEnable clears it each time the
    /// row is re-enabled.
    /// </summary>
    bool isExe = false;
    void OnEnable()
    {
        isExe = false;
    }

    /// <summary>
    /// A null coach or an id of 0 or below returns at once, leaving whatever the row showed before.
    /// With fromTop, LoadCommon receives the coach's own rent flag; the list path passes false
    /// there and true as the last argument.
    /// </summary>
    public virtual void loadData(PRIVORACoach coach, bool fromTop = false)
    {
        if (coach == null || coach.id <= 0)
        {
            return;
        }
        if (fromTop)
        {
            LoadCommon(coach, coach.IsRentCoach, false, false);
        }
        else
        {
            LoadCommon(coach, false, false, true);
        }
        if (privoRaCoachSkillItem_ != null)
        {
            privoRaCoachSkillItem_.ShowNameBg(false);
        }
        // ownerType 0 shows the owned panel and 1 shows the rent panel; any other value shows
        // neither.
        self_.SetActive(coach_.ownerType == 0);
        rent_.SetActive(coach_.ownerType == 1);
        if (new_ != null)
        {
            new_.gameObject.SetActive(coach_.isNew);
        }
        // Any non-zero owner type gets the change button and a countdown. The previous coroutine
        // is stopped first, so only one countdown writes countDown_ when the row is reloaded.
        if (coach_.ownerType != 0)
        {
            btnChange_.gameObject.SetActive(true);
            btnAdd_.gameObject.SetActive(false);
            if(timeCoroutine_ != null)
            {
                StopCoroutine(timeCoroutine_);
            }
            timeCoroutine_ = StartCoroutine(TimeCountDown(coach_.endTime));
        }
    }

    /// <summary>
    /// Remaining time is measured against server time once, then decremented locally each second.
    /// An endTime 90 s ahead shows 90, 89, … 0 and stops when the value reaches -1. An endTime
    /// already passed never writes the label.
    /// </summary>
    IEnumerator TimeCountDown(DateTime time)
    {
        double second = (time - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
        while(second >= 0)
        {
            countDown_.text = PRIVORAMath.TimeSecondToDDHHMMSS((float)second);
            yield return new WaitForSeconds(1f);
            second--;
        }
    }

    protected void OnSetChiefCoachClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // A coach already in the role gets a message, and no request is sent.
        if (coach_.IsChiefCoach)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是主教练了"), 1.5f);
            return;
        }
        StartCoroutine(SetCoachIdentity(1));
    }

    protected void OnSetAssistantClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (coach_.IsAssistantCoach)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经是助教了"), 1.5f);
            return;
        }
        StartCoroutine(SetCoachIdentity(2));
    }

    IEnumerator SetCoachIdentity(int identity)
    {
        // No reset path exists before this point, so the early exit leaves the running request
        // untouched.
        if (isExe) { yield break; }
        isExe = true;

        // Guide handling happens before the identity request. If guide 200 is passed and 202 is
        // not, guides 201 and 202 are marked and speech 203/204 is shown. If 200 is not passed,
        // guides 200 and 203–207 are marked, 207 is reset, speech 206 is shown and task 207 is
        // sent.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(200))
        {
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(202))
            {
                PRIVORAGuideNotForceWrapper wrapper = new PRIVORAGuideNotForceWrapper();
                wrapper.guideIds = "201,202";
                yield return StartCoroutine(wrapper.sync());
                if (wrapper.hasServerError) { yield break; }
                wrapper.syncToMemory();
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 203, 204 });
            }
        }
        else
        {
            PRIVORAGuideNotForceWrapper wrapper = new PRIVORAGuideNotForceWrapper();
            wrapper.guideIds = "200,203,204,205,206,207";
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError) { yield break; }
            wrapper.syncToMemory();
            DFCGM.current.PRIVORAPlayerClub.resetGuide(207);
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 206 });
            DFCGM.current.SendGuideTaskId(207);
        }

        // Callers pass 1 for chief coach and 2 for assistant. On a server error the flag is
        // cleared so the player can retry.
        PRIVORASetCoachIdentityWrapper wrapper1 = new PRIVORASetCoachIdentityWrapper();
        wrapper1.coachId = coach_.id;
        wrapper1.identity = identity;
        yield return StartCoroutine(wrapper1.sync());
        if (wrapper1.hasServerError) { isExe = false; yield break; }
        wrapper1.syncToMemory();
        if (identity == 1)
        {
            if (coach_ != null)
            {
                // The check runs after syncToMemory has applied the returned coach array, so it
                // sees the new identity. A true result picks the message that mentions the
                // activated bond.
                if (DFCGM.current.PRIVORAPlayerClub.isCoachSameClubOrCountry(coach_, DFCGM.current.PRIVORAPlayerClub.coachs))
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("主教练设置成功，羁绊已激活，技能释放次数增加"), 1.5f);
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("主教练设置成功"), 1.5f);
                }
            }
        }
        else if (identity == 2)
        {
            if (DFCGM.current.PRIVORAPlayerClub.isCoachSameClubOrCountry(coach_, DFCGM.current.PRIVORAPlayerClub.coachs))
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("助教设置成功，羁绊已激活，技能释放次数增加"), 1.5f);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("助教设置成功"), 1.5f);
            }
        }
        isExe = false;
    }
    
    protected void OnDecomposeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The chief-coach check comes first, so a coach flagged both ways gets the chief wording.
        string textStr = DFCI.DFClocalize("确定要分解该教练吗？");
        if (coach_.IsChiefCoach)
        {
            textStr = DFCI.DFClocalize("确定要分解主教练吗？");
        }
        else if (coach_.IsAssistantCoach)
        {
            textStr = DFCI.DFClocalize("确定要分解助教吗？");
        }
        PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(textStr));
        // The decompose request starts only when the player confirms; cancelling sends nothing.
        board.OnConfirm = () =>
        {
            StartCoroutine(OnDecompose(board));
        };
    }

    bool isExe2 = false;
    IEnumerator OnDecompose(PRIVORAControllableConfirmBoard board)
    {
        if (isExe2) { yield break; }
        isExe2 = true;
        PRIVORADecomposeCoachWrapper wrapper = new PRIVORADecomposeCoachWrapper();
        wrapper.coachId = coach_.id;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the confirm board is closed and the flag is reset, so the player can
        // try again.
        if (wrapper.hasServerError) { isExe2 = false; UIDFCExtend.PRIVORAClose(board.gameObject.transform); yield break; }
        wrapper.syncToMemory();
        // On success the returned itemGroup is shown on a reward board, then the confirm board is
        // closed.
        PRIVORACommonConfirmBoard commonBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(commonBoard.loadData(wrapper.itemGroup));
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该教练已分解！"), 1.5f);
        UIDFCExtend.PRIVORAClose(board.gameObject.transform);
        isExe2 = false;
    }

    /// <summary>
    /// Changing and adding a rented coach both take the same guild route.
    /// </summary>
    protected void OnChangeRentClick()
    {
        StartCoroutine(SyncClick());
    }

    protected void OnAddRentClick()
    {
        StartCoroutine(SyncClick());
    }

    protected IEnumerator SyncClick()
    {
        PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1); 
        if (constData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            yield break;
        }
        // Both thresholds must be unmet to block. For example, a VIP level below societyOpenVipLv
        // but a club level at societyOpenLv still passes.
        if (DFCGM.current.PRIVORAPlayerClub.vipLevel < constData.societyOpenVipLv
            && DFCGM.current.PRIVORAPlayerClub.level < constData.societyOpenLv)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format(DFCI.DFClocalize("俱乐部等级达到{0}级或VIP等级达到{1}级后开放公会功能！"), constData.societyOpenLv, constData.societyOpenVipLv)), 1.5f);
            yield break;
        }
        PRIVORAGetClubSocietyIdWrapper wrapper = new PRIVORAGetClubSocietyIdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) { yield break; }
        wrapper.syncToMemory();
        // societyId is read after the fetch. -99 is treated as bad data, -1 opens the guild base
        // board, and any other id opens the guild info board at its rent section.
        if (DFCGM.current.PRIVORAPlayerClub.societyId == -99)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对"), 1.5f);
            yield break;
        }
        if (DFCGM.current.PRIVORAPlayerClub.societyId == -1)
        {
            CMM.current.ui.show<PRIVORAGuildBaseInfoBoard>("Prefabs/UI/Guild/");
        }
        else
        {
            CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildRent);
        }
        yield return new WaitForEndOfFrame();
    }

    public override void OnIconClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the detail board with the same flags the list path uses in loadData.
        CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(coach_, false, false, true);
    }
}
