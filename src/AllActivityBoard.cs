/*
 * Drives a tabbed activity menu in which each index of selectButton_ is one tab. The same index
 * picks the panel slot in board_, the badge in redImage_ and the panel type built by showBoard.
 * Awake hides all badges and shows or hides each tab from a CCGlobalVariable switch. Start loads a
 * per-account SysDiskActiveData record from disk, creating it with each listed flag set to 1 if
 * none exists, mirrors its flags into CCGlobalVariable, wires every button to OnClick and opens a
 * first tab. OnClick restyles the tabs, swaps the visible panel (building it lazily) and refreshes
 * badges, after which showRedPoint saves the record.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllActivityBoard : CCMaskBehaviour
{
    /// <summary>
    /// Tab buttons, indexed at least 0 to 31 because Awake addresses selectButton_[31] directly. A
    /// tab's array index is the value passed to OnClick, and it must line up with board_, redImage_
    /// and the case numbers in showBoard and showRedPoint.
    /// </summary>
    [SerializeField]
    protected Button[] selectButton_;
    /// <summary>
    /// Parent transform under which showBoard places most panels; cases 24, 25, 26, 29 and 31 are
    /// opened without it.
    /// </summary>
    [SerializeField]
    protected GameObject qindie_;
    /// <summary>
    /// Red badge images, one per tab index. The loops in Awake and showRedPoint run over this
    /// array's own length, so it may be shorter than selectButton_, and tabs past its end simply
    /// get no badge.
    /// </summary>
    [SerializeField]
    protected Image[] redImage_;
    /// <summary>
    /// Cache of built panels per tab index. A null slot means the panel has not been built yet;
    /// controlBoardShow fills it on the first visit and afterwards only toggles the stored object
    /// active or inactive.
    /// </summary>
    [SerializeField]
    protected GameObject[] board_;
    /// <summary>
    /// controlSelectShow reads index 1 for the selected tab and index 0 for every other tab, so
    /// this array needs at least two entries.
    /// </summary>
    [SerializeField]
    protected Sprite[] selectSpriteBtn_; //未使用时图片，使用时图片

    /// <summary>
    /// Per-account record of Enter flags. Each flag starts at 1 when the record is created and is
    /// set to 0 by showRedPoint when its tab is opened. It is assigned in Start and written by
    /// showRedPoint, so OnClick must not run before Start has assigned it.
    /// </summary>
    private SysDiskActiveData sysDiskActiveData;
    /// <summary>
    /// Key built in Start from channel id, area id and account id, used both as the file name
    /// prefix and as the saveResponse argument. Example: channel 3, area 12, account 9001 gives
    /// "3_12_9001", and the record is loaded from "3_12_9001_SysDiskActiveData".
    /// </summary>
    private string soleStr;

    //处理按钮文本显示数据

    void Awake ()
    {
        // Every badge starts hidden here. showRedPoint, reached through the first OnClick in
        // Start, turns on the ones whose notify flags are set.
        for (int i = 0, length = redImage_.Length; i < length; ++i)
        {
            // Only the GameObject is deactivated, so the Image component and its sprite remain for
            // showRedPoint to reactivate.
            redImage_[i].gameObject.SetActive(false);
        }
        //处理两个天数
        selectButton_[0].gameObject.SetActive(CCGlobalVariable.activeSevenDay);
        // Tab 1 is not touched in Awake, so it keeps whatever active state it has in the scene.
        // Tab 0 follows activeSevenDay, and each tab from 2 onward follows its own switch.
        selectButton_[2].gameObject.SetActive(CCGlobalVariable.activeThreeRecharge);
        selectButton_[3].gameObject.SetActive(CCGlobalVariable.activeEveryDayRecharge);
        selectButton_[4].gameObject.SetActive(CCGlobalVariable.activeSevenDayRecharge);
        selectButton_[5].gameObject.SetActive(CCGlobalVariable.activeTotalRecharge);
        selectButton_[6].gameObject.SetActive(CCGlobalVariable.activeAccumulatedCost);
        selectButton_[7].gameObject.SetActive(CCGlobalVariable.activeOutGoldCard);
        selectButton_[8].gameObject.SetActive(CCGlobalVariable.activeAccumulatedStrength);
        selectButton_[9].gameObject.SetActive(CCGlobalVariable.activeAccumulatedLevelUp);
        // Tabs 10 and 11 both follow the single activeLevelRank switch, so they always appear or
        // disappear together.
        selectButton_[10].gameObject.SetActive(CCGlobalVariable.activeLevelRank);
        selectButton_[11].gameObject.SetActive(CCGlobalVariable.activeLevelRank);
        // Tab 12 is hidden whatever any global switch says, although showBoard and the badge loop
        // still accept index 12.
        selectButton_[12].gameObject.SetActive(false);
        selectButton_[13].gameObject.SetActive(CCGlobalVariable.activeLeagueMatchReward);
        selectButton_[14].gameObject.SetActive(CCGlobalVariable.activeAccumulatedLevelDiamond);
        selectButton_[15].gameObject.SetActive(CCGlobalVariable.activeDiscountedSount);
        selectButton_[16].gameObject.SetActive(CCGlobalVariable.activeDoubleDrop);
        selectButton_[17].gameObject.SetActive(CCGlobalVariable.activeBuySoulStoneBox);
        selectButton_[18].gameObject.SetActive(CCGlobalVariable.activeItemExchange);
        selectButton_[19].gameObject.SetActive(CCGlobalVariable.activeLoginAward);
        selectButton_[20].gameObject.SetActive(CCGlobalVariable.activeGoldenPig);
        selectButton_[21].gameObject.SetActive(CCGlobalVariable.activeSpringChangeDress);
        selectButton_[22].gameObject.SetActive(CCGlobalVariable.activeFirstRecharge648);
        selectButton_[23].gameObject.SetActive(CCGlobalVariable.activeGoldenDrop);
        selectButton_[24].gameObject.SetActive(CCGlobalVariable.activeTurntableFixed);
        selectButton_[25].gameObject.SetActive(CCGlobalVariable.activeTurntableBestOpen);
        selectButton_[26].gameObject.SetActive(CCGlobalVariable.activeTurntableSequenceChange);
        selectButton_[27].gameObject.SetActive(CCGlobalVariable.activeLevelRecharge);
        // Unlike its neighbours, tab 28 is gated by a notify flag rather than an active flag.
        selectButton_[28].gameObject.SetActive(CCGlobalVariable.notifyShopDiscounted);
        selectButton_[29].gameObject.SetActive(CCGlobalVariable.activeTurntableHotSpot);
        selectButton_[30].gameObject.SetActive(CCGlobalVariable.activeDrawLots);
        selectButton_[31].gameObject.SetActive(CCGlobalVariable.activeTurntableCardDebris);


        // The tab 2 caption is replaced only when that tab is enabled, using the id stored in
        // activeThreeRechargeId.
        if (CCGlobalVariable.activeThreeRecharge)
        {
            rushButtonText (CCGlobalVariable.activeThreeRechargeId);
        }
    }

    /// <summary>
    /// Builds the ThreeRecharge entity for the given id through CCEntityFactory and writes its
    /// title into the first Text found under tab 2. It is public and can be called again with
    /// another id to re-title the tab.
    /// </summary>
    public void rushButtonText(int index)
    {
        ThreeRecharge threeRecharge = CCEntityFactory.create<ThreeRecharge>(index);
        // GetComponentInChildren returns the first Text found in the button's hierarchy, so the
        // button should hold a single caption Text.
        selectButton_[2].GetComponentInChildren<Text>().text = threeRecharge.title;
    }

    void Start ()
    {
		// Runs before any tab is opened. OnDestroy pairs it with RestoreParticle on the same
		// playerClub.
		GM.current.playerClub.SaveParticle (CMM.current.ui.transform);
        ///新功能红点记录用，以后每个新功能都要在此处理
        soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        // A null result, meaning nothing is stored yet for this key, leads to a fresh record being
        // built below.
        sysDiskActiveData = DiskDataFactory.createFromDisk<SysDiskActiveData>(soleStr+ "_SysDiskActiveData");
        if (sysDiskActiveData == null)
        {
            // A fresh record sets each flag listed here to 1. notifyDiamondAwardEnter,
            // notifyItemExchangeEnter and notifyLoginAwardEnter are not set, so they keep whatever
            // value a new SysDiskActiveData gives them.
            sysDiskActiveData = new SysDiskActiveData();
            sysDiskActiveData.notifyFirstRechargeEnter = 1;
            sysDiskActiveData.notifyEveryDayRechargeEnter = 1;
            sysDiskActiveData.notifySevenDayRechargeEnter = 1;
            sysDiskActiveData.notifyTotalRechargeEnter = 1;
            sysDiskActiveData.notifyAccumulatedCostEnter = 1;
            sysDiskActiveData.notifyOutCardEnter = 1;
            sysDiskActiveData.notifyAccumulatedStrengthEnter = 1;
            sysDiskActiveData.notifyAccumulatedLevelUpEnter = 1;
            sysDiskActiveData.notifyAccumulatedLevelDiamondEnter = 1;
            sysDiskActiveData.notifyDoubleDropEnter = 1;
            sysDiskActiveData.notifyLevelRankRewordEnter = 1;
            sysDiskActiveData.notifyStrengthRankRewordEnter = 1;
            sysDiskActiveData.notifyLeagueMatchRewardEnter = 1;
            sysDiskActiveData.notifyDrawCardDiscountEnter = 1;
            sysDiskActiveData.notifyGoldenPigEnter = 1;
            sysDiskActiveData.notifySpringChangeDressEnter = 1;
            sysDiskActiveData.notifyFirstRechargeEnter648 = 1;
            sysDiskActiveData.notifyGoldenDropEnter = 1;
            sysDiskActiveData.notifyTurntableFixedEnter = 1;
            sysDiskActiveData.notifyTurntableBestOpenEnter = 1;
            sysDiskActiveData.notifyTurntableSequenceChangeEnter = 1;
            sysDiskActiveData.notifyLevelRechargeEnter = 1;
            sysDiskActiveData.notifyShopDiscountedEnter = 1;
            sysDiskActiveData.notifyTurntableCardDebrisEnter = 1;
            // Saving right away means the next Start finds this record on disk instead of building
            // another one.
            sysDiskActiveData.saveResponse(soleStr);
        }
        // Each record flag is mirrored into the CCGlobalVariable flag of the same name: 1 becomes
        // true and any other value, 0 included, becomes false.
        CCGlobalVariable.notifyFirstRechargeEnter = sysDiskActiveData.notifyFirstRechargeEnter == 1 ? true : false;
        CCGlobalVariable.notifyEveryDayRechargeEnter = sysDiskActiveData.notifyEveryDayRechargeEnter == 1 ? true : false;
        CCGlobalVariable.notifySevenDayRechargeEnter = sysDiskActiveData.notifySevenDayRechargeEnter == 1 ? true : false;
        CCGlobalVariable.notifyTotalRechargeEnter = sysDiskActiveData.notifyTotalRechargeEnter == 1 ? true : false;
        CCGlobalVariable.notifyAccumulatedCostEnter = sysDiskActiveData.notifyAccumulatedCostEnter == 1 ? true : false;
        CCGlobalVariable.notifyOutCardEnter = sysDiskActiveData.notifyOutCardEnter == 1 ? true : false;
        CCGlobalVariable.notifyAccumulatedStrengthEnter = sysDiskActiveData.notifyAccumulatedStrengthEnter == 1 ? true : false;
        CCGlobalVariable.notifyAccumulatedLevelUpEnter = sysDiskActiveData.notifyAccumulatedLevelUpEnter == 1 ? true : false;
        CCGlobalVariable.notifyAccumulatedLevelDiamondEnter = sysDiskActiveData.notifyAccumulatedLevelDiamondEnter == 1 ? true : false;
        CCGlobalVariable.notifyDoubleDropEnter = sysDiskActiveData.notifyDoubleDropEnter == 1 ? true : false;
        CCGlobalVariable.notifyLevelRankRewordEnter = sysDiskActiveData.notifyLevelRankRewordEnter == 1 ? true : false;
        CCGlobalVariable.notifyStrengthRankRewordEnter = sysDiskActiveData.notifyStrengthRankRewordEnter == 1 ? true : false;
        CCGlobalVariable.notifyLeagueMatchRewardEnter = sysDiskActiveData.notifyLeagueMatchRewardEnter == 1 ? true : false;
        CCGlobalVariable.notifyDrawCardDiscountEnter = sysDiskActiveData.notifyDrawCardDiscountEnter == 1 ? true : false;
        // The BuySoulStoneBox global flag is fed from the record's notifyDiamondAwardEnter field.
        // showRedPoint case 17 clears that same field, so the pair stays matched across sessions.
        CCGlobalVariable.notifyBuySoulStoneBoxEnter = sysDiskActiveData.notifyDiamondAwardEnter == 1 ? true : false;
        CCGlobalVariable.notifyItemExchangeEnter = sysDiskActiveData.notifyItemExchangeEnter == 1 ? true : false;
        CCGlobalVariable.notifyLoginAwardEnter = sysDiskActiveData.notifyLoginAwardEnter == 1 ? true : false;
        CCGlobalVariable.notifyGoldenPigEnter = sysDiskActiveData.notifyGoldenPigEnter == 1 ? true : false;
        CCGlobalVariable.notifySpringChangeDressEnter = sysDiskActiveData.notifySpringChangeDressEnter == 1 ? true : false;
        CCGlobalVariable.notifyFirstRechargeEnter648 = sysDiskActiveData.notifyFirstRechargeEnter648 == 1 ? true : false;
        CCGlobalVariable.notifyGoldenDropEnter = sysDiskActiveData.notifyGoldenDropEnter == 1 ? true : false;
        CCGlobalVariable.notifyTurntableFixedEnter = sysDiskActiveData.notifyTurntableFixedEnter == 1 ? true : false;
        CCGlobalVariable.notifyTurntableBestOpenEnter = sysDiskActiveData.notifyTurntableBestOpenEnter == 1 ? true : false;
        CCGlobalVariable.notifyTurntableSequenceChangeEnter = sysDiskActiveData.notifyTurntableSequenceChangeEnter == 1 ? true : false;
        CCGlobalVariable.notifyLevelRechargeEnter = sysDiskActiveData.notifyLevelRechargeEnter == 1 ? true : false;
        CCGlobalVariable.notifyShopDiscountedEnter = sysDiskActiveData.notifyShopDiscountedEnter == 1 ? true : false;
        CCGlobalVariable.notifyTurntableCardDebrisEnter = sysDiskActiveData.notifyTurntableCardDebrisEnter == 1 ? true : false;


        // Listeners are added once here. Every button gets one, including tabs that Awake has
        // hidden.
        for (int i = 0, length = selectButton_.Length; i < length; ++i)
        {
            // j copies i on each pass so every lambda captures its own index. A for-loop variable
            // is shared across iterations, so capturing i directly would make every button call
            // OnClick with selectButton_.Length.
            int j = i;
            selectButton_[i].onClick.AddListener (() => {
                OnClick (j);
            });
        }
		// A nonzero activeType set elsewhere chooses the opening tab. Otherwise tab 1 opens when
		// sevenDayReward has exactly 8 entries, and tab 0 opens in every other case. Because
		// OnClick resets activeType to 0, the requested tab is honoured only once.
		if (GM.current.playerClub.activeType != 0) {
			OnClick (GM.current.playerClub.activeType);
		}
		else if (GM.current.playerClub != null &&
                 GM.current.playerClub.sevenDayReward.Length == 8) {
            // Example: with activeType 0 and an 8-entry sevenDayReward array, the board opens on
            // tab 1 instead of tab 0.
            OnClick (1);
        }else {
            OnClick (0);
        }
    }

    /// <summary>
    /// Handles every tab selection, whether it comes from a button listener or from Start.
    /// showRedPoint runs first, clearing and saving the selected tab's flags and refreshing the
    /// other badges. controlSelectShow then restyles the buttons, and controlBoardShow builds or
    /// reactivates the panel for index and hides the rest.
    /// </summary>
    public void OnClick (int index)
    {
        controlSecondMenu (false,
            selectButton_[11].gameObject,
            selectButton_[12].gameObject);
        showRedPoint (index);
        controlSelectShow (index);
        controlBoardShow (index);
      
        // The click sound also plays for the automatic selection made in Start.
        CMM.current.playSoundEffect("Audio/hitButton");
		// Clearing activeType makes the tab request read in Start a one-time request; later clicks
		// leave it at 0.
		GM.current.playerClub.activeType = 0;

        // For tab 0, an 8-entry sevenDayReward array leads to a localized "reward already claimed"
        // notice shown for 1.5 seconds. This is the same length test Start uses to open tab 1
        // instead.
        if (index == 0)
        {
            //七天签到奖励提示
            if (GM.current.playerClub != null &&
                GM.current.playerClub.sevenDayReward.Length == 8)
            {
                CMM.current.ui.showSingletonMessage(l.localize("奖励已领取！"), 1.5f);
            }
        }
    }

    void controlSecondMenu (bool isShow, params GameObject[] secondMenu)
    {
    }

    /// <summary>
    /// Shows only the panel at index and hides every other cached panel. Panels are built lazily: a
    /// null slot is filled from showBoard on the tab's first visit, and later visits just
    /// reactivate the stored object. Example: opening tab 3 and then tab 5 builds both; going back
    /// to tab 3 reactivates its cached object and hides tab 5's.
    /// </summary>
    void controlBoardShow (int index)
    {
        int length = board_.Length;
        // Indexes above board_.Length are ignored, and nothing is hidden in that case, so the
        // previous panel stays visible.
        if (index > length)
        {
            return;
        }
        for (int i = 0; i < length; ++i)
        {
            if (i == index)
            {
                if (board_[i] == null)
                {
                    // If showBoard returns null (its default case), the slot stays null and the
                    // build is tried again on the next visit.
                    board_[i] = showBoard (index);
                    // Panels 24, 25, 26, 29 and 31 are the ones showBoard opens without the
                    // qindie_ parent. Right after one of them is first built, UIExtend.CCClose is
                    // called on this board's transform. Later visits take the reactivation branch
                    // and skip this call.
                    if (index == 24 || index == 25 || index == 26 || index == 29 || index == 31)
                    {
                        UIExtend.CCClose(transform,true);
                    }
                }
                else
                {
                    // A cached panel is reactivated rather than rebuilt, so it keeps any state it
                    // held when it was hidden.
                    board_[i].gameObject.SetActive (true);
                }
            }
            else
            {
                if (board_[i] != null)
                {
                    // Null slots belong to panels never built and are skipped.
                    board_[i].gameObject.SetActive (false);
                }
            }
        }
    }

    /// <summary>
    /// Maps a tab index to a panel type, opens it through CMM.current.ui.show and returns its
    /// GameObject for caching in board_. Most panels are parented under qindie_, while 24, 25, 26,
    /// 29 and 31 get no parent argument. Indexes outside 0 to 31 fall to the default case and
    /// return null.
    /// </summary>
    GameObject showBoard (int index)
    {
        switch (index)
        {
            case 0:
                // Each show call returns the panel component, and only its GameObject is kept.
                return (CMM.current.ui.show<SevenDaysBoard> (qindie_.transform)).gameObject;
            case 1:
                return (CMM.current.ui.show<SignBoard> (qindie_.transform)).gameObject;
            case 2:
                return (CMM.current.ui.show<FirstRechargeBoard> (qindie_.transform)).gameObject;
            case 3:
                return (CMM.current.ui.show<RechargeGiftBoard> (qindie_.transform)).gameObject;
            case 4:
                return (CMM.current.ui.show<RechargeSevenDayBoard> (qindie_.transform)).gameObject;
            case 5:
                return (CMM.current.ui.show<AccumulatedTop_UpBoard> (qindie_.transform)).gameObject;
            case 6:
                return (CMM.current.ui.show<AccumulatedTop_DrowBoard> (qindie_.transform)).gameObject;
            case 7:
                return (CMM.current.ui.show<OutCardBoard> (qindie_.transform)).gameObject;
            case 8:
                return (CMM.current.ui.show<StrengthAwardBoard> (qindie_.transform)).gameObject;
            case 9:
                return (CMM.current.ui.show<LevelUpAwardBoard> (qindie_.transform)).gameObject;
            case 10:
                return (CMM.current.ui.show<LevelRankBoard>(qindie_.transform)).gameObject;
            case 11:
                return (CMM.current.ui.show<StrengthRankBoard>(qindie_.transform)).gameObject;
            case 12:
                return (CMM.current.ui.show<GuildRankBoard>(qindie_.transform)).gameObject;
            case 13:
                return (CMM.current.ui.show<LeagueMatchRewardBoard>(qindie_.transform)).gameObject;
            case 14:
                return (CMM.current.ui.show<GrowUpAwardBoard>(qindie_.transform)).gameObject;
            case 15:
                {
                    // Panels 15 and 16 are the only ones that also receive this board through
                    // setMyParent, right after they are created.
                    DiscountedScoutBoard scoutBoard = CMM.current.ui.show<DiscountedScoutBoard>(qindie_.transform);
                    scoutBoard.setMyParent(this);
                    return scoutBoard.gameObject;
                }
            case 16:
                {
                    DoubleFallDownBoard fallDownBoard = CMM.current.ui.show<DoubleFallDownBoard>(qindie_.transform);
                    fallDownBoard.setMyParent(this);
                    return fallDownBoard.gameObject;
                }
            case 17:
                return (CMM.current.ui.show<BuySoulStoneBoxBoard>(qindie_.transform)).gameObject;
            case 18:
                return (CMM.current.ui.show<ExchangeGoodsBoard>(qindie_.transform)).gameObject;
            case 19:
                return (CMM.current.ui.show<LoginAwardBoard>(qindie_.transform)).gameObject;
            case 20:
                return (CMM.current.ui.show<GoldenPigBoard>(qindie_.transform)).gameObject;
            case 21:
                return (CMM.current.ui.show<SpringChangeDressBoard>(qindie_.transform)).gameObject;
            case 22:
                return (CMM.current.ui.show<FirstRecharge648Board>(qindie_.transform)).gameObject;
            case 23:
                return (CMM.current.ui.show<GoldenDropBoard>(qindie_.transform)).gameObject;
            case 24:
                return (CMM.current.ui.show<TurntableFixedGradeBoard>()).gameObject;
            case 25:
                return (CMM.current.ui.show<TurntableBestOpenGradeBoard>()).gameObject;
            case 26:
                return (CMM.current.ui.show<TurntableSequenceChangeBoard>()).gameObject;
            case 27:
                return (CMM.current.ui.show<LevelRechargeBoard>(qindie_.transform)).gameObject;
            case 28:
                // Case 28 opens HighShoppingBoard, the tab that Awake gates with
                // notifyShopDiscounted.
                return (CMM.current.ui.show<HighShoppingBoard>(qindie_.transform)).gameObject;  // 28
            case 29:
                return (CMM.current.ui.show<TurntableHotspotBoard>()).gameObject;
            case 30:
                return (CMM.current.ui.show<DrawLotsBoard>(qindie_.transform)).gameObject;
            case 31:
                return (CMM.current.ui.show<TurntableCardDebrisBoard>()).gameObject;
            default:
                // A null result leaves the board_ slot empty in controlBoardShow.
                return null;
        }

    }

    /// <summary>
    /// Gives the selected tab the sprite at selectSpriteBtn_[1] and every other tab the sprite at
    /// selectSpriteBtn_[0]. Example: index 4 gives button 4 the selected sprite, and buttons 0 to 3
    /// and 5 onward get the other one.
    /// </summary>
    void controlSelectShow (int index)
    {
        //1.处理button图片
        int length = selectButton_.Length;
        // An index greater than the button count returns early and leaves all sprites as they
        // were.
        if (index > length)
        {
            return;
        }
        for (int i = 0; i < length; ++i)
        {
            // Hidden tabs are restyled too, since the loop covers the whole array.
            selectButton_[i].image.sprite = i == index
                ? selectSpriteBtn_[1]
                : selectSpriteBtn_[0];
        }
    }

    /// <summary>
    /// Updates badges and stored Enter flags after a tab change. The selected tab's badge is hidden
    /// and its global notify flag is cleared. For most tabs its Enter flag is also cleared, both in
    /// CCGlobalVariable and in sysDiskActiveData. Each other tab's badge is switched on when its
    /// notify flag is set. The record is then written to disk once under soleStr. Tabs 12 and 29
    /// have no case, so only the badge-hiding step applies to them.
    /// </summary>
    void showRedPoint (int index)
    {
        for (int i = 0, length = redImage_.Length; i < length; ++i)
        {
            if (i == index)
            {
                // The badge is hidden before the switch, so even a tab with no case loses its
                // badge when selected.
                redImage_[i].gameObject.SetActive(false);
                switch (i)
                {
                    case 0:
                        // Whether or not it was set, notifyDayReward ends false. Tabs 0 and 1 have
                        // no Enter field in the record, so nothing is written to disk for them.
                        if (CCGlobalVariable.notifyDayReward)
                        {
                            CCGlobalVariable.notifyDayReward = false;
                        }
                        break;
                    case 1:
                        if (CCGlobalVariable.notifySign)
                        {
                            CCGlobalVariable.notifySign = false;
                        }
                        break;
                    case 2:
                        if (CCGlobalVariable.notifyFirstRecharge)
                        {
                            CCGlobalVariable.notifyFirstRecharge = false;
                        }
                        // For tab 2 and most later tabs, the Enter flag is cleared in two places:
                        // the global copy for this session and the record field for the next load.
                        CCGlobalVariable.notifyFirstRechargeEnter = false;
                        // Setting the record field to 0 is what makes the visit last: on the next
                        // Start the mirrored global flag loads as false.
                        sysDiskActiveData.notifyFirstRechargeEnter = 0;
                        break;
                    case 3:
                        if (CCGlobalVariable.notifyEveryDayRecharge)
                        {
                            CCGlobalVariable.notifyEveryDayRecharge = false;
                        }
                        CCGlobalVariable.notifyEveryDayRechargeEnter = false;
                        sysDiskActiveData.notifyEveryDayRechargeEnter = 0;
                        break;
                    case 4:
                        if (CCGlobalVariable.notifySevenDayRecharge)
                        {
                            CCGlobalVariable.notifySevenDayRecharge = false;
                        }
                        CCGlobalVariable.notifySevenDayRechargeEnter = false;
                        sysDiskActiveData.notifySevenDayRechargeEnter = 0;
                        break;
                    case 5:
                        if (CCGlobalVariable.notifyTotalRecharge)
                        {
                            CCGlobalVariable.notifyTotalRecharge = false;
                        }
                        CCGlobalVariable.notifyTotalRechargeEnter = false;
                        sysDiskActiveData.notifyTotalRechargeEnter = 0;
                        break;
                    case 6:
                        if (CCGlobalVariable.notifyAccumulatedCost)
                        {
                            CCGlobalVariable.notifyAccumulatedCost = false;
                        }
                        CCGlobalVariable.notifyAccumulatedCostEnter = false;
                        sysDiskActiveData.notifyAccumulatedCostEnter = 0;
                        break;
                    case 7:
                        if (CCGlobalVariable.notifyOutCard)
                        {
                            CCGlobalVariable.notifyOutCard = false;
                        }
                        CCGlobalVariable.notifyOutCardEnter = false;
                        sysDiskActiveData.notifyOutCardEnter = 0;
                        break;
                    case 8:
                        if (CCGlobalVariable.notifyAccumulatedStrength)
                        {
                            CCGlobalVariable.notifyAccumulatedStrength = false;
                        }
                        CCGlobalVariable.notifyAccumulatedStrengthEnter = false;
                        sysDiskActiveData.notifyAccumulatedStrengthEnter = 0;
                        break;
                    case 9:
                        if (CCGlobalVariable.notifyAccumulatedLevelUp)
                        {
                            CCGlobalVariable.notifyAccumulatedLevelUp = false;
                        }
                        CCGlobalVariable.notifyAccumulatedLevelUpEnter = false;
                        sysDiskActiveData.notifyAccumulatedLevelUpEnter = 0;
                        break;
                    case 10:
                        if (CCGlobalVariable.notifyLevelRankReword)
                        {
                            CCGlobalVariable.notifyLevelRankReword = false;
                        }
                        CCGlobalVariable.notifyLevelRankRewordEnter = false;
                        sysDiskActiveData.notifyLevelRankRewordEnter = 0;
                        break;
                    case 11:
                        if (CCGlobalVariable.notifyStrengthRankReword)
                        {
                            CCGlobalVariable.notifyStrengthRankReword = false;
                        }
                        CCGlobalVariable.notifyStrengthRankRewordEnter = false;
                        sysDiskActiveData.notifyStrengthRankRewordEnter = 0;
                        break;
                    // There is no case for index 12, so selecting tab 12 only hides its badge.
                    case 13:
                        if (CCGlobalVariable.notifyLeagueMatchReward)
                        {
                            CCGlobalVariable.notifyLeagueMatchReward = false;
                        }
                        CCGlobalVariable.notifyLeagueMatchRewardEnter = false;
                        sysDiskActiveData.notifyLeagueMatchRewardEnter = 0;
                        break;
                    case 14:
                        if (CCGlobalVariable.notifyAccumulatedLevelDiamond)
                        {
                            CCGlobalVariable.notifyAccumulatedLevelDiamond = false;
                        }
                        CCGlobalVariable.notifyAccumulatedLevelDiamondEnter = false;
                        sysDiskActiveData.notifyAccumulatedLevelDiamondEnter = 0;
                        break;
                    case 15:
                        if (CCGlobalVariable.notifyDrawCardDiscount)
                        {
                            CCGlobalVariable.notifyDrawCardDiscount = false;
                        }
                        CCGlobalVariable.notifyDrawCardDiscountEnter = false;
                        sysDiskActiveData.notifyDrawCardDiscountEnter = 0;
                        break;
                    case 16:
                        if (CCGlobalVariable.notifyDoubleDrop)
                        {
                            CCGlobalVariable.notifyDoubleDrop = false;
                        }
                        CCGlobalVariable.notifyDoubleDropEnter = false;
                        sysDiskActiveData.notifyDoubleDropEnter = 0;
                        break;
                    case 17:
                        if (CCGlobalVariable.notifyBuySoulStoneBox)
                        {
                            CCGlobalVariable.notifyBuySoulStoneBox = false;
                        }
                        CCGlobalVariable.notifyBuySoulStoneBoxEnter = false;
                        // Case 17 clears notifyDiamondAwardEnter, the field that Start reads into
                        // notifyBuySoulStoneBoxEnter.
                        sysDiskActiveData.notifyDiamondAwardEnter = 0;
                        break;
                    case 18:
                        if (CCGlobalVariable.notifyItemExchange)
                        {
                            CCGlobalVariable.notifyItemExchange = false;
                        }
                        CCGlobalVariable.notifyItemExchangeEnter = false;
                        sysDiskActiveData.notifyItemExchangeEnter = 0;
                        break;
                    case 19:
                        if (CCGlobalVariable.notifyLoginAward)
                        {
                            CCGlobalVariable.notifyLoginAward = false;
                        }
                        CCGlobalVariable.notifyLoginAwardEnter = false;
                        sysDiskActiveData.notifyLoginAwardEnter = 0;
                        break;
                    case 20:
                        if (CCGlobalVariable.notifyGoldenPig)
                        {
                            CCGlobalVariable.notifyGoldenPig = false;
                        }
                        CCGlobalVariable.notifyGoldenPigEnter = false;
                        sysDiskActiveData.notifyGoldenPigEnter = 0;
                        break;
                    case 21:
                        if (CCGlobalVariable.notifySpringChangeDress)
                        {
                            CCGlobalVariable.notifySpringChangeDress = false;
                        }
                        CCGlobalVariable.notifySpringChangeDressEnter = false;
                        sysDiskActiveData.notifySpringChangeDressEnter = 0;
                        break;
                    case 22:
                        if (CCGlobalVariable.notifyFirstRecharge648)
                        {
                            CCGlobalVariable.notifyFirstRecharge648 = false;
                        }
                        CCGlobalVariable.notifyFirstRechargeEnter648 = false;
                        sysDiskActiveData.notifyFirstRechargeEnter648 = 0;
                        break;
                    case 23:
                        if (CCGlobalVariable.notifyGoldenDrop)
                        {
                            CCGlobalVariable.notifyGoldenDrop = false;
                        }
                        CCGlobalVariable.notifyGoldenDropEnter = false;
                        sysDiskActiveData.notifyGoldenDropEnter = 0;
                        break;
                    case 24:
                        if (CCGlobalVariable.notifyTurntableFixed)
                        {
                            CCGlobalVariable.notifyTurntableFixed = false;
                        }
                        CCGlobalVariable.notifyTurntableFixedEnter = false;
                        sysDiskActiveData.notifyTurntableFixedEnter = 0;
                        break;
                    case 25:
                        if (CCGlobalVariable.notifyTurntableBestOpen)
                        {
                            CCGlobalVariable.notifyTurntableBestOpen = false;
                        }
                        CCGlobalVariable.notifyTurntableBestOpenEnter = false;
                        sysDiskActiveData.notifyTurntableBestOpenEnter = 0;
                        break;
                    case 26:
                        if (CCGlobalVariable.notifyTurntableSequenceChange)
                        {
                            CCGlobalVariable.notifyTurntableSequenceChange = false;
                        }
                        CCGlobalVariable.notifyTurntableSequenceChangeEnter = false;
                        sysDiskActiveData.notifyTurntableSequenceChangeEnter = 0;
                        break;
                    case 27:
                        if (CCGlobalVariable.notifyLevelRecharge)
                        {
                            CCGlobalVariable.notifyLevelRecharge = false;
                        }
                        CCGlobalVariable.notifyLevelRechargeEnter = false;
                        sysDiskActiveData.notifyLevelRechargeEnter = 0;
                        break;
                    case 28:
                        // Case 28 reads and clears the global flag notifynotifyShopDiscounted,
                        // which is a separate member from the notifyShopDiscounted switch that
                        // gates tab 28 in Awake.
                        if (CCGlobalVariable.notifynotifyShopDiscounted)
                        {
                            CCGlobalVariable.notifynotifyShopDiscounted = false;
                        }
                        CCGlobalVariable.notifyShopDiscountedEnter = false;
                        sysDiskActiveData.notifyShopDiscountedEnter = 0;
                        break;
                    case 30:
                        if (CCGlobalVariable.notifyDrawLots)
                        {
                            CCGlobalVariable.notifyDrawLots = false;
                        }
                        // Case 30 clears only notifyDrawLots and sets no record field, so this
                        // method stores nothing on disk for tab 30. There is no case for index 29.
                        CCGlobalVariable.notifyDrawLots = false;
                        break;
                    case 31:
                        if (CCGlobalVariable.notifyTurntableCardDebris)
                        {
                            CCGlobalVariable.notifyTurntableCardDebris = false;
                        }
                        // Tab 31 follows the same pattern as the other tabs from 2 onward,
                        // updating both the global Enter flag and the record field.
                        CCGlobalVariable.notifyTurntableCardDebrisEnter = false;
                        sysDiskActiveData.notifyTurntableCardDebrisEnter = 0;
                        break;
                }
            }
            else
            {
                // For unselected tabs a badge is only ever turned on, never off. A badge already
                // showing stays visible until its own tab is selected or Awake runs again.
                switch (i)
                {
                    case 0:
                        if (CCGlobalVariable.notifyDayReward)
                        {
                            // The badge index is the loop index, so redImage_ must be ordered the
                            // same way as selectButton_.
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 1:
                        if (CCGlobalVariable.notifySign)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 2:
                        if (CCGlobalVariable.notifyFirstRecharge)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 3:
                        if (CCGlobalVariable.notifyEveryDayRecharge)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 4:
                        if (CCGlobalVariable.notifySevenDayRecharge)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 5:

                        if (CCGlobalVariable.notifyTotalRecharge)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 6:
                        if (CCGlobalVariable.notifyAccumulatedCost)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 7:
                        if (CCGlobalVariable.notifyOutCard)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 8:
                        if (CCGlobalVariable.notifyAccumulatedStrength)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 9:
                        if (CCGlobalVariable.notifyAccumulatedLevelUp)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 10:
                        if (CCGlobalVariable.notifyLevelRankReword)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 11:
                        if (CCGlobalVariable.notifyStrengthRankReword)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    // Again there is no case for 12 or 29, so their badges are never switched on
                    // here.
                    case 13:
                        if (CCGlobalVariable.notifyLeagueMatchReward)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 14:
                        if (CCGlobalVariable.notifyAccumulatedLevelDiamond)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 15:
                        if (CCGlobalVariable.notifyDrawCardDiscount)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 16:
                        if (CCGlobalVariable.notifyDoubleDrop)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 17:
                        if (CCGlobalVariable.notifyBuySoulStoneBox)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 18:
                        if (CCGlobalVariable.notifyItemExchange)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 19:
                        if (CCGlobalVariable.notifyLoginAward)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 20:
                        if (CCGlobalVariable.notifyGoldenPig)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 21:
                        if (CCGlobalVariable.notifySpringChangeDress)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 22:
                        if (CCGlobalVariable.notifyFirstRecharge648)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 23:
                        if (CCGlobalVariable.notifyGoldenDrop)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 24:
                        if (CCGlobalVariable.notifyTurntableFixed)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 25:
                        if (CCGlobalVariable.notifyTurntableBestOpen)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 26:
                        if (CCGlobalVariable.notifyTurntableSequenceChange)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 27:
                        if (CCGlobalVariable.notifyLevelRecharge)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 28:
                        if (CCGlobalVariable.notifynotifyShopDiscounted)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 30:
                        if (CCGlobalVariable.notifyDrawLots)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                    case 31:
                        if (CCGlobalVariable.notifyTurntableCardDebris)
                        {
                            redImage_[i].gameObject.SetActive(true);
                        }
                        break;
                }
            }
        }
        // Saved once per call, after the loop. This runs on every OnClick, including the one made
        // from Start, so Start must have assigned sysDiskActiveData and soleStr before it.
        sysDiskActiveData.saveResponse(soleStr);
    }
    /// <summary>
    /// When the board is destroyed, playerClub's particles are restored only if GM.IsAlive is true
    /// and playerClub is not null, pairing with SaveParticle in Start. Then, if a UI root exists, a
    /// LeagueMatchPage and a BtnAllActivity found under it are told to refresh, after the flags
    /// cleared by showRedPoint.
    /// </summary>
    void OnDestroy()
    {
		if (GM.IsAlive && GM.current.playerClub != null)
        {
			GM.current.playerClub.RestoreParticle ();
        }
        if (CMM.current.ui != null)
        {
            // GetComponentInChildren searches only active objects by default, so an inactive page
            // or button is not found and is not refreshed.
            LeagueMatchPage leagueMatchPage = CMM.current.ui.GetComponentInChildren<LeagueMatchPage>();
            if (leagueMatchPage != null)
            {
                leagueMatchPage.refreshTip();
            }
            BtnAllActivity allActivity = CMM.current.ui.GetComponentInChildren<BtnAllActivity>();
            if (allActivity != null)
            {
                // OnEnable is called here as an ordinary method; the component's enabled state
                // does not change.
                allActivity.OnEnable();
            }
        }
    }
}
