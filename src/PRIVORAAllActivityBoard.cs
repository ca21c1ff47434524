/*
 * Builds the activity panel: a column of tab buttons, each of which opens a board under qindie_
 * and moves a highlight sprite, with one badge image per tab. Awake hides all badges and shows
 * only the tabs whose activity is active. Start wires each button to OnClick and picks the opening
 * tab. OnClick then refreshes badges, moves the highlight, shows the board and clears the
 * requested activeType, in that order. The same integer index is used into selectButton_,
 * selectSpriteBtn_, board_ and redImage_, so those inspector arrays must stay aligned by position.
 * Boards are created on first selection and cached in board_ for later toggling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 活动面板
/// </summary>
public class PRIVORAAllActivityBoard : PRIVORAMaskBehaviour, IDFCRedPoint
{

    /// <summary>
    /// Tab buttons; a button's position is the index passed to OnClick and used in every other
    /// array.
    /// </summary>
    [SerializeField]
    protected Button[] selectButton_;
    /// <summary>
    /// Parent transform for boards created by showBoard, except the turntable boards.
    /// </summary>
    [SerializeField]
    protected GameObject qindie_;
    [SerializeField]
    protected Image[] redImage_;
    /// <summary>
    /// Per-tab board cache; null entries are filled by showBoard the first time that tab is picked.
    /// </summary>
    [SerializeField]
    protected GameObject[] board_;
    /// <summary>
    /// Per-tab highlight objects; controlSelectShow reads this array by index, so it needs an entry
    /// for every tab index that can be clicked.
    /// </summary>
    [SerializeField]
    protected GameObject[] selectSpriteBtn_;
    [SerializeField]
    protected GameObject leftImageButtons_;

    /// <summary>
    /// Currently shown highlight, hidden again on the next selection.
    /// </summary>
    protected GameObject lastSelectedButton_;
    /// <summary>
    /// Index of the open tab, -1 until the first OnClick; ShowRedPoint uses it to refresh badges.
    /// </summary>
    int selectIndex = -1;

    void Awake()
    {
        // Every badge starts hidden; showRedPoint later turns on only those positions with a
        // handled activity type.
        for (int i = 0, imax = redImage_.Length; i < imax; i++)
            redImage_[i].gameObject.SetActive(false);

        // Tab 0 is hidden once sevenDayReward holds 8 entries, the same test Start uses to open
        // tab 1 instead. Tabs not listed here keep the visibility set in the prefab.
        selectButton_[0].gameObject.SetActive(!(DFCGM.current.PRIVORAPlayerClub.sevenDayReward.Length == 8));
        selectButton_[2].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.FirstRecharge));
        selectButton_[3].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.EveryDayRecharge));
        selectButton_[4].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.SevenDayRecharge));
        selectButton_[5].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedRecharge));
        selectButton_[6].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedCost));
        selectButton_[9].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.AccumulatedLevelUp));
        selectButton_[10].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.LevelRankReward));
        selectButton_[14].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.GrowthFund));
        selectButton_[22].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.FirstRecharge648));
        selectButton_[24].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableFixed));
        selectButton_[25].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableBestOpen));
        selectButton_[26].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableSequenceChange));
        selectButton_[27].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.LevelRecharge));

        selectButton_[29].gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.TurntableHotspot));
        // When the first-recharge activity is on, tab 2 is relabelled from the entity with that
        // activity's id.
        if (DFCGM.current.PRIVORAPlayerClub.GetActiveState(PRIVORAActiveType.FirstRecharge))
            rushButtonText(DFCGM.current.PRIVORAPlayerClub.GetActiveId(PRIVORAActiveType.FirstRecharge));
    }

    /// <summary>
    /// 刷新界面显示文字
    /// </summary>
    /// <param name="index"></param>
    public void rushButtonText(int index)
    {
        // Builds the entity from the given id and copies its title into the first Text found under
        // button 2.
        PRIVORAThreeRecharge reharge = PRIVORAEntityFactory.create<PRIVORAThreeRecharge>(index);
        selectButton_[2].GetComponentInChildren<Text>().text = reharge.title;
    }

    void Start()
    {
        // Plays the entry animation on the left button column.
        UIDFCExtend.PRIVORAPlayLeftAnimator(leftImageButtons_.transform);

        for (int i = 0, imax = selectButton_.Length; i < imax; i++)
        {
            // Copy of i for the lambda; the for variable is shared across iterations, so capturing
            // i directly would make every button pass imax.
            int index = i;
            selectButton_[i].onClick.AddListener(() => { OnClick(index); });
        }
        // A pending activeType opens that tab directly and skips both the default choice and the
        // guide check; OnClick then resets activeType to Null.
        if (DFCGM.current.PRIVORAPlayerClub.activeType != (int)PRIVORAActiveType.Null)
        {
            OnClick((int)DFCGM.current.PRIVORAPlayerClub.activeType);
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub != null)
        {
            // With all 8 seven-day entries present, the panel opens on tab 1 instead of tab 0.
            if (DFCGM.current.PRIVORAPlayerClub.sevenDayReward.Length == 8)
            {
                OnClick(1);
                return;
            }
        }

        OnClick(0);
        // Guide 1012 is shown only when guides 1010 and 1011 are passed and 1012 is not, and only
        // on the path that opens tab 0.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1010) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1011) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012))
        {
            CMM.current.ui.show<PRIVORAGuideClick1012>("Prefabs/UI/Guide/");
        }
    }


    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="index"></param>
    public void OnClick(int index)
    {
        // Stored first so later ShowRedPoint calls refresh against this tab.
        selectIndex = index;
        // Badges are refreshed before the board opens; in showRedPoint the clicked tab's activity
        // data is reset to 0 before its flag is read.
        showRedPoint(index);
        controlSelectShow(index);
        controlBoardShow(index);
		CMM.current.playSoundEffect("Audio/hitButton");
		// Clears the requested activity so the next open of the panel falls back to the default
		// tab choice in Start.
		DFCGM.current.PRIVORAPlayerClub.activeType = (int)PRIVORAActiveType.Null;

		// Selecting tab 0 when sevenDayReward has 8 entries also shows a localized notice for 1.5
		// seconds.
		if (index == 0)
        {
            if (DFCGM.current.PRIVORAPlayerClub != null)
            {
                if (DFCGM.current.PRIVORAPlayerClub.sevenDayReward.Length == 8)
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("奖励已领取！"), 1.5f);
            }
        }
    }

    /// <summary>
    /// 按钮选择显示
    /// </summary>
    /// <param name="index"></param>
    void controlBoardShow(int index)
    {
        // Shows the board at index and hides every other cached one. An index beyond board_.Length
        // leaves all boards as they are; an index equal to the length hides them all.
        int length = board_.Length;
        if (index > length)
            return;
        for (int i = 0; i < length; i++)
        {
            if (i == index)
            {
                if (board_[i] != null)
                {
                    board_[i].gameObject.SetActive(true);
                }
                else
                {
                    // First visit: create and cache the board. showBoard returns null for
                    // unhandled indices, so such a tab tries creation again on each click.
                    board_[i] = showBoard(index);

                    // The turntable boards are opened without this panel as parent, and the panel
                    // closes itself right after first creating one.
                    if (index == 24 || index == 25 || index == 26 || index == 29)
                    {
                        this.transform.PRIVORAClose(true);
                    }
                }
            }
            else
            {
                if (board_[i] != null)
                {
                    board_[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Maps a tab index to the board type to open; indices with no case, such as 7 or 8, return
    /// null.
    /// </summary>
    GameObject showBoard(int index)
    {

        switch (index)
        {
            case 0:
                return CMM.current.ui.show<PRIVORASevenDaysBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 1:
                return CMM.current.ui.show<PRIVORASignBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 2:
                return CMM.current.ui.show<PRIVORAFirstRechargeBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 3:
                return CMM.current.ui.show<PRIVORARechargeGiftBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 4:
                return CMM.current.ui.show<PRIVORARechargeSevenDayBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 5:
                return CMM.current.ui.show<PRIVORAAccumulatedTop_UpBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 6:
                return CMM.current.ui.show<PRIVORAAccumulatedTop_DrowBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 9:
                return CMM.current.ui.show<PRIVORALevelUpAwardBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 10:
                return CMM.current.ui.show<PRIVORALevelRankBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 14:
                return CMM.current.ui.show<PRIVORAGrowUpAwardBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 22:
                return CMM.current.ui.show<PRIVORAFirstRecharge648Board>("Prefabs/UI/Active/", qindie_.transform).gameObject;

            // Turntable boards are shown without qindie_ as parent, unlike the other boards.
            case 24:
                return CMM.current.ui.show<PRIVORATurntableFixedGradeBoard>("Prefabs/UI/Active/").gameObject;
            case 25:
                return CMM.current.ui.show<PRIVORATurntableBestOpenGradeBoard>("Prefabs/UI/Active/").gameObject;
            case 26:
                return CMM.current.ui.show<PRIVORATurntableSequenceChangeBoard>("Prefabs/UI/Active/").gameObject;
            case 27:
                return CMM.current.ui.show<PRIVORALevelRechargeBoard>("Prefabs/UI/Active/", qindie_.transform).gameObject;
            case 29:
                return CMM.current.ui.show<PRIVORATurntableHotspotBoard>("Prefabs/UI/Active/").gameObject;
        }
        return null;
    }

    /// <summary>
    /// 按钮选择显示
    /// </summary>
    /// <param name="index"></param>
    void controlSelectShow(int index)
    {
        // Plays the click sound; OnClick plays the same clip again after this returns.
        CMM.current.playSoundEffect("Audio/hitButton");
        // Collapses the previous tab's row: hides its highlight and drops the parent
        // LayoutElement's minHeight back to 0.
        if (lastSelectedButton_ != null)
        {
            lastSelectedButton_.gameObject.SetActive(false);
            lastSelectedButton_.transform.parent.GetComponent<LayoutElement>().minHeight = 0;
        }
        lastSelectedButton_ = selectSpriteBtn_[index];
        lastSelectedButton_.gameObject.SetActive(true);
        // Raising minHeight to preferredHeight keeps the selected row at full height in the
        // layout; the highlight's parent must carry a LayoutElement.
        var layoutElement = lastSelectedButton_.transform.parent.GetComponent<LayoutElement>();
        layoutElement.minHeight = layoutElement.preferredHeight;
    }

    /// <summary>
    /// Refresh entry from IDFCRedPoint; does nothing until a tab has been chosen, and fromServer is
    /// not used.
    /// </summary>
    public void ShowRedPoint(bool fromServer = false)
    {
        if (selectIndex >= 0)
            showRedPoint(selectIndex);
    }
    /// <summary>
    /// Loop positions are compared with PRIVORAActiveType values, so redImage_ must be ordered by enum
    /// value. Positions with no case keep their current state, which is hidden from Awake.
    /// </summary>
    void showRedPoint(int index)
    {
        for (int i = 0, imax = redImage_.Length; i < imax; i++)
        {
            switch (i)
            {
                // Pentagram's badge is never changed here, so it stays as Awake left it.
                case (int)PRIVORAActiveType.Pentagram:
                    continue;
                case (int)PRIVORAActiveType.SevenDaySign:
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifySevenDaySign);
                    continue;
                case (int)PRIVORAActiveType.EveryDaySign:
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifySign);
                    continue;
                case (int)PRIVORAActiveType.FirstRecharge:
                    // Only the tab being selected or refreshed resets its activity data, and that
                    // happens before its flag is read into the badge.
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.FirstRecharge, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyFirstRecharge);
                    continue;
                case (int)PRIVORAActiveType.SevenDayRecharge:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.SevenDayRecharge, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifySevenDayRecharge);
                    continue;
                case (int)PRIVORAActiveType.AccumulatedRecharge:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.AccumulatedRecharge, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyAccumulatedRecharge);
                    continue;
                case (int)PRIVORAActiveType.AccumulatedCost:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.AccumulatedCost, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyAccumulatedCost);
                    continue;
                case (int)PRIVORAActiveType.GrowthFund:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.GrowthFund, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyGrowthFund);
                    continue;
                case (int)PRIVORAActiveType.FirstRecharge648:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.FirstRecharge648, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyFirstRecharge648);
                    continue;
                case (int)PRIVORAActiveType.TurntableFixed:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.TurntableFixed, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyTurntableFixed);
                    continue;
                case (int)PRIVORAActiveType.TurntableBestOpen:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.TurntableBestOpen, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyTurntableBestOpen);
                    continue;
                case (int)PRIVORAActiveType.TurntableSequenceChange:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.TurntableSequenceChange, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyTurntableSequenceChange);
                    continue;
                case (int)PRIVORAActiveType.TurntableHotspot:
                    if (index == i)
                        PRIVORAGlobalVariable.current.SetSysDiskActiveData(PRIVORAActiveType.TurntableHotspot, 0);
                    redImage_[i].gameObject.SetActive(PRIVORAGlobalVariable.current.notifyTurntableHotspot);
                    continue;
            }
        }
    }

    void OnDestroy()
    {

    }
}
