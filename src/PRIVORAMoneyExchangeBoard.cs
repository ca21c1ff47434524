/*
 * Runs the gold exchange board, where diamonds buy gold a limited number of times per day. Start
 * fetches today's used count from the server, loads the price tiers, the exchange formula row and
 * the VIP reward for the player's VIP level, then fills the labels. A single use checks diamonds
 * and remaining uses locally before the server performs the exchange. A run of up to ten uses goes
 * through a confirm board that calls back confirmBoardClick. After each server exchange, the count
 * the server returns replaces the local one and result rows are added to the scrolling content one
 * by one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAMoneyExchangeBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text usableTab_;
    [SerializeField]
    protected Text goldPrice_;
    [SerializeField]
    protected Text diamondsPrice_;
    [SerializeField]
    protected Button useButton_;
    [SerializeField]
    protected Button continuousButton_;//连续使用十次
    [SerializeField]
    protected RectTransform result_;
    [SerializeField]
    protected Text resultGoldPrice_;
    [SerializeField]
    protected Text resultDiamondsPrice_;
    [SerializeField]
    protected RectTransform diamondsGoldImage_;
    [SerializeField]
    protected RectTransform contentTrans_;//金币胶卷滚动内容

    /// <summary>
    /// These rows are read once in Start, and the click handlers use them without null checks, so
    /// they assume Start has finished.
    /// </summary>
    private PRIVORADiamondConsume tmpDiamondConsume_;
    private DFCVIPReward tmpVIPReward_;//vip奖励
    private PRIVORAMoneyExchange moneyExchange_;
    private PRIVORAAsyncTaskDaily[] asyncTaskDailys_;
    /// <summary>
    /// Exchanges already used today, as reported by the server. The price and gold shown are for
    /// use number moneyExchangeTimes_ + 1.
    /// </summary>
    private int moneyExchangeTimes_;//服务器 

    private IEnumerator Start()
    {
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        PRIVORAGetMoneyExchangeNumbers sync = new PRIVORAGetMoneyExchangeNumbers();
        yield return StartCoroutine(sync.sync());

        // If the count cannot be fetched, the board closes itself and no button listener is ever
        // added.
        if (sync.hasServerError)
        {
            transform.PRIVORAClose();
            yield break;
        }

        sync.syncToMemory();
        moneyExchangeTimes_ = sync.moneyExchangeTimes;

        PRIVORADiamondConsume[] diamondConsumes = PRIVORAEntityFactory.createBySource<PRIVORADiamondConsume>();

        PRIVORAMoneyExchange moneyExchange = PRIVORAEntityFactory.create<PRIVORAMoneyExchange>(1); //1是自动生成id，这个表没有用
        moneyExchange_ = moneyExchange;

        DFCVIPReward vipReward = PRIVORAEntityFactory.create<DFCVIPReward>(DFCGM.current.PRIVORAPlayerClub.vipLevel);
        tmpVIPReward_ = vipReward;

        PRIVORADiamondConsume diamondConsume = diamondConsumes.Where(a => a.id == 4).FirstOrDefault();
        tmpDiamondConsume_ = diamondConsume;
        // Shows remaining uses over the daily total; for example, a limit of 10 with 3 used gives
        // 7/10.
        usableTab_.text = string.Format(DFCI.DFClocalize("（今日可用 {0}/{1}）"), (vipReward.moneyExchangeTimes - moneyExchangeTimes_), vipReward.moneyExchangeTimes);
        // Gold for the next use is base money plus level times levelRadix, scaled by 1 + used
        // count times countRadix. For example, initMoney 100, level 3, levelRadix 10, 2 used and
        // countRadix 1 give 130 * 3 = 390.
        goldPrice_.text = ((moneyExchange.initMoney + DFCGM.current.PRIVORAPlayerClub.level * moneyExchange.levelRadix) * (1 + moneyExchangeTimes_ * moneyExchange.countRadix)).ToString();
        // The diamond tier is looked up for the next use number, one past the used count.
        diamondsPrice_.text = (changeDiamond(moneyExchangeTimes_ + 1)).ToString();
        useButton_.onClick.AddListener(userButtonClick);
        continuousButton_.onClick.AddListener(continuousButtonClick);

        diamondsGoldImage_.gameObject.SetActive(ShowDiamondsGoldImage(moneyExchangeTimes_));
    }

    /// <summary>
    /// 点金手使用收费：按使用次数分段取对应价格
    /// </summary>
    private int changeDiamond(int moneyExchangeTimes)
    {
        int a = 0;
        // Tiers are tested from the highest threshold down, so the first match wins. For example,
        // with changeCount1 5 and changeCount2 10, a count of 7 fails the tier 4, 3 and 2 tests
        // and returns changePrice1, while a count below 5 returns initialPrice.
        if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount4)
        {
            a = tmpDiamondConsume_.changePrice4;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount3)
        {
            a = tmpDiamondConsume_.changePrice3;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount2)
        {
            a = tmpDiamondConsume_.changePrice2;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount1)
        {
            a = tmpDiamondConsume_.changePrice1;
        }
        else
        {
            a = tmpDiamondConsume_.initialPrice;
        }
        return a;
    }

    /// <summary>
    /// 次数未超过VIP可用次数时，显示钻石和金币
    /// </summary>
    private bool ShowDiamondsGoldImage(int times)
    {
        // A count equal to the VIP limit still returns true: with a limit of 10, a count of 10
        // gives true and 11 gives false.
        if (times <= tmpVIPReward_.moneyExchangeTimes)
        {
            return true;
        }
        return false;
    }

    protected void userButtonClick()
    {
        // Both checks run locally before any server call. A failure shows a prompt, plays a
        // warning sound and returns without contacting the server.
        if (DFCGM.current.PRIVORAPlayerClub.diamond < changeDiamond(moneyExchangeTimes_))
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        if ((tmpVIPReward_.moneyExchangeTimes - moneyExchangeTimes_) <= 0)
        {
            // Below VIP level 15 the prompt offers a recharge; otherwise only a plain message is
            // shown.
            if (DFCGM.current.PRIVORAPlayerClub.vipLevel < 15)
            {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("使用次数不足！提升VIP等级增加使用点金手次数，前往充值？"));
                
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("使用次数不足！"));
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        // A single use goes through the same server path as a confirmed run, with a count of 1, so
        // no confirm board appears.
        StartCoroutine(OnButtonClick(1));

        CMM.current.playSoundEffect("Audio/getMoney");

    }

    /// <summary>
    /// 点击一次
    /// </summary>
    protected IEnumerator OnUseButton()
    {
        PRIVORAMoneyExchangeWrapper money = new PRIVORAMoneyExchangeWrapper();
        yield return StartCoroutine(money.sync());

        if (money.hasServerError)
        {
            yield break;
        }
        money.syncToMemory();

        usableTab_.text = string.Format(DFCI.DFClocalize("（今日可用 {0}/{1}）"), (tmpVIPReward_.moneyExchangeTimes - money.moneyExchangeTimes), tmpVIPReward_.moneyExchangeTimes);
        int diamond = changeDiamond(money.moneyExchangeTimes + 1);
        diamondsPrice_.text = diamond.ToString();
        goldPrice_.text = ((moneyExchange_.initMoney + DFCGM.current.PRIVORAPlayerClub.level * moneyExchange_.levelRadix) * (1 + money.moneyExchangeTimes * moneyExchange_.countRadix)).ToString();

        result_.gameObject.SetActive(true);
        float gold = 0;
        int diamondCost=0;
        diamondCost = changeDiamond(money.moneyExchangeTimes);
        gold = (moneyExchange_.initMoney + DFCGM.current.PRIVORAPlayerClub.level * moneyExchange_.levelRadix) * (1 + (money.moneyExchangeTimes - 1) * moneyExchange_.countRadix) * money.multipleNum;
        CMM.current.ui.show<PRIVORAMoneyExchangeItem>("Prefabs/UI/Currency/", contentTrans_).loadData(diamondCost,gold,money.multipleNum,true);

        if (!ShowDiamondsGoldImage(money.moneyExchangeTimes))
        {
            if (DFCGM.current.PRIVORAPlayerClub.vipLevel < 15)
            {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, "使用次数不足！提升VIP等级增加使用点金手次数，前往充值？");
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("使用次数不足！"));
            }

            CMM.current.playSoundEffect("Audio/waringEffect");
        }

        if (DFCGM.current.PRIVORAPlayerClub.diamond < changeDiamond(money.moneyExchangeTimes))
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }

        diamondsGoldImage_.gameObject.SetActive(ShowDiamondsGoldImage(money.moneyExchangeTimes));
    }

    protected void continuousButtonClick()
    {
        // Uses left today. The run covers at most ten of them, each priced from the next use
        // number; for example, 3 used and 12 left sums changeDiamond(4) through changeDiamond(13).
        int exchangeTimes = tmpVIPReward_.moneyExchangeTimes - moneyExchangeTimes_;
        int diamondCost = 0;

        if (exchangeTimes >= 10)
        {
            for (int i = 1; i <= 10; i++)
            {
               
                diamondCost += changeDiamond(moneyExchangeTimes_ + i);
            }
        }
        else
        {
            // With zero or negative uses left this loop does not run and the cost stays 0. The
            // diamond check then passes, and the no-uses branch below handles the case.
            for (int i = 1; i <= exchangeTimes; i++)
            {

                diamondCost += changeDiamond(moneyExchangeTimes_ + i);
            }
        }

        if (DFCGM.current.PRIVORAPlayerClub.diamond < diamondCost)
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, string.Format(DFCI.DFClocalize("钻石不足！需花费{0}钻石,前往充值？"), diamondCost));
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        if ((exchangeTimes - 10) <= 0)
        {
            if (exchangeTimes > 0)
            {
                // The confirm board is parented to this board's transform. That is how it later
                // finds this board to call confirmBoardClick with the same count.
                CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeConfirmBoard>("Prefabs/UI/Currency/", transform).loadData(string.Format(DFCI.DFClocalize("花费{0}钻石,购买{1}次点金手，是否继续?"), diamondCost, exchangeTimes), exchangeTimes);
            }
            else
            {
                if (DFCGM.current.PRIVORAPlayerClub.vipLevel < 15)
                {
                    CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, "使用次数不足！提升VIP等级增加使用点金手次数，前往充值？");
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("使用次数不足！"));
                }
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeConfirmBoard>("Prefabs/UI/Currency/", transform).loadData(string.Format(DFCI.DFClocalize("花费{0}钻石,购买{1}次点金手，是否继续?"), diamondCost, 10), 10);
            CMM.current.playSoundEffect("Audio/hitButton");
        }
    }
    /// <summary>
    /// Called by the confirm board with the count it was loaded with.
    /// </summary>
    public void confirmBoardClick(int exchangeTimes)
    {
        StartCoroutine(OnButtonClick(exchangeTimes));
    }
    protected IEnumerator OnButtonClick(int exchangeTimes)
    {

        PRIVORAMoneyExchangeWrapper money = new PRIVORAMoneyExchangeWrapper();
        // The requested count reaches the server through this field; a single use sends 1.
        money.continuousTen = exchangeTimes;
        yield return StartCoroutine(money.sync());

        // On a server error nothing on the board changes and the local count stays as it was.
        if (money.hasServerError)
        {
            yield break;
        }
        money.syncToMemory();

        // The server's count replaces the local one, so later prices and limit checks follow what
        // the server recorded rather than a local increment.
        moneyExchangeTimes_ = money.moneyExchangeTimes;
        usableTab_.text = string.Format(DFCI.DFClocalize("（今日可用 {0}/{1}）"), (tmpVIPReward_.moneyExchangeTimes - money.moneyExchangeTimes), tmpVIPReward_.moneyExchangeTimes);
        int diamond = changeDiamond(money.moneyExchangeTimes + 1);       
        diamondsPrice_.text = diamond.ToString();
        goldPrice_.text = ((moneyExchange_.initMoney + DFCGM.current.PRIVORAPlayerClub.level * moneyExchange_.levelRadix) * (1+ money.moneyExchangeTimes * moneyExchange_.countRadix)).ToString();

        result_.gameObject.SetActive(true);
        int total = 0;

        int exchangeTem = exchangeTimes;
        
        // Reads exchangeRecord by index up to the requested count, so it relies on the server
        // returning at least that many records.
        for (int i = 0; i < exchangeTem;)
        {
            PRIVORAMoneyExchangeItem item = CMM.current.ui.show<PRIVORAMoneyExchangeItem>("Prefabs/UI/Currency/", contentTrans_);
            PRIVORAMoneyExchangeInfo info = money.exchangeRecord[i];
           

            total += info.diamond;
            // Only the row for the last requested use gets the true flag. Each row is followed by
            // a 0.2 second pause and a scrollbar reset, so the rows appear one after another.
            if (i == (exchangeTimes - 1))
            {
                item.loadData(info.diamond, info.money, info.multipleNum,true);
            }
            else
            {
                item.loadData(info.diamond, info.money, info.multipleNum,false);
            }
            
            CMM.current.playSoundEffect("Audio/getMoney");
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInChildren<Scrollbar>().value = 0;
            i++;
        }       

        // Once the rows are shown, a daily task board among the parent's children, if there is
        // one, reloads its data.
        PRIVORATaskBoard taskBoard = transform.parent.GetComponentInChildren<PRIVORATaskBoard>();
        if (taskBoard != null)
        {
            taskBoard.getTaskDailyData();
        }

    }
}
