/*
 * Shows the confirmation panel for a ladder battle in one of three modes and starts the challenge
 * from it. loadData takes the arena info wrapper and the battle type, then sets the sprites,
 * player buff, reward multiple and description for that type. The battle button first checks the
 * remaining attempts, then decides whether a reset, a purchase or both are needed and asks to
 * confirm the combined diamond cost. IEBattleClick then sends the reset, purchase and challenge
 * requests in that order and stops at the first server error. On success it opens the VS board and
 * destroys this panel. isExe blocks repeated clicks while a request runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 决斗确认面板
public class LadderTournamentBattleConfirmBoard : MonoBehaviour
{

    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Image titlebg_;
    /// <summary>
    /// bgGroups_ and btnGroups_ are indexed by the battle type cast to int, so each needs an entry
    /// for every type.
    /// </summary>
    [SerializeField]
    protected Sprite[] bgGroups_;
    [SerializeField]
    protected Sprite[] btnGroups_;
    [SerializeField]
    protected Text descText_;
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Button battleButton_;
    [SerializeField]
    protected Image battleButtonImage_;
    /// <summary>
    /// The entry used for each mode takes the buff as {0} and the multiple as {1}.
    /// </summary>
    [SerializeField]
    protected string[] descs_;

    /// <summary>
    /// This is set only by loadData with a non-null wrapper, and battleClick reads it without a
    /// null check, so loadData must run first.
    /// </summary>
    GetSuperArenaInfoWrapper getSuperArenaInfoWrapper_;
    /// <summary>
    /// This is set only when both the multiples and buffs arrays cover the type. Otherwise it stays
    /// 0, and 0 is sent with the challenge.
    /// </summary>
    int multiple_;

    /// <summary>
    /// These flags are worked out in battleClick and read later by IEBattleClick, possibly after a
    /// confirm dialog, so they hold their values from the time of the click.
    /// </summary>
    bool needReset = false;
    bool needAddTimes = false;
    /// <summary>
    /// This busy flag makes battleClick ignore clicks while a challenge is being prepared or sent.
    /// </summary>
    bool isExe = false;

    void Awake()
    {
        closeButton_.onClick.AddListener(closeButtonClick);
        battleButton_.onClick.AddListener(battleClick);
    }

    // 载入数据
    public void loadData(LadderBattleType type, GetSuperArenaInfoWrapper wrapper)
    {
        if (wrapper != null)
        {
            getSuperArenaInfoWrapper_ = wrapper;
            titlebg_.sprite = bgGroups_[(int)type];
            battleButtonImage_.sprite = btnGroups_[(int)type];
            // The buff is stored on the player club even when the multiples check below fails.
            if (wrapper.buffs != null && wrapper.buffs.Length > (int)type)
            {
                GM.current.playerClub.superArenaBuff = wrapper.buffs[(int)type];
            }
            if (wrapper.multiples != null && wrapper.multiples.Length > (int)type 
                && wrapper.buffs != null && wrapper.buffs.Length > (int)type)
            {
                multiple_ = wrapper.multiples[(int)type];
                // Each case formats with the fixed array index written in that case, not with
                // (int)type.
                switch (type)
                {
                    case LadderBattleType.Ordinary:
                        titleText_.text = "普通模式";
                        descText_.text = string.Format(descs_[0], wrapper.buffs[0], wrapper.multiples[0]);
                        break;
                    case LadderBattleType.Difficult:
                        titleText_.text = "困难模式";
                        descText_.text = string.Format(descs_[1], wrapper.buffs[1], wrapper.multiples[1]);
                        break;
                    case LadderBattleType.Crazy:
                        titleText_.text = "疯狂模式";
                        descText_.text = string.Format(descs_[2], wrapper.buffs[2], wrapper.multiples[2]);
                        break;
                }
            }
            
        }
    }

    // 关闭按钮事件
    void closeButtonClick()
    {
        UIExtend.CCClose(transform, true);
    }

    // 大战挑战按钮事件
    void battleClick()
    {
        if (isExe)
        {
            return;
        }
        isExe = true;

        // The cap is checked before anything else, and isExe is cleared so the player can close
        // the panel or try again.
        if (getSuperArenaInfoWrapper_.battleTime >= getSuperArenaInfoWrapper_.totalBattleTime)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("已达到最大挑战次数!")), 1.5f);
            isExe = false;
            return;
        }

        // A reset is needed while the next match time is still in the future. For example, next
        // 1000 and server 900 gives true.
        needReset = getSuperArenaInfoWrapper_.nextSuperArenaMatchTime > getSuperArenaInfoWrapper_.serverCurrentTime;
        // Attempts left is free + bought - used. For example, 5 + 2 - 7 = 0 means attempts must be
        // bought. Only exactly zero triggers a purchase.
        needAddTimes = (getSuperArenaInfoWrapper_.freeBattleTime + getSuperArenaInfoWrapper_.buyBattleTime - getSuperArenaInfoWrapper_.battleTime) == 0;
        if (needReset && needAddTimes)
        {
            // The prompt shows the reset cost plus the purchase cost, because both requests will
            // run.
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("你要花费{0}钻石立即重置天梯大战并购买次数吗?"), getSuperArenaInfoWrapper_.resetDiamondCost + getSuperArenaInfoWrapper_.buyDiamondCost),
                "").OnConfirm = delegate ()
            {
                isExe = true;
                StartCoroutine(IEBattleClick());
            };
            // isExe is cleared right after the dialog opens so the panel stays usable if the
            // dialog is dismissed. OnConfirm sets it again before starting the requests.
            isExe = false;
        }
        else if (needReset && !needAddTimes)
        {
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("你要花费{0}钻石立即重置天梯大战吗?"), getSuperArenaInfoWrapper_.resetDiamondCost),
                "").OnConfirm = delegate ()
            {
                isExe = true;
                StartCoroutine(IEBattleClick());
            };
            isExe = false;
        } 
        else if (!needReset && needAddTimes)
        {
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("你要花费{0}钻石购买天梯赛次数吗?"), getSuperArenaInfoWrapper_.buyDiamondCost),
                "").OnConfirm = delegate ()
            {
                isExe = true;
                StartCoroutine(IEBattleClick());
            };
            isExe = false;
        }
        else
        {
            // Nothing costs diamonds here, so the requests start at once and isExe stays true.
            StartCoroutine(IEBattleClick());
        }
    }

    // 大战挑战请求
    protected IEnumerator IEBattleClick()
    {
        if (needReset)
        {
            // The VIP level is checked before diamonds, and only the reset path needs it.
            if (GM.current.playerClub.vipLevel < getSuperArenaInfoWrapper_.resetVipLimit)
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("VIP等级不足!")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false; 
                yield break;
            }
            if (GM.current.playerClub.diamond < getSuperArenaInfoWrapper_.resetDiamondCost)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                isExe = false;
                yield break;
            }
            ResetNextSuperArenaTimeWrapper resetNextSuperArenaTimeWrapper = new ResetNextSuperArenaTimeWrapper();
            yield return StartCoroutine(resetNextSuperArenaTimeWrapper.sync());
            if (resetNextSuperArenaTimeWrapper.hasServerError)
            {
                isExe = false;
                yield break;
            }
            resetNextSuperArenaTimeWrapper.syncToMemory();
            // These times are copied back so a later click works out needReset from the reset
            // state.
            getSuperArenaInfoWrapper_.nextSuperArenaMatchTime = resetNextSuperArenaTimeWrapper.nextSuperArenaMatchTime;
            getSuperArenaInfoWrapper_.serverCurrentTime = resetNextSuperArenaTimeWrapper.serverCurrentTime;
            resetNextSuperArenaTimeWrapper = null;
        }

        if (needAddTimes)
        {
            // Only the purchase cost is compared here, against whatever diamond balance the club
            // holds after the reset step.
            if (GM.current.playerClub.diamond < getSuperArenaInfoWrapper_.buyDiamondCost)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                isExe = false;
                yield break;
            }
            BuySuperArenaTimesWrapper buySuperArenaTimesWrapper = new BuySuperArenaTimesWrapper();
            yield return StartCoroutine(buySuperArenaTimesWrapper.sync());
            if (buySuperArenaTimesWrapper.hasServerError)
            {
                isExe = false;
                yield break;
            }
            buySuperArenaTimesWrapper.syncToMemory();

            // The stored purchased count is updated so the attempts-left calculation sees the
            // purchase.
            getSuperArenaInfoWrapper_.buyBattleTime = buySuperArenaTimesWrapper.buyBattleTime;

            buySuperArenaTimesWrapper = null;
        }

        SuperArenaChallengeWrapper superArenaChallengeWrapper = new SuperArenaChallengeWrapper();
        superArenaChallengeWrapper.multiple = multiple_;
        yield return StartCoroutine(superArenaChallengeWrapper.sync());
        if (superArenaChallengeWrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        superArenaChallengeWrapper.syncToMemory();

        // The challenge result is handed to GM, and the VS board gets the opponent club and this
        // player's strength.
        GM.current.setDelivery(superArenaChallengeWrapper);
        CMM.current.ui.show<LadderTournamentVSBoard>().loadData(superArenaChallengeWrapper.superArenaClub, getSuperArenaInfoWrapper_.myStrength);

        // isExe stays true until the panel is destroyed, so a second challenge cannot start.
        isExe = true;
        
        DestroyImmediate(gameObject);
    }
}
