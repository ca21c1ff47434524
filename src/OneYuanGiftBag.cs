/*
 * Shows a one-yuan gift offer as either a full panel (max) or a collapsed strip (small), and runs
 * its purchase and reward claim. loadwrapper starts OneYuanGet, which fetches the task list from
 * the server and picks the first task with state 2 whose OneYuan entry has type 1. It then fills
 * the UI through load and starts the countdown that Update ticks down once per second. The Buy
 * button asks the server whether payment is allowed, then opens a payment mask and starts payment.
 * Success leads to GetGoldUp11, which claims the reward, hides the panel and shows a confirm
 * dialog. taskId, RechargeId, daoqi and serverCurrentTime are set during loading and read by every
 * later step, so buying depends on load having run first.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneYuanGiftBag : MonoBehaviour
{
    [SerializeField]
    protected Button Btn_OneYuan;
    [SerializeField]
    protected Button Btn_Close;
    [SerializeField]
    protected Button Btn_Buy;

    /// <summary>
    /// Needs at least two entries: index 1 is shown for offers of type 1 and index 0 for any other
    /// type.
    /// </summary>
    [SerializeField]
    protected GameObject[] titles;
  
  
    [SerializeField]
    protected Text time_small;

    [SerializeField]
    protected Text time_Btn;


    [SerializeField]
    protected Text MoneyCount;

    [SerializeField]
    protected Text introduce;

    /// <summary>
    /// small and max are alternate views, and Openmax and OpenSmall keep exactly one of them
    /// active.
    /// </summary>
    [SerializeField]
    protected GameObject small;
    [SerializeField]
    protected GameObject max;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;  // 配件行的内容界面

    protected ItemGroup itemGroup_;
    DateTime daoqi;
    DateTime serverCurrentTime;
    /// <summary>
    /// hh, mm and ss hold the remaining time; DaoJiShi seeds them and Update decrements them.
    /// </summary>
    int hh;
    int mm;
    int ss;
    bool timeStart = false;
    /// <summary>
    /// Seconds gathered since the last countdown tick; it is reset to zero on each tick.
    /// </summary>
    float elapsedAskTime_;
    /// <summary>
    /// Set by load from the offer config and used by SelectPayType to build the Recharge entity; it
    /// stays 0 until load runs.
    /// </summary>
    int RechargeId;
    /// <summary>
    /// Id of the selected task, sent as rewardId when claiming and used to look up the reward item
    /// group.
    /// </summary>
    int taskId;
    TaskInfo taskInfo_;
    int firstPayment_;
    Recharge recharge;
    bool isExe;

    /// <summary>
    /// Start only sets up the views and buttons, so the offer data appears only after this is
    /// called.
    /// </summary>
    public void loadwrapper()
    {

        StartCoroutine(OneYuanGet());
    }
    void Start()
    {
        max.SetActive(true);
        small.SetActive(false);
        Btn_OneYuan.onClick.AddListener(Openmax);
        Btn_Close.onClick.AddListener(OpenSmall);
        Btn_Buy.onClick.AddListener(BuyClick);
     
      
    }
    IEnumerator OneYuanGet()
    {
        var task = new getOneRmbTaskInfoWrapper();
    
        yield return StartCoroutine(task.sync());
        if (task.hasServerError)
        {
            yield break;
        }
        task.syncToMemory();
        time_small.text = "";
        time_Btn.text = "";
       
        bool isfind = false;
        // An empty task list hides the whole object, with no panel or countdown.
        if (task.oneRmbTaskList.Length >= 1)
        {
            for (int i = 0; i < task.oneRmbTaskList.Length; i++)
            {
                OneYuan oneYuan = CCEntityFactory.create<OneYuan>(task.oneRmbTaskList[i].id);
               

                // Only the first match is used: break stops the scan, and a list with no type-1
                // task in state 2 falls through to the hide branch below.
                if (task.oneRmbTaskList[i].state ==2  && oneYuan.type == 1)

                {
                    taskId = task.oneRmbTaskList[i].id;
                    daoqi = task.oneRmbTaskList[i].endTime;
                    taskInfo_ = task.oneRmbTaskList[i];
                    firstPayment_= task.firstPayment;
                    serverCurrentTime = task.serverCurrentTime;
                    OneYuan oneYuan1 = CCEntityFactory.create<OneYuan>(taskId);
                    load(oneYuan1,taskInfo_);
                   Openmax();
                    isfind = true;
                    break;
                }
             
              
            }
            if (!isfind)
            {
                Debug.Log(isfind);
               
             
             gameObject.SetActive(false);
                small.SetActive(false);
            }
           
        }
        else
        {
            gameObject.SetActive(false);
        }

        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Seeds hh/mm/ss from the gap between the end time and the server time. With 1 day 2:03:04
    /// left, hh is 26, so whole days are counted as hours in the display and the countdown. When
    /// the end time has passed, timeStart stays false and the texts stay empty.
    /// </summary>
    void DaoJiShi()
    {
        if (daoqi > serverCurrentTime)//大于当前时间
        {
            TimeSpan ts = daoqi - serverCurrentTime;
            hh = (int)ts.TotalHours;
            mm = ts.Minutes;
            ss = ts.Seconds;
            timeStart = true;

            // PadLeft only pads hours to at least two digits, so 26 hours, 3 minutes and 4 seconds
            // shows as "(26:03:04)".
            time_small.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
            time_Btn.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
        }
    }
    void OpenSmall()
    {
        max.SetActive(false);
        small.SetActive(true);
    }
    void Openmax()
    {
        max.SetActive(true);
        small.SetActive(false);
    }
    void BuyClick()
    {
        // The price label doubles as the claimed flag: buy replaces it with "已领取", otherwise it
        // holds the price text written by load.
        if (MoneyCount.text == "已领取")
        {
            CMM.current.ui.showSingletonMessage(l.localize("已领取过奖励！"), 1.5f);
            return;
        }
        StartCoroutine(IsCanPay());
    }
    IEnumerator IsCanPay()
    {
        var ip = new IsCanPay();
        yield return this.StartCoroutine(ip.sync());
        if (ip.hasServerError)
        {
            yield break;
        }
        ip.syncToMemory();
       // When isCanPay is 1, an error board built from ip.paycode is shown in place of payment;
       // any other value continues to SelectPayType.
       if (ip.isCanPay == 1)
            {

              CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/", CMM.current.uiStay.gameObject.transform).setCode(ip.paycode);

            }

        else
        {
            SelectPayType();
        }

    }
    protected void SelectPayType()
    {
        recharge = CCEntityFactory.create<Recharge>(RechargeId);
        OnPay();
    }
    private void OnPay()
    {
        //可能会挂单，需要等待回调
        PaymentMaskBoard board = CMM.current.ui.show<PaymentMaskBoard>(transform);
        // The callbacks are attached before the payment call so the board can report the result;
        // success goes on to claim the reward through GetGoldUp11.
        board.OnPaySuccess = OnPaySuccess;
        board.OnPayFail = OnPayFail;
        CMM.current.payment(recharge, recharge.id.ToString(), recharge.memo, recharge.name, ExchangeType.GoldCard, 0, 0);
    }
    private void OnPaySuccess()
    {
        StartCoroutine(GetGoldUp11());
    }
    IEnumerator buy()
    {
        if (isExe)
            yield break;
       


            var task = new getOneRmbTaskInfoWrapper();
            yield return StartCoroutine(task.sync());
            if (task.hasServerError)
            {
                yield break;
            }
            task.syncToMemory();
            for (int i = 0; i < task.oneRmbTaskList.Length; i++)
            {
                // Unlike OneYuanGet, this takes the first task in state 2 without checking the
                // config type; if none matches, taskInfo_ keeps the value set earlier.
                if (task.oneRmbTaskList[i].state == 2)
                {
                    taskInfo_ = task.oneRmbTaskList[i];
                    firstPayment_=task.firstPayment;
                    break;
                }

            }
            if (taskInfo_.payState == 1)//已经购买过
            {
                MoneyCount.text = "已领取";
                StartCoroutine(GetGoldUp());
            }
            yield return new WaitForEndOfFrame();
        
    }
    private void OnPayFail()
    {

    }

   
   
    void Update()
    {
        if(timeStart)
        {
            // Frame time adds up until it passes one second. The leftover is dropped on reset, so
            // each tick lasts slightly more than a second.
            elapsedAskTime_ += Time.deltaTime;
            
                {
                    if (elapsedAskTime_ > 1.0f)
                    {
                        elapsedAskTime_ = 0;
                        // Borrows through the units, so 01:00:00 becomes 00:59:59 and 00:01:00
                        // becomes 00:00:59. At 00:00:00 the next tick stops the timer and hides
                        // the panel.
                        if (ss <= 0)
                        {
                            if (mm <= 0)
                            {
                                if (hh <= 0)
                                {
                                     timeStart = false; ;
                                    gameObject.SetActive(false);
                                    small.gameObject.SetActive(false);
                                
                            }
                                else
                                {
                                    hh--;
                                    mm = 59;
                                ss = 59;
                            }
                        }
                            else
                            {
                                mm--;
                                ss = 59;
                            }
                        }
                        else
                        {
                            ss--;
                        }
                    // Once the timer stops at zero, the labels are left as last written.
                    if (timeStart)
                    {
                        time_small.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
                        time_Btn.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
                    }
                    }
                }
        
        }
    }
    IEnumerator loadData(ItemGroup itemGroup)
    {
        // Old rows are removed first so that reloading does not duplicate the reward list.
        UIExtend.CCRemoveAllChildren(accessoryContentTrans_);
        for (int i = 0; i < itemGroup.groupItems.Length; i++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[i];
            CMM.current.ui.show<OneYuanItem>(accessoryContentTrans_).loadData(itemGroupItem);

            // Adds one reward row per frame, spreading the UI creation across frames.
            yield return new WaitForEndOfFrame();
        }




    }
    void load(OneYuan oneYuan, TaskInfo taskInfo)
    {

        MoneyCount.text = "RMB "+oneYuan.money + "元";
        introduce.text = oneYuan.introduce;
        itemGroup_ = oneYuan.itemGroup;
        RechargeId = oneYuan.RechargeId;
        if (oneYuan.type == 1)
        {
            titles[0].SetActive(false);
            titles[1].SetActive(true);
        }
        else
        {
            titles[0].SetActive(true);
            titles[1].SetActive(false);
        }
        DaoJiShi();
        StartCoroutine(loadData(itemGroup_));
        // An offer that is already paid is claimed at once through GetGoldUp11, which also hides
        // the panel.
        if (taskInfo!=null)
        {
            if (taskInfo.payState == 1)//已经购买过
            {
                StartCoroutine(GetGoldUp11());
            }
            
        }
        
    }
    IEnumerator GetGoldUp()
    {
        var request = new getOneRmbRewardWrapper();
        request.rewardId = taskId;
        yield return this.StartCoroutine(request.sync());
        if (request.hasServerError)
        {

            yield break;
        }
        request.syncToMemory();
      
         // When firstPayment_ is 0, the task list is fetched again to show the next offer;
         // otherwise the panel closes.
         if (firstPayment_ == 0)//第一次付钱弹一元界面
            {
                StartCoroutine(OneYuanGet());
            }
            else //领取过 购买后关闭界面
            {
                gameObject.SetActive(false);
            }

        OneYuan oneYuan = CCEntityFactory.create<OneYuan>(taskId);


        // The confirm dialog lists the item group of the taskId config, not the server's response.
        CMM.current.ui.show<SevenDaysItemConfirm>().loadData(oneYuan.itemGroup, 1);

        yield return new WaitForEndOfFrame();
    }
   
    IEnumerator GetGoldUp11()
    {
        var request = new getOneRmbRewardWrapper();
        request.rewardId = taskId;
        yield return this.StartCoroutine(request.sync());
        if (request.hasServerError)
        {

            yield break;
        }
        request.syncToMemory();
        OneYuan oneYuan = CCEntityFactory.create<OneYuan>(taskId);
        // The panel hides before the tip refresh, which calls refreshTip on the nearest
        // LeagueMatchPage found among this object's parents.
        gameObject.SetActive(false);
        small.SetActive(false);
        //关闭提示
        UIExtend.CCFindInParents<LeagueMatchPage>(this).refreshTip();
        CMM.current.ui.show<SevenDaysItemConfirm>().loadData(oneYuan.itemGroup, 1);

        yield return new WaitForEndOfFrame();
    }

}
