/*
 * Confirms a multi-sweep of a match, prompting for what is missing and then sending the sweep to
 * the server. The career overload of loadData prices missing sweep tickets at 500 gold each. The
 * other overload counts the stock of an item with goodsType 11 and prices the shortfall in
 * diamonds. mopupGameClick checks gold, energy, count and VIP level in turn before mopupGame syncs
 * a SweepMatchWrapper, hands it to SweepReward through GM's delivery slot and closes the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiamondSweepTipBorad : CCMaskBehaviour
{
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Button confirmButton_;


    /// <summary>
    /// Number of matches to sweep; the energy check multiplies the per-match cost by it.
    /// </summary>
    private int sweepTimes_;

    private CareerSmall careerSmall_;
    /// <summary>
    /// Set only by the second overload; when non-null it takes precedence over careerSmall_ for the
    /// match id and energy cost.
    /// </summary>
    private SmallMatchData smallMatchData_;
    private MatchType matchType_;

    //需要消耗钻石相当应的扫荡券次数
    private int needConsumeDiamondsNumber_;
    /// <summary>
    /// 金币不足前提下需要扣除的扫荡次数
    /// </summary>
    private int tmpCount_;

    private void Awake()
    {
        confirmButton_.onClick.AddListener(mopupGameClick);
    }
    public void loadData(int sweepTimes, CareerSmall careerSmall)
    {
        sweepTimes_ = sweepTimes;
        careerSmall_ = careerSmall;
        matchType_ = MatchType.Carrer;

        if (GM.current.playerClub.mopupItemCount() < 10)
        {
            // Missing tickets, floored at 0: 10 sweeps with 4 tickets gives 6, shown as 3000 gold.
            needConsumeDiamondsNumber_ = Mathf.Max(0, sweepTimes - GM.current.playerClub.mopupItemCount());
            titleText_.text = string.Format(l.localize("扫荡券不足，进行扫荡需花费{0}金币.是否继续？"), needConsumeDiamondsNumber_ * 500);
        }
        else
        {
            needConsumeDiamondsNumber_ = Mathf.Max(0, sweepTimes - GM.current.playerClub.mopupItemCount());
            titleText_.text = string.Format(l.localize("扫荡券不足，进行扫荡需花费{0}金币.是否继续？"), needConsumeDiamondsNumber_ * 500);
        }
        
        // tmpCount_ is the number of sweeps paid in gold. With no tickets it stays at sweepTimes;
        // with enough tickets it becomes 0 and the method returns early.
        tmpCount_ = sweepTimes;
        if (GM.current.playerClub.mopupItemCount() > 0)
        {
            if (GM.current.playerClub.mopupItemCount() >= tmpCount_)
            {
                tmpCount_ = 0;
                return;
            }
            else
            {
                tmpCount_ = (sweepTimes - GM.current.playerClub.mopupItemCount());
                // For example, 6 missing sweeps cost 3000 gold; with 2000 gold the prompt becomes
                // a shortage notice and the button label changes to a buy label.
                if (tmpCount_ * 500 > GM.current.playerClub.money)
                {
                    titleText_.text = string.Format(l.localize("进行扫荡需花费{0}金币.金币不足"), tmpCount_ * 500);
                    confirmButton_.GetComponentInChildren<Text>().text = "购 买";
                }
            }
        }
    }

    public void loadData(int sweepTimes, SmallMatchData smallMatchData, MatchType matchType)
    {
        sweepTimes_ = sweepTimes;
        smallMatchData_ = smallMatchData;
        matchType_ = matchType;
        
        int diamondNumber = 0;
        // Scans every item. If several ConsumeItems have goodsType 11, the last one's count wins,
        // and with none the count stays 0.
        for (int i = 0, magnitude = GM.current.playerClub.items.Length; i < magnitude; i++)
        {
            if (GM.current.playerClub.items[i].type == ClassType.ConsumeItem)
            {
                ConsumeItem consumeItem = (ConsumeItem)GM.current.playerClub.items[i];
                if (consumeItem.goodsType == 11)
                {
                    diamondNumber = consumeItem.number;
                }
            }
        }

        // The shortfall is sweepTimes minus the stock when the stock does not exceed it, else 0: 5
        // sweeps with 3 in stock gives 2. This overload leaves tmpCount_ untouched.
        if (diamondNumber <= sweepTimes)
        {
            needConsumeDiamondsNumber_ = (sweepTimes - diamondNumber);
            titleText_.text = string.Format(l.localize("扫荡券不足，进行扫荡需花费{0}钻石.是否继续？"), needConsumeDiamondsNumber_);
        }
        else
        {
            needConsumeDiamondsNumber_ = 0;
            titleText_.text = string.Format(l.localize("扫荡券不足，进行扫荡需花费{0}钻石.是否继续？"), needConsumeDiamondsNumber_);
        }
        
    }
    /// <summary>
    /// Checks run in order: gold for tmpCount_ sweeps, total energy, a positive sweep count, then
    /// VIP level 1 or a three-star career match. Each failure opens the matching board or message
    /// and returns.
    /// </summary>
    protected void mopupGameClick()
    {
        int needConsume = 0;//每场比赛需要体力
        // Short on gold opens MoneyExchangeBoard and keeps this board open.
        if (tmpCount_ * 500 > GM.current.playerClub.money)
        {
            
            CMM.current.ui.show<MoneyExchangeBoard>();
            return;
        }

        if (smallMatchData_ != null)
        {
            // Total energy is the per-match cost times the sweep count: 6 per match over 5 sweeps
            // needs 30.
            needConsume = smallMatchData_.consumeEnergy * sweepTimes_;//每场比赛需要体力
        }
        else
        {
            needConsume = careerSmall_.consumeEnergy * sweepTimes_;//每场比赛需要体力
        }

        if (GM.current.playerClub.energy < needConsume)
        {
            //提示体力不足
            //弹出购买体力界面
            CMM.current.ui.show<EnergyExchangeBoard>();
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        if (sweepTimes_ <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("次数不足"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        if (tmpCount_ * 500 > GM.current.playerClub.money)
        {
            CMM.current.ui.show<MoneyExchangeBoard>();
            UIExtend.CCClose(transform, true);
            return;
        }

        // When the board was loaded with smallMatchData, careerSmall_ is null, so only VIP level 1
        // or above unlocks the sweep.
        if (GM.current.playerClub.vipLevel >= 1 || (careerSmall_ != null && careerSmall_.getStars() == 3))
        {
            StartCoroutine(mopupGame());
        }
        else
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "VIP等级达到1级开放此功能！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    /// <summary>
    /// Sweeps are sent for smallMatchData_ and matchType_ when the board was loaded with them, else
    /// as career matches for careerSmall_.
    /// </summary>
    protected IEnumerator mopupGame()
    {
        SweepMatchWrapper wrapper = new SweepMatchWrapper();
        wrapper.sweepCount = this.sweepTimes_;
        wrapper.matchSmallId = smallMatchData_ != null ? smallMatchData_.id : careerSmall_.id;
        wrapper.matchType = matchType_;
        // On a server error the coroutine stops here, nothing is delivered and the board is left
        // open.
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError) yield break;

        GM.current.setDelivery(wrapper);

        SweepReward reward = CMM.current.ui.show<SweepReward>();
        // The per-match energy cost is handed over before loadData, which receives the sweep
        // count.
        reward.consumeEnergy(smallMatchData_ != null ? smallMatchData_.consumeEnergy : careerSmall_.consumeEnergy);
        reward.loadData(sweepTimes_);

        
        yield return new WaitForEndOfFrame();

        // The board closes only after SweepReward has been shown and the frame has ended.
        UIExtend.CCClose(transform, true);
    }
}
