/*
 * Drives the ranked qualifying board: Awake resets the qualify flags, opens guides depending on
 * guide progress, sets the match type and wires the buttons, and Start fills in the score, stars,
 * season art and the last tab the player opened. The three tabs (0 lineup, 1 log, 2 rules) all go
 * through setSelectActive, which also saves the chosen index to PlayerPrefs so the board reopens
 * on it. Every server call follows the same pattern: run sync, stop on hasServerError, then
 * syncToMemory. The shared isClick flag stops a second matching request, and closing the board,
 * while a sign-up is still running.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements IDFCLineUp so lineup cells, which receive this board in loadData, can ask for the
/// lineup type and call back into loadItemInfo.
/// </summary>
public class PRIVORAQualifyBoard : PRIVORAMaskBehaviour, IDFCLineUp {
    [SerializeField]
    protected Button rankBtn;
    [SerializeField]
    protected Button moreLogBtn;
    [SerializeField]
    protected Button ruleBtn;
    [SerializeField]
    protected Text ruleTxt_;
    [SerializeField]
    protected Button logBtn;
    [SerializeField]
    protected RectTransform logRectTransform;
    [SerializeField]
    protected Button lineupBtn;
    [SerializeField]
    protected RectTransform lineupRectTransform;

    /// <summary>
    /// select, titles_ and contentObj are read in parallel by setSelectActive with select.Length as
    /// the bound, so the other two need at least that many entries.
    /// </summary>
    [SerializeField]
    protected Image[] select;
    [SerializeField]
    protected Text[] titles_;
    [SerializeField]
    protected GameObject[] contentObj;
    /// <summary>
    /// All entries are hidden in Awake and one is shown in Start, indexed by the 1-based season
    /// picId.
    /// </summary>
    [SerializeField]
    protected GameObject[] seasonObj;

    [SerializeField]
    protected PRIVORAQualifyStar qualifyStar;
    [SerializeField]
    protected PRIVORAQualityStarSSSGroup starGroup_;

    [SerializeField]
    protected Button closeBtn;
    [SerializeField]
    protected Button rewardBtn;
    [SerializeField]
    protected Button getRewardBtn;

    [SerializeField]
    protected Button npcBtn;
    [SerializeField]
    protected InputField npcNumber;

    [SerializeField]
    protected InputField nameNumber;
    /// <summary>
    /// Kept so rankClick and IErankClick can close these guides; each stays null when Awake did not
    /// open its guide.
    /// </summary>
    private PRIVORAGuideQualify_301 PRIVORAGuideQualify_301_;
    private PRIVORAGuideQualifyFromTask PRIVORAGuideQualifyFromTask;
    /// <summary>
    /// Filled once by loadLineupData, one cell per lineup entry; its Count also drives the scroll
    /// position calculation.
    /// </summary>
    private List<PRIVORAQualifyBoardCell> privoRaQualifyBoardCell = new List<PRIVORAQualifyBoardCell>();
    private PRIVORARanklogInfo[] privoRaRanklogInfos;

    private void Awake() {
        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        npcBtn.gameObject.SetActive(false);
        npcNumber.gameObject.SetActive(false);
        nameNumber.gameObject.SetActive(false);

        for (int i = 0; i < seasonObj.Length; i++) {
            seasonObj[i].SetActive(false);
        }
        // Guide 301 is opened on the persistent uiStay layer, and guide task 300 is reported along
        // with it.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(301)) {
            PRIVORAGuideQualify_301_ = CMM.current.ui.show<PRIVORAGuideQualify_301>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
            DFCGM.current.SendGuideTaskId(300);
        }
        // The community guide opens only when the score is strictly above the integralDown of
        // qualify score entity 7.
        var tmpScore = PRIVORAEntityFactory.create<PRIVORAQualifyScore>(7).integralDown;

        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1200) && DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre > tmpScore) {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1200 });
        }

        // IErankClick checks the same 1013-passed, 1106-not-passed condition and closes this guide
        // before it posts guides 1100 to 1106.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)) {
            PRIVORAGuideQualifyFromTask = CMM.current.ui.show<PRIVORAGuideQualifyFromTask>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }


        CMM.current.playBackgroudMusic("Audio/Qualify/waiting");
        // Every wrapper request below copies matchType from the club, so it must be set here
        // before any tab or button sends one.
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Qualify;

        rankBtn.onClick.AddListener(rankClick);
        ruleBtn.onClick.AddListener(ruleClick);
        logBtn.onClick.AddListener(logClick);
        lineupBtn.onClick.AddListener(lineupClick);
        moreLogBtn.onClick.AddListener(moreLogClick);

        closeBtn.onClick.AddListener(closeClick);

        rewardBtn.onClick.AddListener(rewardClick);
        getRewardBtn.onClick.AddListener(getRewardClick);

        npcBtn.onClick.AddListener(npcClick);

    }

    private void Start() {
        // The claim button is shown only when isHaveSeasonReward is exactly 1.
        getRewardBtn.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.isHaveSeasonReward == 1);
        qualifyStar.loadData(DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre, false);
        starGroup_.loadStars(
            DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre,
            DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyStarNum,
            0);

        // picId must be between 1 and seasonObj.Length; for example, picId 1 selects seasonObj[0].
        var tmpSeason = seasonObj[DFCGM.current.PRIVORAPlayerClub.qualifySeasonInfo.picId - 1];
        tmpSeason.SetActive(true);
        // Only the first Text found under the season object gets the season time.
        var tmpText = tmpSeason.GetComponentInChildren<Text>();
        if (tmpText != null) {
            tmpText.text = DFCGM.current.PRIVORAPlayerClub.qualifySeasonInfo.getTime();
        }

        // A missing key gives 0. A player who is not in qualifying always starts on the lineup
        // tab, and any value other than 1 or 2 also falls back to it.
        var tmpI = PlayerPrefs.GetInt("PRIVORAQualifyButtonIndex");
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
            tmpI = 0;
        }
        switch (tmpI) {
            case 1:
                logClick();
                break;
            case 2:
                ruleClick();
                break;
            case 0:
            default:
                lineupClick();
                break;
        }
    }

    /// <summary>
    /// The rule text comes from rule memo 1001 and is reloaded on every click.
    /// </summary>
    private void ruleClick() {
        var memo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1001);
        ruleTxt_.text = memo.memo;
        setSelectActive(2);
    }

    /// <summary>
    /// The tab switches at once; its rows appear only after the request returns.
    /// </summary>
    private void logClick() {
        setSelectActive(1);
        StartCoroutine(IElogData());
    }

    private IEnumerator IElogData() {
        var q = new getQualifyRankLog();
        q.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(q.sync());
        if (q.hasServerError) {
            yield break;
        }
        q.syncToMemory();
        // Rows are sorted newest first, old rows are cleared, and one new row is added per frame.
        privoRaRanklogInfos = q.ranklogs.OrderByDescending(a => a.time).ToArray();
        UIDFCExtend.PRIVORARemoveAllChildren(logRectTransform);
        for (int i = 0; i < privoRaRanklogInfos.Length; i++) {
            CMM.current.ui.show<PRIVORAQualifyLogCell>("Prefabs/UI/Lineup/", logRectTransform).loadData(privoRaRanklogInfos[i]);
            yield return new WaitForEndOfFrame();
        }
    }

    private void moreLogClick() {
        CMM.current.ui.show<PRIVORAQualifyRankLogBoard>("Prefabs/UI/Lineup/");
    }

    private void lineupClick() {
        setSelectActive(0);
        loadLineupData();

    }

    /// <summary>
    /// Cells are built only while the lineup container is empty, so the scroll jump runs only on
    /// the first build; later calls only refresh the highlight.
    /// </summary>
    private void loadLineupData() {
        if (lineupRectTransform.childCount <= 0) {
            for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.dFClineupList.Length; i++) {
                var item = CMM.current.ui.show<PRIVORAQualifyBoardCell>("Prefabs/UI/Lineup/", lineupRectTransform);
                privoRaQualifyBoardCell.Add(item);
                privoRaQualifyBoardCell[i].loadData(DFCGM.current.PRIVORAPlayerClub.dFClineupList[i], this);
            }
            setCurrentSrollValue(DFCGM.current.PRIVORAPlayerClub.selectIndex);
        }
        loadItemInfo(DFCGM.current.PRIVORAPlayerClub.selectIndex);
    }

    /// <summary>
    /// Sends the selected index to every cell, and each cell decides its own background from it.
    /// </summary>
    public void loadItemInfo(int index) {
        for (int i = 0; i < privoRaQualifyBoardCell.Count; i++) {
            privoRaQualifyBoardCell[i].SetBgImg(index);
        }
    }

    public PRIVORALineUpType getLineUpType() {
        return PRIVORALineUpType.Qualify;
    }

    [SerializeField]
    protected Scrollbar selectbar;
    private float f_scrollValue_;

    /// <summary>
    /// Treats each cell as 132 units tall in a 500-unit viewport with no spacing. With 3 cells (396
    /// units) everything fits and the value is 1. With 6 cells (792) and index 2, 3*132=396 is
    /// under 500, giving 0. With index 4, (660-500)/(792-500) gives about 0.55.
    /// </summary>
    private void setCurrentSrollValue(int tmpI) {
        float scrollValue = 0f;

        float v_TotalBtn = 132;
        float v_DisTance = 0;

        int total_Num = privoRaQualifyBoardCell.Count;
        float temp_currentbtn_num = tmpI + 1;
        float v_ContentSize = 500;

        float temp_total_Num = total_Num * v_TotalBtn + v_DisTance * total_Num;
        float temp_currentbtn_Num = temp_currentbtn_num * v_TotalBtn + v_DisTance * temp_currentbtn_num;

        if (temp_total_Num <= v_ContentSize) {
            scrollValue = 1;
        } else if (temp_currentbtn_Num < v_ContentSize) {
            scrollValue = 0;
        } else {
            scrollValue = (temp_currentbtn_Num - v_ContentSize) / (temp_total_Num - v_ContentSize);
        }
        f_scrollValue_ = scrollValue;
        StartCoroutine(delaySetValue());
    }

    /// <summary>
    /// Starts 0.1 below the target and adds Time.deltaTime each frame, so the slide takes roughly a
    /// tenth of a second before the value is snapped to the exact target.
    /// </summary>
    private IEnumerator delaySetValue() {
        for (float value = f_scrollValue_ - 0.1f ; value < f_scrollValue_ ;) {
            yield return new WaitForEndOfFrame();
            value += Time.deltaTime;
            selectbar.value = value;
        }
        selectbar.value = f_scrollValue_;
    }


    /// <summary>
    /// The saved index is the one Start reads back. The active tab title uses font size 22 and the
    /// others 20.
    /// </summary>
    private void setSelectActive(int index) {
        PlayerPrefs.SetInt("PRIVORAQualifyButtonIndex", index);
        PlayerPrefs.Save();
        CMM.current.playSoundEffect("Audio/hitButton");
        for (int i = 0; i < select.Length; i++) {
            select[i].gameObject.SetActive(i == index);
            contentObj[i].SetActive(i == index);
            titles_[i].fontSize = i == index ? 22 : 20;
        }
    }

    /// <summary>
    /// Set before a matching request and cleared on every exit path of rankClick and IErankClick;
    /// closeClick is ignored while it is set.
    /// </summary>
    bool isClick = false;

    private void rankClick() {
        // Until guide 302 is passed, the rank button opens the loading board instead of matching,
        // closing guide 301 if it is open.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(302)) {
            if (PRIVORAGuideQualify_301_ != null) {
                UIDFCExtend.PRIVORAClose(PRIVORAGuideQualify_301_.transform, true);
            }
            CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
            return;
        }
        if (isClick) return;
        isClick = true;
        // A player already waiting, or short of energy, is stopped before any request, and the
        // flag is cleared at once.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            isClick = false;
        } else if (DFCGM.current.PRIVORAPlayerClub.qualifyEnergyNotEnough) {
            CMM.current.ui.showPRIVORAScale<PRIVORAEnergyExchangeBoard>("Prefabs/UI/Currency/");
            isClick = false;
        } else {
            CMM.current.playSoundEffect("Audio/hitButton");
            StartCoroutine(IErankClick());
        }
    }

    private IEnumerator IErankClick() {
        var q = new PRIVORAStartMatchingWrapper();
        q.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(q.sync());
        if (q.hasServerError) {
            isClick = false;
            yield break;
        }
        q.syncToMemory();
        //报名比赛成功
        if (q.signUpResult >= 0) {
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013)) {
                if (PRIVORAGuideQualifyFromTask != null) {
                    UIDFCExtend.PRIVORAClose(PRIVORAGuideQualifyFromTask.transform, true);
                }
                var guideWrapper = new PRIVORAGuideNotForceWrapper();
                // The whole 1100 to 1106 guide batch is posted in one request, and task 1106 is
                // reported only if that request succeeds.
                guideWrapper.guideIds = "1100,1101,1102,1103,1104,1105,1106";
                yield return StartCoroutine(guideWrapper.sync());
                if (guideWrapper.hasServerError) {
                    isClick = false;
                    yield break;
                }
                guideWrapper.syncToMemory();
                DFCGM.current.SendGuideTaskId(1106);
                guideWrapper = null;
            }
            // The wait board goes on the persistent uiStay layer before this board closes itself,
            // so it stays on screen.
            CMM.current.ui.show<PRIVORAQualifyWaitBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
            UIDFCExtend.PRIVORAClose(transform, true);
            isClick = false;
        } else {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("匹配失败"), 1.5f);
            isClick = false;
        }
    }

    private void closeClick() {
        if (isClick) return;
        CMM.current.playBackgroudMusic("Audio/Home/community");
        UIDFCExtend.PRIVORAClose(transform, true);
    }


    private void rewardClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The award board gets the same zero-based season index that Start uses for seasonObj.
        CMM.current.ui.showPRIVORAScale<PRIVORAQualifyAwardBoard>("Prefabs/UI/Lineup/").LoadData(DFCGM.current.PRIVORAPlayerClub.qualifySeasonInfo.picId - 1);
    }

    private void getRewardClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEgetRewardClick());
    }

    private IEnumerator IEgetRewardClick() {
        var q = new PRIVORAGetRankRewardWrapper();
        q.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(q.sync());
        if (q.hasServerError) yield break;
        q.syncToMemory();
        // After a successful claim the button is hidden and the flag is cleared locally, and the
        // granted itemGroup is shown on a confirm board.
        getRewardBtn.gameObject.SetActive(false);
        DFCGM.current.PRIVORAPlayerClub.isHaveSeasonReward = 0;
        var confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(confirmBoard.loadData(q.itemGroup));
    }

    /// <summary>
    /// Refreshes the club base info; the result is only stored through syncToMemory, and this board
    /// shows nothing from it.
    /// </summary>
    public void loadBaseInfo() {
        StartCoroutine(IEloadBaseInfo());
    }

    private IEnumerator IEloadBaseInfo() {
        var q = new getClubBaseInfoById();
        yield return StartCoroutine(q.sync());
        if (q.hasServerError) yield break;
        q.syncToMemory();
    }

    private void npcClick() {
        // Whitespace-only input is ignored. Convert.ToInt32 throws FormatException on non-numeric
        // text, before any request is sent.
        if (npcNumber.text.Trim() != "") {
            StartCoroutine(IEnpcClcik());
        }
    }

    private IEnumerator IEnpcClcik() {
        var q = new recordRobotClubInfo();
        q.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        q.difficulty = System.Convert.ToInt32(npcNumber.text);
        q.npcName = nameNumber.text;
        yield return StartCoroutine(q.sync());
        if (q.hasServerError) yield break;
        q.syncToMemory();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("选择机器人难度成功"), 1.5f);
    }
}
