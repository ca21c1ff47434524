/*
 * Shows a one-time paid offer panel with a live countdown, its reward items and a buy button.
 * loadwrapper starts OneYuanGet, which asks the server for the task list and picks the first task
 * in state 2 whose config type is not 1. load then fills the price, description, item list and
 * countdown from that task's OneYuan config. Update counts the stored hours, minutes and seconds
 * down once per second and hides the panel at zero. Buying checks with the server, runs the
 * payment behind a mask board, and on success GetGoldUp11 claims the reward for taskId. taskId and
 * RechargeId must be set by a completed OneYuanGet before buying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneYuanCheerBag : MonoBehaviour
{
    [SerializeField]
    protected Button Btn_OneYuan;

    [SerializeField]
    protected Button Btn_Close;

    [SerializeField]
    protected Button Btn_Buy;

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

    [SerializeField]
    protected GameObject small;

    [SerializeField]
    protected GameObject max;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    protected ItemGroup itemGroup_;

    /// <summary>
    /// End time of the selected task; DaoJiShi compares it with serverCurrentTime, not the device
    /// clock.
    /// </summary>
    private DateTime daoqi;

    private DateTime serverCurrentTime;

    /// <summary>
    /// Remaining hours, which can exceed 23 because days are folded in; Update decrements hh, mm
    /// and ss in place.
    /// </summary>
    private int hh = 0;

    private int mm = 0;

    private int ss = 0;

    /// <summary>
    /// Set only by DaoJiShi when time remains; Update ticks only while it is true.
    /// </summary>
    private bool timeStart = false;

    /// <summary>
    /// Reset to zero, not reduced by one second, after passing a second, so any fraction over the
    /// second is dropped on each tick.
    /// </summary>
    private float elapsedAskTime_ = 0f;

    /// <summary>
    /// Copied from the OneYuan config in load; SelectPayType builds the Recharge from it, so it
    /// stays 0 until load has run.
    /// </summary>
    private int RechargeId;

    /// <summary>
    /// Sent as rewardId by both claim coroutines and used to rebuild the OneYuan config for the
    /// reward popup.
    /// </summary>
    private int taskId;

    private TaskInfo taskInfo_;

    /// <summary>
    /// Server flag read by GetGoldUp: 0 reloads the offer, any other value hides the panel.
    /// </summary>
    private int firstPayment_;

    private Recharge recharge;

    /// <summary>
    /// When true, buy() exits at once without a server call.
    /// </summary>
    private bool isExe = false;

    /// <summary>
    /// Public entry point; the panel shows nothing useful until this coroutine finishes.
    /// </summary>
    public void loadwrapper()
    {
        StartCoroutine(OneYuanGet());
    }

    /// <summary>
    /// The expanded view starts visible; the close button collapses to the small view and the offer
    /// button expands it again.
    /// </summary>
    void Start()
    {
        max.SetActive(true);
        small.SetActive(false);
        Btn_OneYuan.onClick.AddListener(Openmax);
        Btn_Close.onClick.AddListener(OpenSmall);
        Btn_Buy.onClick.AddListener(BuyClick);
    }

    private IEnumerator OneYuanGet()
    {
        getOneRmbTaskInfoWrapper wrapper = new getOneRmbTaskInfoWrapper();
        yield return StartCoroutine(wrapper.sync());

        // On a server error the panel is left as it is, with no task chosen.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // Timer texts are cleared first because DaoJiShi writes them only when the end time is
        // still ahead.
        time_small.text = "";
        time_Btn.text = "";

        bool getOne = false;
        if (wrapper.oneRmbTaskList.Length >= 1)
        {
            for (int i = 0; i < wrapper.oneRmbTaskList.Length; i++)
            {
                OneYuan oneYuans = CCEntityFactory.create<OneYuan>(wrapper.oneRmbTaskList[i].id);
                // Only the first match is used; the loop breaks after it.
                if (wrapper.oneRmbTaskList[i].state == 2 && oneYuans.type != 1)
                {
                    taskId = wrapper.oneRmbTaskList[i].id;
                    daoqi = wrapper.oneRmbTaskList[i].endTime;
                    taskInfo_ = wrapper.oneRmbTaskList[i];
                    firstPayment_ = wrapper.firstPayment;
                    serverCurrentTime = wrapper.serverCurrentTime;
                    OneYuan oneYuan = CCEntityFactory.create<OneYuan>(taskId);
                    load(oneYuan, taskInfo_);
                    Openmax();
                    getOne = true;
                    break;
                }
            }
            // If no task qualifies, both the panel and its small view are hidden.
            if (getOne == false)
            {
                Debug.Log(getOne);
                this.gameObject.SetActive(false);
                small.SetActive(false);
            }
        }
        else
        {
            // An empty task list hides the panel.
            this.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Example: 1 day 2 h 3 min 4 s left gives hh = 26, and both labels read "(26:03:04)".
    /// </summary>
    private void DaoJiShi()
    {
        if (daoqi > serverCurrentTime)
        {
            TimeSpan restTime = daoqi - serverCurrentTime;

            hh = restTime.Days * 24 + restTime.Hours;
            mm = restTime.Minutes;
            ss = restTime.Seconds;

            timeStart = true;
            time_small.text = "(" +
                hh.ToString().PadLeft(2, '0') + ":" +
                mm.ToString().PadLeft(2, '0') + ":" +
                ss.ToString().PadLeft(2, '0') + ")";

            time_Btn.text = "(" +
                hh.ToString().PadLeft(2, '0') + ":" +
                mm.ToString().PadLeft(2, '0') + ":" +
                ss.ToString().PadLeft(2, '0') + ")";
        }
    }

    private void OpenSmall()
    {
        max.SetActive(false);
        small.SetActive(true);
    }

    private void Openmax()
    {
        max.SetActive(true);
        small.SetActive(false);
    }

    private void BuyClick()
    {
        // The label holds this text only after buy() has seen payState 1; the warning stays on
        // screen for 1.5 seconds.
        if (MoneyCount.text == "已领取")
        {
            CMM.current.ui.showSingletonMessage(l.localize("已领取过奖励！"), 1.5f);

        }
        else
        {
            StartCoroutine(IsCanPay());
        }
    }

    /// <summary>
    /// A server value of 1 blocks payment and opens an error board with the returned pay code; any
    /// other value goes on to payment.
    /// </summary>
    private IEnumerator IsCanPay()
    {
        IsCanPay pay = new IsCanPay();
        yield return StartCoroutine(pay.sync());
        if (pay.hasServerError)
        {
            yield break;
        }
        pay.syncToMemory();

        if (pay.isCanPay == 1)
        {
            CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/",
                CMM.current.uiStay.gameObject.transform).setCode(pay.paycode);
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
        // The mask board holds the success and failure callbacks; on failure nothing happens.
        PaymentMaskBoard maskBoard
            = CMM.current.ui.show<PaymentMaskBoard>(transform);

        maskBoard.OnPaySuccess = OnPaySuccess;
        maskBoard.OnPayFail = OnPayFail;

        // The recharge id goes in as a string together with the config's memo and name.
        CMM.current.payment(
            recharge, recharge.id.ToString(), recharge.memo, recharge.name, ExchangeType.GoldCard, 0, 0);
    }

    private void OnPaySuccess()
    {
        StartCoroutine(GetGoldUp11());
    }

    /// <summary>
    /// Reloads the task list and takes the first task in state 2, with no type check; if none is
    /// found, taskInfo_ keeps its earlier value.
    /// </summary>
    private IEnumerator buy()
    {
        if(isExe)
        {
            yield break;
        }
        getOneRmbTaskInfoWrapper wrapper = new getOneRmbTaskInfoWrapper();
        yield return StartCoroutine(wrapper.sync());


        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();


        for (int x = 0; x < wrapper.oneRmbTaskList.Length; x++)
        {
            if (wrapper.oneRmbTaskList[x].state == 2)
            {
                taskInfo_ = wrapper.oneRmbTaskList[x];
                firstPayment_ = wrapper.firstPayment;
                break;
            }
        }
        var pay = taskInfo_.payState;
        // payState 1 marks the offer as paid, so the label is switched and the reward is claimed.
        if (taskInfo_.payState == 1)
        {
            MoneyCount.text = "已领取";
            StartCoroutine(GetGoldUp());
        }
        yield return new WaitForEndOfFrame();
    }

    private void OnPayFail()
    {
    }

    /// <summary>
    /// Borrowing runs from seconds to minutes to hours: 01:00:00 becomes 00:59:59 on the next tick,
    /// and 00:00:00 ends the countdown.
    /// </summary>
    private void Update()
    {
        if (timeStart == true)
        {
            elapsedAskTime_ += Time.deltaTime;
            if (elapsedAskTime_ > 1.0f)
            {
                elapsedAskTime_ = 0f;

                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            timeStart = false;
                            this.gameObject.SetActive(false);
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
                // Skips the label refresh on the tick that hides the panel.
                if (timeStart == true)
                {
                    time_small.text = "(" +
                        hh.ToString().PadLeft(2, '0') + ":" +
                        mm.ToString().PadLeft(2, '0') + ":" +
                        ss.ToString().PadLeft(2, '0') + ")";

                    time_Btn.text = "(" +
                        hh.ToString().PadLeft(2, '0') + ":" +
                        mm.ToString().PadLeft(2, '0') + ":" +
                        ss.ToString().PadLeft(2, '0') + ")";
                }
            }
        }
    }

    /// <summary>
    /// Clears the list, then adds one OneYuanItem per group item, waiting a frame after each one.
    /// </summary>
    private IEnumerator loadData(ItemGroup itemGroup)
    {
        UIExtend.CCRemoveAllChildren(accessoryContentTrans_);

        for (int i = 0; i < itemGroup.groupItems.Length; i++)
        {
            ItemGroupItem temp = itemGroup.groupItems[i];
            CMM.current.ui.show<OneYuanItem>(accessoryContentTrans_).loadData(temp);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Fills the panel from the config; the titles array needs at least two entries.
    /// </summary>
    private void load(OneYuan oneYuan, TaskInfo taskInfo)
    {
        MoneyCount.text = "RMB " + oneYuan.money + "元";
        introduce.text = oneYuan.introduce;
        itemGroup_ = oneYuan.itemGroup;
        RechargeId = oneYuan.RechargeId;
        // Type 1 shows the second title and any other type shows the first.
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
        // A task that is already paid is claimed at once instead of waiting for a purchase.
        if (taskInfo != null)
        {
            if (taskInfo.payState == 1)
            {
                StartCoroutine(GetGoldUp11());
            }
        }
    }

    /// <summary>
    /// Claims the reward; when firstPayment_ is 0 the offer list is fetched again, otherwise the
    /// panel is hidden, and in both cases the reward popup follows.
    /// </summary>
    private IEnumerator GetGoldUp()
    {
        getOneRmbRewardWrapper wrapper = new getOneRmbRewardWrapper();
        wrapper.rewardId = taskId;
        yield return StartCoroutine(wrapper.sync());


        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        if (firstPayment_ == 0)
        {
            StartCoroutine(OneYuanGet());
        }
        else
        {
            gameObject.SetActive(false);
        }

        OneYuan oneYuan = CCEntityFactory.create<OneYuan>(taskId);

        CMM.current.ui.show<SevenDaysItemConfirm>().loadData(oneYuan.itemGroup, 1);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Claims the reward after payment or for a task already paid, hides both views, and refreshes
    /// the tip on the LeagueMatchPage found among the parents, which must exist, before showing the
    /// reward popup.
    /// </summary>
    private IEnumerator GetGoldUp11()
    {
        getOneRmbRewardWrapper wrapper = new getOneRmbRewardWrapper();
        wrapper.rewardId = taskId;
        yield return StartCoroutine(wrapper.sync());


        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        OneYuan oneYuan = CCEntityFactory.create<OneYuan>(taskId);
        this.gameObject.SetActive(false);
        small.SetActive(false);
        LeagueMatchPage leagueMatchPage = UIExtend.CCFindInParents<LeagueMatchPage>(this);
        leagueMatchPage.refreshTip();

        CMM.current.ui.show<SevenDaysItemConfirm>().loadData(oneYuan.itemGroup, 1);
        yield return new WaitForEndOfFrame();
    }
}
