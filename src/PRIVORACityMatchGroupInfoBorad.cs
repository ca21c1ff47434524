/*
 * Shows a city-match waiting board that fills eight group slots with clubs one at a time as they
 * arrive, then counts down and opens the qualify loading board. LoadData sets the title and total
 * reward, builds the eight slot items once, copies the club list through RefreshData (which moves
 * the player's own club to a randomly chosen slot) and starts IELoadPlayer, which reveals clubs
 * between "waiting" animations from IECountDownShow. A server push, the FixedUpdate timeout, a
 * long app pause or the IEOnPause sync can set waitStartime. That flag makes IELoadPlayer reveal
 * the remaining clubs quickly, run a three-second timer and call loadDataLoading. The push
 * listeners added in Awake are removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PRIVORACityMatchGroupInfoBorad : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Text countDownTxt;

    // 规则.
    [SerializeField]
    protected Button ruleButton_;
    /// <summary>
    /// 调整阵型Fx
    /// </summary>
    [SerializeField]
    protected GameObject lineUpButtonFx_ = null;
    // 调整阵型.
    [SerializeField]
    protected Button lineUpButton_;
    [SerializeField]
    protected PRIVORADisplayItem totalReward_;
    [SerializeField]
    protected Image reward_;

    [SerializeField]
    protected RectTransform contentTrans_;
    PRIVORACityMatchTypeInfo privoRaCityMatchInfo_;
    private PRIVORACityMatchData privoRaCityMatchData_;
    

    private PRIVORACityMatchGroupItem[] privoRaCityMatchGroupItems;
    private PRIVORACityMatchPlayerInfo[] privoRaCityMatchPlayerInfos;
    /// <summary>
    /// Set once the match is confirmed; it ends the slow reveal loop in IELoadPlayer.
    /// </summary>
    bool waitStartime;
    /// <summary>
    /// Seconds to hold each "club entered" text; IECountDownShow sets it to 2 or 0.
    /// </summary>
    float showNameTime;
    /// <summary>
    /// Handle of the running waiting animation, kept so it can be stopped before the next one
    /// starts.
    /// </summary>
    private IEnumerator AllCountDownTime_ = null;
    /// <summary>
    /// Next slot to reveal; it stays -1 until the first batch is shown.
    /// </summary>
    private int showIndex = -1;
    /// <summary>
    /// startime, times and countDowntime form FixedUpdate's whole-second timeout counter.
    /// </summary>
    bool startime;
    float times;
    int countDowntime;
    [SerializeField]
    protected GameObject countDownObj;
    /// <summary>
    /// Ticks of the final timer; it is counted down and never reset.
    /// </summary>
    int waitSocend = 3;
    /// <summary>
    /// Ensures the FixedUpdate check of the stored entry notice acts only once.
    /// </summary>
    bool isServer;
    private void Awake()
    {
        // The entry push marks the match ready, reStoreGame re-syncs with the server and the
        // player-info push rebuilds the club list.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyClubEntryQualifyMatch", onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("reStoreGame", reStoreGameData);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyCityPlayerInfo", RefreshData);
        ruleButton_.onClick.AddListener(RuleClick);
        lineUpButton_.onClick.AddListener(LineupClick);
    }
    public void LoadData(PRIVORACityMatchTypeInfo privoRaCityMatchInfo, PRIVORACityMatchData privoRaCityMatchData)
    {
        privoRaCityMatchInfo_ = privoRaCityMatchInfo;
        privoRaCityMatchData_ = privoRaCityMatchData;
        title_.text = privoRaCityMatchData_.name + "城市邀请赛";
        // The lineup glow is shown only when curCityMatchTime equals 1.
        lineUpButtonFx_.SetActive(DFCGM.current.PRIVORAPlayerClub.curCityMatchTime == 1);
        totalReward_.loadData(privoRaCityMatchInfo_.totalItem.firstGroupItem, true);
        totalReward_.Changecount();
        // Slot items are created only on the first call, or if the array size differs, so later
        // LoadData calls reuse them; contentTrans_ is cleared first.
        if (privoRaCityMatchGroupItems == null ||privoRaCityMatchGroupItems.Length!=8)
        {
            privoRaCityMatchGroupItems = new PRIVORACityMatchGroupItem[8];
            UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
            for (int i = 0; i < 8; i++)
            {
                PRIVORACityMatchGroupItem item = CMM.current.ui.show<PRIVORACityMatchGroupItem>("Prefabs/UI/CityMatch/", contentTrans_);
                privoRaCityMatchGroupItems[i] = item;
            }
        }
        // RefreshData runs before the coroutine so the club list may already exist; IELoadPlayer
        // also polls for it.
        RefreshData();
        StartCoroutine(IELoadPlayer());
    }
    /// <summary>
    /// Copies cityMatchPlayerInfos and swaps the player's club into the random slot. The slot is
    /// chosen once, so later pushes keep it in place. Example: with 8 entries, the own club at
    /// index 5 and a random pick of 2, entries 2 and 5 swap and the own club shows in slot 2.
    /// </summary>
    void RefreshData()
    {
        if (DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos != null && DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos.Length > 0 && myRandomPostion < 0)
        {
            // The integer overload of Range excludes its maximum, so 8 entries give a pick from 0
            // to 6.
            myRandomPostion = UnityEngine.Random.Range(0, DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos.Length - 1);
        }
        if (myRandomPostion >= 0)
        {
            int length = DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos.Length;
            privoRaCityMatchPlayerInfos = new PRIVORACityMatchPlayerInfo[length];
            for (int i = 0; i < length; i++)
            {
                if(DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos[i].clubId == DFCGM.current.PRIVORAPlayerClub.id)
                {
                    myOldPostion  = i;
                }
                privoRaCityMatchPlayerInfos[i] = DFCGM.current.PRIVORAPlayerClub.cityMatchPlayerInfos[i];
            }
            Swap(privoRaCityMatchPlayerInfos, myOldPostion, myRandomPostion);
        }
        
    }
    /// <summary>
    /// -1 means the slot is not chosen yet or the own club is not yet found.
    /// </summary>
    private int myRandomPostion = -1;
    private int myOldPostion = -1;
    /// <summary>
    /// Runs in three phases. Until confirmation, it shows slots 0 to myRandomPostion together, then
    /// adds one club after each 5 to 10 second wait, or waits a second and polls again when no new
    /// club is known. After confirmation it reveals the rest with 1 to 5 second waits. Finally it
    /// runs the timer.
    /// </summary>
    IEnumerator IELoadPlayer()
    {
        while (!waitStartime)
        {
            // showIndex < myRandomPostion holds only before the first batch, because showIndex
            // then becomes myRandomPostion + 1.
            if (privoRaCityMatchPlayerInfos != null && privoRaCityMatchPlayerInfos.Length > myRandomPostion && privoRaCityMatchGroupItems.Length>myRandomPostion && showIndex < myRandomPostion)
            {
                for (int i = 0; i <= myRandomPostion; i++)
                {
                    privoRaCityMatchGroupItems[i].LoadData(privoRaCityMatchPlayerInfos[i]);
                    countDownTxt.text = privoRaCityMatchPlayerInfos[i].clubName +"俱乐部进入";
                }
                CMM.current.playSoundEffect("Audio/Qualify/addStar");
                showIndex = myRandomPostion + 1;
                yield return new WaitForSecondsRealtime(1);
            }
            if (privoRaCityMatchPlayerInfos!=null&&privoRaCityMatchPlayerInfos.Length > showIndex && privoRaCityMatchGroupItems.Length > showIndex)
            {
                // Gives 5 to 10. With showName, IECountDownShow animates for this minus 2 seconds
                // and the name is then held 2 seconds.
                int showCounttime = UnityEngine.Random.Range(5, 11);
                if (AllCountDownTime_ != null)
                {
                    StopCoroutine(AllCountDownTime_);
                }
                AllCountDownTime_ = IECountDownShow(showCounttime, true);
                yield return StartCoroutine(AllCountDownTime_);
                privoRaCityMatchGroupItems[showIndex].LoadData(privoRaCityMatchPlayerInfos[showIndex]);
                countDownTxt.text = privoRaCityMatchPlayerInfos[showIndex].clubName + "俱乐部进入";
                CMM.current.playSoundEffect("Audio/Qualify/addStar");
                showIndex++;
                yield return new WaitForSecondsRealtime(showNameTime);
            }
            else
            {
                // No new club is available: IECountDownShow(1) sets showNameTime to 0 and runs one
                // one-second dot cycle before polling again.
                if (AllCountDownTime_ != null)
                {
                    StopCoroutine(AllCountDownTime_);
                }
                AllCountDownTime_ = IECountDownShow(1);
                yield return StartCoroutine(AllCountDownTime_);
            }
        }
        // If confirmation came before any reveal, showing starts from slot 0.
        if(showIndex < 0)
        {
            showIndex = 0;
        }
        for (int i = showIndex; i < privoRaCityMatchGroupItems.Length; i++)
        {
            if(privoRaCityMatchPlayerInfos != null && privoRaCityMatchPlayerInfos.Length > i)
            {
                // Gives 1 to 5; values 1 or 2 do not exceed the 2-second name hold, so no dot
                // animation plays.
                int showCounttime = UnityEngine.Random.Range(1, 6);
                if (AllCountDownTime_ != null)
                {
                    StopCoroutine(AllCountDownTime_);
                }
                AllCountDownTime_ = IECountDownShow(showCounttime, true);
                yield return StartCoroutine(AllCountDownTime_);
                privoRaCityMatchGroupItems[i].LoadData(privoRaCityMatchPlayerInfos[i]);
                countDownTxt.text = privoRaCityMatchPlayerInfos[i].clubName + "俱乐部进入";
                CMM.current.playSoundEffect("Audio/Qualify/addStar");
                yield return new WaitForSecondsRealtime(showNameTime);
            }
        }
        // One tick per second for waitSocend ticks, with the timer sound on each.
        while (waitStartime && waitSocend > 0)
        {
            countDownTxt.text = "";
            if (!countDownObj.activeSelf)
                countDownObj.SetActive(true);
            CMM.current.playSoundEffect("Audio/Qualify/timer");
            yield return new WaitForSecondsRealtime(1);
            waitSocend--;
        }
        countDownObj.SetActive(false);
        waitStartime = false;
        loadDataLoading();
    }
    /// <summary>
    /// Cycles the waiting text through three dots, a quarter second per step, so each pass lasts
    /// one second. main steps by 2, so passes = ceil(jishi / 2). Example: time 7 with showName
    /// gives showNameTime 2, jishi 5, and main takes 0, 2, 4, so three passes. Callers read the
    /// showNameTime it sets.
    /// </summary>
    IEnumerator IECountDownShow(int time, bool showName = false)
    {
        showNameTime = showName ? 2 : 0;
        if (time > showNameTime)
        {
            int jishi = time - (int)showNameTime;
            for (int main = 0; main < jishi; main += 2)
            {
                countDownTxt.text = "等待俱乐部进入";
                yield return new WaitForSecondsRealtime(.25f);
                countDownTxt.text = "等待俱乐部进入.";
                yield return new WaitForSecondsRealtime(.25f);
                countDownTxt.text = "等待俱乐部进入..";
                yield return new WaitForSecondsRealtime(.25f);
                countDownTxt.text = "等待俱乐部进入...";
                yield return new WaitForSecondsRealtime(.25f);
            }
        }
    }
    
    /**
    方法名: Start;
    功能描述: Start;
    输入参数: void;
    输出值: void;
    消息代码: 无;
    调用方法: Start();
    修改日志: 无;
    */
    void Start()
    {
        // Starts the timeout counter checked in FixedUpdate.
        times = 0;
        startime = true;
    }
    /**
    方法名: FixedUpdate;
    功能描述: FixedUpdate;
    输入参数: void;
    输出值: void;
    消息代码: 无;
    调用方法: FixedUpdate();
    修改日志: 无;
    */
    void FixedUpdate()
    {
        if (startime)
        {
            // Unscaled time keeps counting while timeScale is 0. Resetting to 0 drops the leftover
            // fraction, so counted seconds can lag real time.
            times += Time.fixedUnscaledDeltaTime;
            if (times > 1)
            {
                countDowntime++;
                times = 0;

            }
            // assignCityMatchWaitTime is in milliseconds. Example: 30000 triggers one re-sync
            // after more than 30 counted seconds. It is ignored when 0 or less.
            if (countDowntime > DFCGM.current.PRIVORAPlayerClub.assignCityMatchWaitTime / 1000 && DFCGM.current.PRIVORAPlayerClub.assignCityMatchWaitTime > 0)
            {
                reStoreGameData();
                startime = false;
            }
        }
        // Catches an entry notice already stored on the club, not only one delivered through the
        // push handler.
        if(DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch != null && !isServer)
        {
            isServer = true;
            waitStartime = true;
            DFCGM.current.PRIVORAPlayerClub.enterCityMatch = true;
            lineUpButtonFx_.SetActive(false);
        }
    }

    /// <summary>
    /// Same effect as the polled branch in FixedUpdate, triggered by the push.
    /// </summary>
    void onDataChanged()
    {
        isServer = true;
        waitStartime = true;
        DFCGM.current.PRIVORAPlayerClub.enterCityMatch = true;
        lineUpButtonFx_.SetActive(false);
    }
    /**
    方法名: loadDataLoading;
    功能描述: 加载数据;
    输入参数: void;
    输出值: void;
    消息代码: 无;
    调用方法: loadDataLoading();
    修改日志: 无;
    */
    void loadDataLoading()
    {
        // Leaves the waiting state: exits the voice room, shows the loading board under uiStay,
        // and clears the stored notice and enterCityMatch.
        lineUpButtonFx_.SetActive(false);
        DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
        GMEManager.current.ExitRoom();
        CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform); DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = null;
        DFCGM.current.PRIVORAPlayerClub.enterCityMatch = false;
    }

    void OnDestroy()
    {
        // Skips unregistering when the global manager or club is already gone, as can happen at
        // shutdown.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubEntryQualifyMatch");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("reStoreGame");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyCityPlayerInfo");
        }
    }
    int gameHTtime;
    int startHTtime;
    /// <summary>
    /// Measures the pause in whole seconds and re-syncs if it exceeds 3. Example: pause at 100.4
    /// stores 100, resume at 104.9 gives 104 - 100 = 4, so it re-syncs.
    /// </summary>
    public void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            startHTtime = (int)Time.realtimeSinceStartup;
        }
        else
        {
            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
            if (gameHTtime > 3)
            {
                reStoreGameData();
            }
        }
    }

    void reStoreGameData()
    {
        StartCoroutine(IEOnPause());
    }

    /***
     * IEOnPause
     * */
    System.Collections.IEnumerator IEOnPause()
    {
        notifyClubEntryQualifyMatch ct = new notifyClubEntryQualifyMatch();
        yield return StartCoroutine(ct.sync());
        if (!ct.hasServerError)
        {
            ct.syncToMemory();
            if (ct.roomId > 0)
            {
                waitStartime = true;
                DFCGM.current.PRIVORAPlayerClub.enterCityMatch = true;
                lineUpButtonFx_.SetActive(false);
            }
        }
    }
    /***
     * 规则按钮
     * */
    public void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard rb = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        rb.load(PRIVORARuleType.PRIVORACityMatch);
        rb.setTitleText(DFCI.DFClocalize("城市邀请赛规则"));
    }
    /// <summary>
    /// 阵型槽点击回调.
    /// </summary>
    void LineupClick()
    {
        // Once the match is entered, lineup changes are refused with a warning.
        if (DFCGM.current.PRIVORAPlayerClub.enterCityMatch)
        {
            // 已选择对阵，不能调整阵型.
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage("比赛就绪，无法更换阵型！", 1.5f);
        }
        else
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            PRIVORASetLineUpBoard db = CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
            // The lineup type is set only for the City match type.
            if(DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City)
            {
                db.SetLineUpType(PRIVORALineUpType.CityNormal);
            }
            
        }

        // The glow is hidden after any click, whether or not the lineup opened.
        lineUpButtonFx_.SetActive(false);
    }

    /// <summary>
    /// Swaps in place; equal indexes leave the array unchanged.
    /// </summary>
    private void Swap(PRIVORACityMatchPlayerInfo[] arr, int i, int j)
    {
        PRIVORACityMatchPlayerInfo temp = arr[i];
        arr[i] = arr[j];
        arr[j] = temp;
    }
}
