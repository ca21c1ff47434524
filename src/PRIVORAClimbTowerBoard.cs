/*
 * Runs a tower-climbing match panel in Unity. On Start it wires its buttons and scroll listener,
 * and it spins an earth transform every frame. LoadData stores the match info, starts a settlement
 * countdown, and launches two server coroutines. One fills the rank group and reward list; the
 * other passes each tower item its step data, static table data and top-club data. When the
 * countdown ends, Refresh closes the panel if the stored state is 2. Otherwise it re-fetches all
 * match items and calls LoadData again with the entry that has the same activityId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//攀登比赛面板
public class PRIVORAClimbTowerBoard : PRIVORAMaskBehaviour {
    //详细说明
    [SerializeField]
    protected Button btnRule_;
    //个人俱乐部排名
    [SerializeField]
    protected PRIVORARankHomePageGroup rankGroup_;
    //结算时间
    [SerializeField]
    protected Text countDowntText;
    //个人奖励
    [SerializeField]
    protected Button btnReward_;

    //塔内容父物体
    [SerializeField]
    protected Transform ContentTrans_;
    //buffBtn
    [SerializeField]
    protected Button btnBuff_;
    //转动的地球
    [SerializeField]
    protected Transform earth_;

    //塔滑动组件
    [SerializeField]
    protected ScrollRect scroll_;

    /*--------------数据-------------------*/

    //攀登塔item数组
    private PRIVORAClimbTowerItem[] climbTowerItems_;
    //活动信息
    private PRIVORAMatchItemInfo info_;
    //是否首次显示
    private bool isFirst = true;
    //奖励数组
    private PRIVORATowerRankReward[] rewardList_;
    //buff数组
    private int[] buffArray_;
    //所有塔的数据数组
    public PRIVORATowerInfo[] stepArray_;
    //Npc盔甲数组
    public PRIVORATowerArmorInfo[] towerArmorInfos_;

    /// <summary>
    /// OnEnable runs before Start on first activation, so isFirst stops a LoadData call while info_
    /// is null and climbTowerItems_ is not yet collected; later enables reload with the last stored
    /// info_.
    /// </summary>
    private void OnEnable() {
        if (!isFirst) {
            LoadData(info_);
        }
    }

    void Start () {
        isFirst = false;
        btnReward_.onClick.AddListener(RewardButtonClick);
        btnBuff_.onClick.AddListener(buffClick);
        btnRule_.onClick.AddListener(ruleClick);
        // Items are collected once in hierarchy order, and IELoadData maps step i to child item i,
        // so child order decides which tower shows which step.
        climbTowerItems_ = ContentTrans_.GetComponentsInChildren<PRIVORAClimbTowerItem>();
        scroll_.onValueChanged.AddListener (onValueChanged);
    }
    public void onValueChanged (Vector2 position)
    {
        // Set on every scroll event and never cleared in this class.
        DFCGM.current.PRIVORAPlayerClub.ScrollMove = true;
    }
    // Update is called once per frame
    void Update () {
        EarthRotate();
    }
    //地球转动
    private void EarthRotate()
    {
        // Turns around the negative z-axis at 300 degrees per second regardless of frame rate; at
        // 60 fps each frame turns about 5 degrees.
        earth_.Rotate(Vector3.back * Time.deltaTime * 300);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="info"></param>
    public void LoadData(PRIVORAMatchItemInfo info)
    {
        info_ = info;
        //结算时间数据处理
        int seconds = (int)(info_.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
        if (seconds > 0) {
            string th = info_.timerName + " ";
            CountDown(countDowntText, th, seconds, delegate(object param) {
                Refresh();
            });
        }
        //加载服数据排行数据
        StartCoroutine(LoadRankData());
        //塔数据
        StartCoroutine(IELoadData());
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Refresh () {
        // The state is read from the stored info, which only changes through LoadData.
        if (info_.state == 2) 
        {
            //活动结束
            UIDFCExtend.PRIVORAClose(transform, true);
            return;
        }
        //刷新塔数据
        StartCoroutine (RefreshData());
    }

    /// <summary>
    /// 刷新活动数据
    /// </summary>
    /// <returns></returns>
    IEnumerator RefreshData()
    {
        var request = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(request.sync());
        // On a server error nothing is updated and the panel keeps its old data and no new
        // countdown.
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        (PRIVORASingleton<PRIVORAGlobalVariable>.current).SetSysDiskActiveHotsPotData(request.matchItems);
        int length = request.matchItems.Length;
        for (int i = 0; i < length; i++)
        {
            //判断是否为同一活动
            if (request.matchItems[i].activityId == info_.activityId)
            {
                LoadData(request.matchItems[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 加载塔数据
    /// </summary>
    /// <returns></returns>
    IEnumerator IELoadData()
    {
        var request = new PRIVORATowerStepInfoWrapper();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();
        //记录数据
        buffArray_ = request.buffArray;
        towerArmorInfos_ = request.armorArray;
        stepArray_ = request.stepArray;
        // The buff and armor arrays are already stored, but with no step data the tower items keep
        // their previous contents.
        if (request.stepArray == null)
        {
            yield break;
        }

        int stepLength = request.stepArray.Length;
        int towerLength = request.towerStepArray.Length;

        //用户当前所在塔的数据
        PRIVORATowerInfo currInfo = null;
        //上一层塔的数据
        PRIVORATowerInfo preInfo = null;
        int length = climbTowerItems_.Length;
        // The loop runs over UI items, not data; items beyond the step count get null info, and
        // preInfo still advances so the next item sees that null as its previous step.
        for (int i = 0; i < length; i++)
        {
            //塔数据
            PRIVORATowerInfo info = i < stepLength ? request.stepArray[i] : null;
            //塔静态数据
            PRIVORATowerData staticData = null;
            // Static table data is only created for a positive tableStepId; if several steps have
            // currentStep 1, the last one becomes currInfo.
            if (info != null && info.tableStepId > 0)
            {
                staticData = PRIVORAEntityFactory.create<PRIVORATowerData>(info.tableStepId);
                if (info.currentStep == 1) 
                {
                    currInfo = info;
                }
            }
            //最新大佬数据
            PRIVORAFirstClubInfo firstClubInfo = i < towerLength ? request.towerStepArray[i] : null;
            //加载塔数据
            climbTowerItems_[i].LoadData(info, preInfo, staticData, firstClubInfo, info_, buffArray_, towerArmorInfos_, request.useCardArray);
            //设置上一层塔的数据
            preInfo = info;
        }
        //玩家是否进入塔一下一层，是否需要加Buff
        if (DFCGM.current.PRIVORAPlayerClub.lastStepId > 0)
        {
            // A step qualifies for a buff choice when its state is 1, its buff switch is 1 and its
            // switch state is 0. lastStepId is set to -99 before showing the board so later loads
            // do not open it again, and only the first match is shown.
            for (int i = 0; i < request.stepArray.Length; i++)
            {   
                var stepInfo = request.stepArray[i];
                if (stepInfo.state == 1 && stepInfo.buffSwitch == 1 && stepInfo.buffSwitchState == 0)
                {
                    if (DFCGM.current.PRIVORAPlayerClub.lastStepId == stepInfo.id)
                    {
                        //选择加成
                        DFCGM.current.PRIVORAPlayerClub.setLastStepId(-99);
                        CMM.current.ui.show<PRIVORATowerBuffBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(DFCI.DFClocalize("选择加成"), stepInfo.selectBuffArray, stepInfo.id, true);
                        break;
                    }
                }
            }
        }
        // Ids 11–15 move the scrollbar to 0.6 and ids 16–20 to the end; any other id leaves the
        // scroll position unchanged.
        if (currInfo != null) {
            if (currInfo.id > 10 && currInfo.id <= 15) {
                //第11到15层
                scroll_.horizontalScrollbar.value = 0.6f;
            } else if (currInfo.id > 15 && currInfo.id <= 20){
                scroll_.horizontalScrollbar.value = 1f;
            }
        }
    }
   /// <summary>
   /// 加载排行榜数据
   /// </summary>
   /// <returns></returns>
    protected IEnumerator LoadRankData()
    {
        var request = new PRIVORAGetTowerRank();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();

        // rewardList_ stays null until this request succeeds, which is what RewardButtonClick
        // tests.
        rewardList_ = request.rankRewards;
        PRIVORAHomePageRankData[] data = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORATowerRankData>(request.rankList, null, true, 12);
        rankGroup_.load(10, data, true, false);
    }

    //领奖按钮点击
    void RewardButtonClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Before rank data arrives, a 1.5 second loading message is shown instead of the board.
        if (rewardList_ != null)
        {
            PRIVORASocietyWarRewardBoard board = CMM.current.ui.show<PRIVORASocietyWarRewardBoard>("Prefabs/UI/Hotspot/SocietyWar/");
            board.Load(DFCI.DFClocalize("世界巡回赛奖励"), rewardList_);
        } 
        else 
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("获取数据中......"), 1.5f);
        }
    }
    //buff详细情况
    void buffClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The buff board opens in view mode with step id 0 and false, unlike the selection call in
        // IELoadData; buffArray_ is null until the tower request succeeds.
        CMM.current.ui.show<PRIVORATowerBuffBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(DFCI.DFClocalize("胜利加成"), buffArray_, 0, false);
    }

    void ruleClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The rule board is loaded with the tower rule type and given its localized title after it
        // is shown.
        PRIVORARuleBoard b = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        b.load(PRIVORARuleType.PRIVORATower);
        b.setTitleText(DFCI.DFClocalize("世界巡回赛说明"));
    }
}
