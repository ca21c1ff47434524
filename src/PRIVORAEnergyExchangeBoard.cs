/*
 * Panel for buying energy with diamonds. On start it waits for the player club, fetches today's
 * purchase count from the server, and loads the price row with id 3 from the diamond consume
 * table. It then shows the next price with bought and remaining counts, and only after that
 * attaches the confirm handler. Confirming checks diamonds, an energy cap of 500 and the VIP
 * purchase limit, in that order. On success it runs the server exchange, refreshes the energy
 * display, opens a confirm board with the reward and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// 体力兑换钻石界面
/// </summary>
public class PRIVORAEnergyExchangeBoard : PRIVORAMaskBehaviour
{
	#region Control point	
	[SerializeField]
	protected Text titleText_;
	
	[SerializeField]
	protected Button confirmButton_;
	#endregion

    #region Temporary variable
    private PRIVORADiamondConsume tmpDiamondConsume_;
    private int buyTimes_;          //体力已兑换次数
    private int diamondCount_;      //下一次体力增加所需钻石
    #endregion

	#region Life cycle
	private IEnumerator Start()
	{
        // The club may not exist yet when the board opens, so Start polls once per frame until it
        // does.
        while (DFCGM.current.PRIVORAPlayerClub == null) 
            yield return new WaitForEndOfFrame();
        //同步体力兑换次数等信息
        PRIVORAGetBuyEnergyNumbers privoraGetIsNewbie = new PRIVORAGetBuyEnergyNumbers();
        yield return StartCoroutine(privoraGetIsNewbie.sync());
        // On a failed count request Start stops before the listener is attached, so the confirm
        // button then does nothing.
        if (privoraGetIsNewbie.hasServerError)
            yield break;
        privoraGetIsNewbie.syncToMemory();
        this.buyTimes_ = privoraGetIsNewbie.energyBuyTimes;
        
        PRIVORADiamondConsume tmpDiamondConsume = PRIVORAEntityFactory.createBySource<PRIVORADiamondConsume>().FirstOrDefault(a => a.id == 3);
		this.tmpDiamondConsume_ = tmpDiamondConsume;
		// The price shown is for the next purchase, hence today's count plus one.
		this.diamondCount_ = this.changeDiamond(privoraGetIsNewbie.energyBuyTimes + 1);
        int vipEnergyBuyTimes = PRIVORAEntityFactory.create<DFCVIPReward>(DFCGM.current.PRIVORAPlayerClub.vipLevel).energyBuyTimes;
        // Remaining is the VIP level's daily limit minus the purchases made so far today.
        titleText_.text = string.Format(DFCI.DFClocalize("花费{0}钻石购买6点体力，是否继续？（今日已购买{1}次，剩余{2}次）"),
                                        this.diamondCount_,privoraGetIsNewbie.energyBuyTimes, vipEnergyBuyTimes - privoraGetIsNewbie.energyBuyTimes);
		confirmButton_.onClick.AddListener(confirmClick);
	}
    #endregion

    #region Method

    /// <summary>
    /// 得到钻石购买价格
    /// </summary>
    private int changeDiamond(int energyExchangeTimes)
    {
        int result = 0;
        // Tiers are tested from the highest count threshold down, and the first one the purchase
        // number reaches sets the price; e.g. with changeCount1..4 of 5, 10, 20, 30, purchase 12
        // is below 30 and 20 but reaches 10, giving changePrice2, while purchase 3 gets
        // initialPrice.
        if (energyExchangeTimes >= this.tmpDiamondConsume_.changeCount4)
        {
            result = this.tmpDiamondConsume_.changePrice4;
        }
        else
        {
            if (energyExchangeTimes >= this.tmpDiamondConsume_.changeCount3)
            {
                result = this.tmpDiamondConsume_.changePrice3;
            }
            else
            {
                if (energyExchangeTimes >= this.tmpDiamondConsume_.changeCount2)
                {
                    result = this.tmpDiamondConsume_.changePrice2;
                }
                else
                {
                    if (energyExchangeTimes >= this.tmpDiamondConsume_.changeCount1)
                    {
                        result = this.tmpDiamondConsume_.changePrice1;
                    }
                    else
                    {
                        result = this.tmpDiamondConsume_.initialPrice;
                    }
                }
            }
        }
        return result;
    }

    //点击确定按钮事件
    protected void confirmClick()
    {
        // Each failed check below shows its own message and plays the warning sound.
        if (DFCGM.current.PRIVORAPlayerClub.diamond >= changeDiamond(buyTimes_ + 1))
        {
            // Energy of 500 or more blocks buying even when diamonds suffice.
            if (DFCGM.current.PRIVORAPlayerClub.energy >= 500)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("当前体力充足"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            int vipEnergyBuyTimes = PRIVORAEntityFactory.create<DFCVIPReward>(DFCGM.current.PRIVORAPlayerClub.vipLevel).energyBuyTimes;
            if (buyTimes_ < vipEnergyBuyTimes)
            {
                // buyTimes_ is not incremented here; after a successful exchange OnConfirmButton
                // destroys the board.
                StartCoroutine(OnConfirmButton());
                CMM.current.playSoundEffect("Audio/getEnergy");
            }
            else
            {
                // Below VIP level 15 the player is offered the top-up screen; from 15 on only a
                // message is shown.
                if (DFCGM.current.PRIVORAPlayerClub.vipLevel < 15)
                    CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("购买次数不足！提升VIP等级增加购买体力次数，前往充值？"));
                else
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("购买次数不足！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }
        else
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    #endregion


    #region Coroutine

    /// <summary>
    /// 点击确定按钮事件
    /// </summary>
    /// <returns></returns>
    protected IEnumerator OnConfirmButton()
    {
        PRIVORAEnergyExchangeWrapper privoraEExchangeWrapper = new PRIVORAEnergyExchangeWrapper();
        yield return StartCoroutine(privoraEExchangeWrapper.sync());
        // On a server error the coroutine ends before syncToMemory, so neither memory nor the
        // energy display changes and the board stays open.
        if(privoraEExchangeWrapper.hasServerError)
            yield break;

        privoraEExchangeWrapper.syncToMemory();
        CMM.current.ui.RefreshEnergy();

          PRIVORAItemGroup itemGroup = new PRIVORAItemGroup();
                // The reward entry is the Energy type value written three times, comma-separated
                // and ended with a semicolon.
                itemGroup.contexts+=
                          string.Format("{0},{1},{2};",
                                        (int)PRIVORAClassType.Energy, (int)PRIVORAClassType.Energy, (int)PRIVORAClassType.Energy);
                var panel = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
                StartCoroutine(panel.loadData(itemGroup));
                GameObject.Destroy(this.gameObject);
    }

    #endregion
}
