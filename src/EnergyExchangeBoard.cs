/*
 * Sells energy for diamonds. On start, it waits for the club, fetches today's purchase count from
 * the server, prices the next purchase from a tiered table, and shows used and remaining purchases
 * from the VIP reward. Confirm checks diamonds, then current energy, then the VIP limit, before
 * sending the purchase.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class EnergyExchangeBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Button confirmButton_;

    /// <summary>
    /// The price tier row with id 3, cached so changeDiamond can price any purchase number.
    /// </summary>
    DiamondConsume tmpDiamondConsume_;

    /// <summary>
    /// Purchases already made today, as last reported by the server; the next purchase is buyTimes_
    /// + 1.
    /// </summary>
    int buyTimes_;
    int diamondCount_;

    IEnumerator Start()
    {
        while (GM.current.playerClub == null)
            yield return new WaitForEndOfFrame();

        var energyExchangeQueryObject = new GetBuyEnergyNumbers();
        yield return StartCoroutine(energyExchangeQueryObject.sync());
        // On a server error the confirm listener is never attached, so the button does nothing.
        if (energyExchangeQueryObject.hasServerError)
            yield break;
        energyExchangeQueryObject.syncToMemory();
        buyTimes_ = energyExchangeQueryObject.energyBuyTimes;

        var diamondConsume = CCEntityFactory.createBySource<DiamondConsume>().FirstOrDefault(a => a.id == 3);
        tmpDiamondConsume_ = diamondConsume;
        // Prices the upcoming purchase, so after 2 purchases today the shown cost is for the
        // third.
        diamondCount_ = changeDiamond(energyExchangeQueryObject.energyBuyTimes + 1);

        var vipLevelReward = CCEntityFactory.create<VIPReward>(GM.current.playerClub.vipLevel);
        var buyCount = vipLevelReward.energyBuyTimes;

        titleText_.text = string.Format(l.localize("花费{0}钻石购买120点体力，是否继续？（今日已购买{1}次，剩余{2}次）"), 
            diamondCount_, energyExchangeQueryObject.energyBuyTimes, buyCount - energyExchangeQueryObject.energyBuyTimes);
        confirmButton_.onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// Checks tiers from the highest threshold down; the first threshold the purchase number
    /// reaches sets the price, otherwise initialPrice applies. Example: with changeCount1 = 3 and
    /// changeCount2 = 6, purchase 4 costs changePrice1 and purchase 2 costs initialPrice.
    /// </summary>
    int changeDiamond(int energyExchangeTimes)
    {
        int diamondChange = 0;
        if(energyExchangeTimes >= tmpDiamondConsume_.changeCount4)
        {
            diamondChange = tmpDiamondConsume_.changePrice4;
        }
        else if(energyExchangeTimes >= tmpDiamondConsume_.changeCount3)
        {
            diamondChange = tmpDiamondConsume_.changePrice3;
        }
        else if (energyExchangeTimes >= tmpDiamondConsume_.changeCount2)
        {
            diamondChange = tmpDiamondConsume_.changePrice2;
        }
        else if (energyExchangeTimes >= tmpDiamondConsume_.changeCount1)
        {
            diamondChange = tmpDiamondConsume_.changePrice1;
        }
        else
        {
            diamondChange = tmpDiamondConsume_.initialPrice;
        }

        return diamondChange;
    }

    protected void confirmClick()
    {
        if (GM.current.playerClub.diamond >= changeDiamond(buyTimes_ + 1))
        {
            // Energy of 500 or more blocks a purchase even when diamonds and purchases remain.
            if (GM.current.playerClub.energy >= 500)
            {
                CMM.current.ui.showSingletonMessage("当前体力充足", 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
            else
            {
                var vipLevelReward = CCEntityFactory.create<VIPReward>(GM.current.playerClub.vipLevel);
                var buyCount = vipLevelReward.energyBuyTimes;
                if (buyTimes_ < buyCount)
                {
                    StartCoroutine(OnConfirmButton());
                    CMM.current.playSoundEffect("Audio/getEnergy");
                }
                else
                {
                    // Below VIP 15 a top-up prompt is offered to raise the limit; at 15 or above
                    // only a message appears.
                    if (GM.current.playerClub.vipLevel < 15)
                    {
                        var currencyNotEnough = CMM.current.ui.show<CurrencyNotEnough>();
                        currencyNotEnough.loadData(ClassType.Diamond, "购买次数不足！提升VIP等级增加购买体力次数，前往充值？");
                    }
                    else
                    {
                        CMM.current.ui.showSingletonMessage(l.localize("购买次数不足！"), 1.5f);
                    }
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
            }
        }
        else
        {
            var currencyNotEnough = CMM.current.ui.show<CurrencyNotEnough>();
            currencyNotEnough.loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
    }

    /// <summary>
    /// Sends the purchase, applies the result to memory and closes the board; on a server error the
    /// board stays open.
    /// </summary>
    protected IEnumerator OnConfirmButton()
    {
        var enery = new EnergyExchangeWrapper();
        yield return StartCoroutine(enery.sync());
        if (enery.hasServerError)
            yield break;
        enery.syncToMemory();
        Destroy(gameObject);
    }

    
}
