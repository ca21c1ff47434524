/*
 * Runs the gold exchange panel. Start waits for the player club, reads today's used count from the
 * server and fills in three labels: uses left, the gold for the next use and the diamond cost of
 * the next use. A single use buys one exchange at once. The batch button prices up to ten uses and
 * opens a MoneyExchangeConfirmBoard, which calls confirmBoardClick with the chosen count.
 * OnButtonClick sends the request and adopts the server's count into moneyExchangeTimes_. It then
 * refreshes the labels, lists one result item per exchange and refreshes the sibling TaskBoard.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MoneyExchangeBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text usableTab_;

    [SerializeField]
    protected Text goldPrice_;
    
    [SerializeField]
    protected Text diamondsPrice_;

    [SerializeField]
    protected Button useButton_;//点金按钮

    [SerializeField]
    protected Button continuousButton_;//点金按钮
    
    [SerializeField]
    protected RectTransform result_;//结果Panle

    [SerializeField]
    protected Text resultGoldPrice_;//结果点金价格

    [SerializeField]
    protected Text resultDiamondsPrice_;//结果钻石价格

    [SerializeField]
    protected RectTransform diamondsGoldImage_;

    [SerializeField]
    protected RectTransform contentTrans_;

    /// <summary>
    /// Diamond price tiers: the DiamondConsume row with id 4.
    /// </summary>
    private DiamondConsume tmpDiamondConsume_;

    /// <summary>
    /// Row for the player's VIP level; its moneyExchangeTimes is the daily use limit.
    /// </summary>
    private VIPReward tmpVIPReward_;

    private MoneyExchange moneyExchange_;

    private AsyncTaskDaily[] asyncTaskDailys_;

    /// <summary>
    /// Uses spent today. Prices for the next use are read at this value + 1.
    /// </summary>
    private int moneyExchangeTimes_;//已使用点金次数

    IEnumerator Start()
    {
        // Polls each frame, because every later step reads playerClub.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        GetMoneyExchangeNumbers moneyExchangeNumbers = new GetMoneyExchangeNumbers();
        yield return StartCoroutine(moneyExchangeNumbers.sync());
        // On a server error the coroutine ends before the listeners are added, so both buttons
        // stay inert.
        if (moneyExchangeNumbers.hasServerError)
        {
            yield break;
        }
        moneyExchangeNumbers.syncToMemory();

        moneyExchangeTimes_ = moneyExchangeNumbers.moneyExchangeTimes;

        DiamondConsume[] diamondConsumes = CCEntityFactory.createBySource<DiamondConsume>();

        var moneyExchange = CCEntityFactory.create<MoneyExchange>(1);
        moneyExchange_ = moneyExchange;

        var vipReward = CCEntityFactory.create<VIPReward>(GM.current.playerClub.vipLevel);
        tmpVIPReward_ = vipReward;

        DiamondConsume diamondConsume = diamondConsumes.FirstOrDefault(a => a.id == 4);//点金手的钻石
        tmpDiamondConsume_ = diamondConsume;

        usableTab_.text = string.Format(l.localize("（今日可用 {0}/{1}）"), vipReward.moneyExchangeTimes - moneyExchangeTimes_, vipReward.moneyExchangeTimes);
        // The gold grows linearly with uses spent. For example, initMoney 1000, level 10,
        // levelRadix 50, countRadix 1 and 2 uses gives (1000 + 500) * (1 + 2) = 4500.
        goldPrice_.text = (((moneyExchange.initMoney + GM.current.playerClub.level * moneyExchange.levelRadix) * (1 + moneyExchangeTimes_ * moneyExchange.countRadix))).ToString();
        diamondsPrice_.text = changeDiamond(moneyExchangeTimes_+1).ToString();//点金一次的钻石价值

        useButton_.onClick.AddListener(userButtonClick);
        continuousButton_.onClick.AddListener(continuousButtonClick);
        // Listeners are attached only here, after every cached row is set, so no handler can run
        // before those rows are filled.
        diamondsGoldImage_.gameObject.SetActive(ShowDiamondsGoldImage(moneyExchangeTimes_));
    }

    /// <summary>
    /// Tests the thresholds from changeCount4 down, and the first one reached sets the price. For
    /// example, with changeCount1 5 and changeCount2 10, a count of 7 gives changePrice1, and any
    /// count below changeCount1 gives initialPrice.
    /// </summary>
    private int changeDiamond(int moneyExchangeTimes)
    {
        int price = 0;
        if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount4)
        {
            price = tmpDiamondConsume_.changePrice4;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount3)
        {
            price = tmpDiamondConsume_.changePrice3;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount2)
        {
            price = tmpDiamondConsume_.changePrice2;
        }
        else if (moneyExchangeTimes >= tmpDiamondConsume_.changeCount1)
        {
            price = tmpDiamondConsume_.changePrice1;
        }
        else
        {
            price = tmpDiamondConsume_.initialPrice;
        }
        return price;
    }

    private bool ShowDiamondsGoldImage(int times)
    {
        // The test is inclusive, so the image still shows when times equals the limit exactly.
        if (times <= tmpVIPReward_.moneyExchangeTimes)
        {
            return true;
        }
        return false;
    }

    protected void userButtonClick()
    {
        // The diamond check runs before the uses check, so a player short on both sees only the
        // top-up prompt.
        if(GM.current.playerClub.diamond < changeDiamond(moneyExchangeTimes_))
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        if ((tmpVIPReward_.moneyExchangeTimes-moneyExchangeTimes_) <= 0)
        {
            // Below VIP 15 the prompt offers a top-up; at 15 or higher only a short message
            // appears.
            if(GM.current.playerClub.vipLevel < 15)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "使用次数不足！提升VIP等级增加使用点金手次数，前往充值？");
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("使用次数不足！"), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        StartCoroutine(OnButtonClick(1));
        CMM.current.playSoundEffect("Audio/getMoney");
    }

    protected IEnumerator OnUseButton()
    {
        var wrapper = new MoneyExchangeWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        usableTab_.text = string.Format(l.localize("（今日可用 {0}/{1}）"), tmpVIPReward_.moneyExchangeTimes - wrapper.moneyExchangeTimes, tmpVIPReward_.moneyExchangeTimes);
        int changeDiamondNumbers = changeDiamond(wrapper.moneyExchangeTimes + 1);
        diamondsPrice_.text = changeDiamondNumbers.ToString();
        goldPrice_.text = (((moneyExchange_.initMoney + GM.current.playerClub.level * moneyExchange_.levelRadix) * (1 + wrapper.moneyExchangeTimes * moneyExchange_.countRadix))).ToString();

        result_.gameObject.SetActive(true);
        float resultGold = 0;
        int resultDiamond = 0;
        resultDiamond = changeDiamond(wrapper.moneyExchangeTimes);
        resultGold = ((moneyExchange_.initMoney + GM.current.playerClub.level * moneyExchange_.levelRadix) * (1+(wrapper.moneyExchangeTimes-1) * moneyExchange_.countRadix)) * wrapper.multipleNum;
        var moneyExchangeItem = CMM.current.ui.show<MoneyExchangeItem>(contentTrans_);
        moneyExchangeItem.loadData(resultDiamond, resultGold, wrapper.multipleNum, true);
        if(!ShowDiamondsGoldImage(wrapper.moneyExchangeTimes))
        {
            if (GM.current.playerClub.vipLevel < 15)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "使用次数不足！提升VIP等级增加使用点金手次数，前往充值？");
            }
            else
            {
                CMM.current.ui.showSingletonMessage(l.localize("使用次数不足！"), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        if(GM.current.playerClub.diamond < changeDiamond(wrapper.moneyExchangeTimes))
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        diamondsGoldImage_.gameObject.SetActive(ShowDiamondsGoldImage(wrapper.moneyExchangeTimes));
    }

    protected void continuousButtonClick()
    {
        // Can be zero or negative when the limit is used up.
        int usableTab = tmpVIPReward_.moneyExchangeTimes - moneyExchangeTimes_;
        int changeDiamondNum = 0;      
        
        // Sums each next use at its own tier. For example, with 3 used and a limit of 20,
        // usableTab is 17 and the cost is changeDiamond(4) through changeDiamond(13).
        if (usableTab >= 10)
        {
            for (int i = 1; i <= 10; i++)
            {
                changeDiamondNum += changeDiamond(moneyExchangeTimes_ + i);
            }
        }
        else
        {
            for (int i = 1; i <= usableTab; i++)
            {
                changeDiamondNum += changeDiamond(moneyExchangeTimes_ + i);
            }
        }
        // When usableTab is 0 or less, no loop runs and the sum stays 0, so control moves on to
        // the no-uses branch below.
        if (GM.current.playerClub.diamond < changeDiamondNum)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, string.Format(l.localize("钻石不足！需花费{0}钻石,前往充值？"), changeDiamondNum));
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // With 1 to 10 uses left, the dialog offers exactly that many; with more than 10 it offers
        // 10.
        if ((usableTab - 10) <= 0)
        {
            if (usableTab > 0)
            {
                CMM.current.ui.show<MoneyExchangeConfirmBoard>(transform).loadData(string.Format(l.localize("花费{0}钻石,购买{1}次点金手，是否继续?"), changeDiamondNum, usableTab), usableTab);
            }
            else
            {
                if(GM.current.playerClub.vipLevel <15)
                {
                    CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "使用次数不足！提升VIP等级增加使用点金手次数，前往充值？");
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(l.localize("使用次数不足！"), 1.5f);
                }
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }
        else
        {
            CMM.current.ui.show<MoneyExchangeConfirmBoard>(transform).loadData(string.Format(l.localize("花费{0}钻石,购买{1}次点金手，是否继续?"), changeDiamondNum, 10), 10);
            CMM.current.playSoundEffect("Audio/hitButton");
        }
    }

    /// <summary>
    /// Entry point for MoneyExchangeConfirmBoard once the player accepts a batch.
    /// </summary>
    public void confirmBoardClick(int exchangeTimes)
    {
        StartCoroutine(OnButtonClick(exchangeTimes));
    }

    protected IEnumerator OnButtonClick(int exchangeTimes)
    {
        var wrapper = new MoneyExchangeWrapper();
        // The count to buy travels in continuousTen.
        wrapper.continuousTen = exchangeTimes;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // The server's count replaces the local one, so later pricing follows what was actually
        // recorded.
        moneyExchangeTimes_ = wrapper.moneyExchangeTimes;
        usableTab_.text = string.Format(l.localize("（今日可用 {0}/{1}）"), tmpVIPReward_.moneyExchangeTimes - wrapper.moneyExchangeTimes, tmpVIPReward_.moneyExchangeTimes);
        int changeDiamondNumbers = changeDiamond(wrapper.moneyExchangeTimes+1);
        diamondsPrice_.text = changeDiamondNumbers.ToString();
        goldPrice_.text = (((moneyExchange_.initMoney + GM.current.playerClub.level * moneyExchange_.levelRadix) * (1 + wrapper.moneyExchangeTimes * moneyExchange_.countRadix))).ToString();
        result_.gameObject.SetActive(true);

        //result
        int allDiamond = 0;
        // Reads one exchangeRecord entry per exchange requested, indexed 0 to exchangeTimes - 1.
        for (int i = 0, j = exchangeTimes; i < j; i++)
        {
            var moneyExchangeItem = CMM.current.ui.show<MoneyExchangeItem>(contentTrans_);
            var singleMoneyExchange = wrapper.exchangeRecord[i];
            allDiamond += singleMoneyExchange.diamond;
            // Only the last item gets isFX, so a batch plays a single coin flight.
            if (i == (exchangeTimes - 1)) //特效
            {
                moneyExchangeItem.loadData(singleMoneyExchange.diamond, singleMoneyExchange.money, singleMoneyExchange.multipleNum, true);
            }
            else
            {
                moneyExchangeItem.loadData(singleMoneyExchange.diamond, singleMoneyExchange.money, singleMoneyExchange.multipleNum, false);
            }
            CMM.current.playSoundEffect("Audio/getMoney");
            // Items appear 0.2 s apart. After each one, the first Scrollbar among the children is
            // set to 0.
            yield return new WaitForSeconds(0.2f);
            GetComponentInChildren<Scrollbar>().value = 0;
        }
        
        // The TaskBoard is looked up under the parent, so it is found only when it shares that
        // parent; if none is found, this step is skipped.
        var taskBoard = transform.parent.GetComponentInChildren<TaskBoard>();
        if (taskBoard != null)
        {
            taskBoard.getTaskDailyData(true);
        }
    }
}
