/*
 * Shows the reward confirmation panel for a finished daily task. loadData creates one
 * CommonConfirmAccessory per reward item and records where the money, diamond and energy rewards
 * sit. A click on either button runs OnConfirm, at most once every 0.5 s. OnConfirm first sets two
 * flags in the account's SysDiskData for task ids 21 and 24. It then plays IEFX, which flies an
 * icon from each reward toward its HUD bar, and finally getDate refreshes the TaskBoard and
 * destroys the panel. loadData must run before a click, because OnConfirm just destroys the panel
 * when taskDaily_ is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TaskDailyItemConfirm : CCMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button confirmBgButton_;
    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    /// <summary>
    /// Set by loadData; while it is null, a confirm only destroys the panel and saves nothing.
    /// </summary>
    protected AsyncTaskDaily taskDaily_;
    /// <summary>
    /// Time.time of the last accepted click, compared in confirmClick.
    /// </summary>
    float tempTime_;

    ZuanshiFx   zuanshiFx_;
    TiLiFx      tiliFx_;
    JinBiFx     jinbiFx_;

    private void Awake()
    {
        CMM.current.playSoundEffect ("Audio/commonAward");
        confirmButton_.onClick.AddListener (confirmClick);
        confirmBgButton_.onClick.AddListener (confirmClick);
    }

    /// <summary>
    /// Slots are indexed 0 money, 1 diamond, 2 energy; isFx marks which animations IEFX plays, and
    /// position holds the accessory's effect position. If two items share a type, the later item's
    /// position wins.
    /// </summary>
    private Vector3[] position = new Vector3[3];
    private bool[] isFx = new bool[3];

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="taskDaily"></param>
    /// <returns></returns>
    public IEnumerator loadData(AsyncTaskDaily taskDaily)
    {
        taskDaily_ = taskDaily;

        // Each accessory is loaded before the next one is created, because the coroutine waits on
        // each loadData in turn.
        for (int itmIdx = 0, itmMaxCnt = taskDaily.taskDailyTabs.itemGroup.groupItems.Length; itmIdx < itmMaxCnt; ++itmIdx)
        {
            ItemGroupItem item = taskDaily.taskDailyTabs.itemGroup.groupItems[itmIdx];
            var cet = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);
            if (item.type == ClassType.Money)
            {
                position[0] = cet.loadFxPodition();
                isFx[0] = true;
            }
            else if (item.type == ClassType.Diamond)
            {
                position[1] = cet.loadFxPodition();
                isFx[1] = true;
            }
            else if (item.type == ClassType.Energy)
            {
                position[2] = cet.loadFxPodition();
                isFx[2] = true;
            }

            //把当前这条item传到CommonConfirmAccessory的loadData里面
            yield return StartCoroutine(cet.loadData(item));
        }
    }

    /// <summary>
    /// confirm按钮点击事件
    /// </summary>
    protected void confirmClick()
    {
        // Drops clicks within 0.5 s of the last accepted one; with the last at 3.2 s, a click at
        // 3.6 s is ignored and one at 3.7 s passes.
        if (Time.time - tempTime_ < 0.5f)
        {
            return;
        }

        tempTime_ = Time.time;

        StartCoroutine(OnConfirm());
    }

    /// <summary>
    /// Keeps a second OnConfirm from running while the first is still animating, which the 0.5 s
    /// throttle alone does not cover once the flights last longer.
    /// </summary>
    bool b_isClicked = false;

    /// <summary>
    /// 确认
    /// </summary>
    /// <returns></returns>
    protected IEnumerator OnConfirm()
    {
        if (taskDaily_ == null)
        {
            DestroyImmediate(transform.gameObject);
            yield break;
        }
        if(b_isClicked)
        {
            yield break;
        }
        b_isClicked = true;
        // The key joins channel, area and account ids, so each account on each area has its own
        // SysDiskData.
        string str = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}";
        var sysData = DiskDataFactory.createFromDisk<SysDiskData>(str + "_SysDiskData");
        // With no saved data yet, defaults are used so that the flags can still be set and saved.
        if (sysData == null)
        {
            sysData = new SysDiskData();
        }

        // Flags only move from 0 to 1, and only for task ids 21 and 24; the data is saved even
        // when neither flag changes.
        if (sysData.flagOfTaskDailyArea == 0 && taskDaily_.taskId == 21)
            sysData.flagOfTaskDailyArea = 1;
        if (sysData.flagOfTaskDailyGolden == 0 && taskDaily_.taskId == 24)
            sysData.flagOfTaskDailyGolden = 1;
        sysData.saveResponse(str);


        {
            // The animations finish before getDate, which destroys this object and with it any
            // coroutine still running on it.
            yield return StartCoroutine(IEFX());

            yield return StartCoroutine(getDate());

            yield break;
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator getDate()
    {
        //刷新
        TaskBoard tb = transform.parent.GetComponentInChildren<TaskBoard>();
        // Looks for the board among the parent's children; if none is found, the refresh is
        // skipped and the panel still closes.
        if (tb != null)
        {
            tb.getTaskDailyData(true);
        }

        b_isClicked = false;
        DestroyImmediate(transform.gameObject);
        yield return new WaitForFixedUpdate();
  }

    /// <summary>
    /// 获取奖励动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEFX()
    {
        yield return new WaitForFixedUpdate();
        CMM.current.playSoundEffect("Audio/receiveItems");
        if (isFx[0])
        {
            CMM.current.playSoundEffect("Audio/getMoney");
            jinbiFx_ = CMM.current.ui.show<JinBiFx>(transform);
            jinbiFx_.gameObject.transform.localPosition = position[0];
            // 1 s stays the duration only when the icon is missing, and in that case the effect is
            // left where it spawned.
            float time = 1.0f;
            Vector3 JBPos = jinbiFx_.transform.position;
            Transform iconTrans = GameObject.Find("MoneyBar").transform.Find("Icon");
            if (iconTrans != null)
            {
                Vector3 bar = iconTrans.transform.position;
                Vector3 JBDir = bar - JBPos;
                float dis = Vector3.Distance(JBPos, bar);
            
                // Flight time is distance times 1/15 with a floor of 0.08 s; a distance of 6 gives
                // 0.4 s, and 0.6 gives 0.04, raised to 0.08.
                float Ratio = 1f / 15f;
                time = Ratio * dis;
                time = Mathf.Max(0.08f, time);

                float alreadyTime = 0;
                // Moves in a straight line by the elapsed fraction of the time; elapsed time grows
                // by GM.current.deltaTime per fixed step, and once it passes time the effect is
                // destroyed.
                while (alreadyTime <= time)
                {
                    jinbiFx_.transform.position = JBPos + (alreadyTime / time) * JBDir;

                    yield return new WaitForFixedUpdate();
                    alreadyTime += GM.current.deltaTime;
                }
                Destroy(jinbiFx_.gameObject);
                JBDir = default(Vector3);
            }
            JBPos = default(Vector3);
        }
        // Same flight as for money, aimed at the DiamondBar icon; the flights run one after
        // another, not together.
        if (this.isFx[1])
        {
            CMM.current.playSoundEffect("Audio/getDiamond");
            zuanshiFx_ = CMM.current.ui.show<ZuanshiFx>(transform);
            zuanshiFx_.gameObject.transform.localPosition = position[1];
            float time = 1.0f;
            Vector3 JBPos = zuanshiFx_.transform.position;
            Transform iconTrans = GameObject.Find("DiamondBar").transform.Find("Icon");
            if (iconTrans != null)
            {
                Vector3 bar = iconTrans.transform.position;
                Vector3 JBDir = bar - JBPos;
                float dis = Vector3.Distance(JBPos, bar);

                float Ratio = 1f / 15f;
                time = Ratio * dis;
                time = Mathf.Max(0.08f, time);

                float alreadyTime = 0;
                while (alreadyTime <= time)
                {
                    zuanshiFx_.transform.position = JBPos + (alreadyTime / time) * JBDir;

                    yield return new WaitForFixedUpdate();
                    alreadyTime += GM.current.deltaTime;
                }
                Destroy(zuanshiFx_.gameObject);
                JBDir = default(Vector3);
            }
            JBPos = default(Vector3);
        }
        // Same flight again for energy, aimed at the EnergyBar icon.
        if (this.isFx[2])
        {
            CMM.current.playSoundEffect("Audio/getEnergy");
            tiliFx_ = CMM.current.ui.show<TiLiFx>(transform);
            tiliFx_.gameObject.transform.localPosition = position[2];
            float time = 1.0f;
            Vector3 JBPos = tiliFx_.transform.position;
            Transform iconTrans = GameObject.Find("EnergyBar").transform.Find("Icon");
            if (iconTrans != null)
            {
                Vector3 bar = iconTrans.transform.position;
                Vector3 JBDir = bar - JBPos;
                float dis = Vector3.Distance(JBPos, bar);
            
                float Ratio = 1f / 15f;
                time = Ratio * dis;
                time = Mathf.Max(0.08f, time);

                float alreadyTime = 0;
                while (alreadyTime <= time)
                {
                    tiliFx_.transform.position = JBPos + (alreadyTime / time) * JBDir;

                    yield return new WaitForFixedUpdate();
                    alreadyTime += GM.current.deltaTime;
                }
                Destroy(tiliFx_.gameObject);
                JBDir = default(Vector3);
            }
            JBPos = default(Vector3);
        }
    }
}
