/*
 * Shows a weekly league match schedule as a scrolling list, with one button per weekday to filter
 * it and a share mode that swaps the header buttons for a logo. Start registers every button
 * listener and fetches the schedule and attack-notice flag through a server wrapper coroutine. It
 * stores both in fields, then calls reload for the server's current weekday. reload rebuilds the
 * list for one weekday and moves the selection marker. load takes a caller-supplied schedule,
 * builds it one row per frame with date headers, then scrolls to today's header.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class leagueRaceTableBoard : CCMaskBehaviour {

    [SerializeField]
    protected Text time_;

    [SerializeField]
    protected RectTransform contert_;
    /// <summary>
    /// 周一
    /// </summary>
    [SerializeField]
    private Button mondayBtn_;
    /// <summary>
    /// 周二
    /// </summary>
    [SerializeField]
    private Button TuesdayBtn_;
    /// <summary>
    /// 周三
    /// </summary>
    [SerializeField]
    private Button WednesdayBtn_;
    /// <summary>
    /// 周四
    /// </summary>
    [SerializeField]
    private Button ThursdayBtn_;
    /// <summary>
    /// 周五
    /// </summary>
    [SerializeField]
    private Button FridayBtn_;
    /// <summary>
    /// 周六
    /// </summary>
    [SerializeField]
    private Button SaturdayBtn_;
    /// <summary>
    /// 周日
    /// </summary>
    [SerializeField]
    private Button SundayBtn_;

    /// <summary>
    /// 排名
    /// </summary>
    [SerializeField]
    private Button rankBtn_;
    /// <summary>
    /// 规则
    /// </summary>
    [SerializeField]
    private Button ruleBtn_;

    [SerializeField]
    protected Button shareButton_;
    [SerializeField]
    protected GameObject backButton_;
    [SerializeField]
    protected Image logoImage_;

    /// <summary>
    /// Selection markers indexed by DayOfWeek number, Sunday 0 to Saturday 6, so reload needs at
    /// least seven entries. Start hides all of them.
    /// </summary>
    [SerializeField]
    private GameObject[] weekdaysBtnSelect_;

    /// <summary>
    /// 星期
    /// </summary>
    private enum Days {
        /// <summary>
        /// These values follow System.DayOfWeek numbering, which is why setMatch can compare them
        /// against a cast DayOfWeek.
        /// </summary>
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6
    }

    /// <summary>
    /// Holds the running IELoad coroutine so load can stop it before starting another. Without
    /// this, two builds would add rows to the same container at once.
    /// </summary>
    IEnumerator reloadTableIEnumerator_ = null;

    /// <summary>
    /// Date of the latest header written by IELoad. The loop compares each entry's year, month and
    /// day against it, and the value persists between load calls.
    /// </summary>
    private DateTime time;

    /// <summary>
    /// 右侧的进度条
    /// </summary>
    Transform scrollBar;

    /// <summary>
    /// 新增通知球队被打 1表示显示“攻” 2表示显示“防”  0,不显示
    /// </summary>
    int notifyBeAttack_;

    /// <summary>
    /// 赛事时间表
    /// </summary>
    private LeagueRaceTable[] leagueRaceTable_;

    /// <summary>
    /// Maps a DayOfWeek number to its Chinese weekday label. Any value outside 0 to 6 yields the
    /// empty string.
    /// </summary>
    string setMatch(int id) {
        string match = "";
        switch (id) {
            case (int)Days.Sunday:
                match = "星期天";
                break;
            case (int)Days.Monday:
                match = "星期一";
                break;
            case (int)Days.Tuesday:
                match = "星期二";
                break;
            case (int)Days.Wednesday:
                match = "星期三";
                break;
            case (int)Days.Thursday:
                match = "星期四";
                break;
            case (int)Days.Friday:
                match = "星期五";
                break;
            case (int)Days.Saturday:
                match = "星期六";
                break;

        }
        return match;
    }

	IEnumerator Start () {
        mondayBtn_.onClick.AddListener(clickMonday);
        TuesdayBtn_.onClick.AddListener(clickTuesday);
        WednesdayBtn_.onClick.AddListener(clickWednesday);
        ThursdayBtn_.onClick.AddListener(clickThursday);
        FridayBtn_.onClick.AddListener(clickFriday);
        SaturdayBtn_.onClick.AddListener(clickSaturday);
        SundayBtn_.onClick.AddListener(clickSunday);
        rankBtn_.onClick.AddListener(rankClick);
        ruleBtn_.onClick.AddListener(ruleClick);
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        for (int i = 0; i < weekdaysBtnSelect_.Length; i++) {
            weekdaysBtnSelect_[i].SetActive(false);
        }

        LeagueMatchSchedulesWrapper leagueMatchSchedulesWrapper = new LeagueMatchSchedulesWrapper();
        // Waits for the server request to finish. On a server error the coroutine stops here and
        // leaves leagueRaceTable_ null, so every later reload, including weekday clicks, returns
        // at once.
        yield return StartCoroutine(leagueMatchSchedulesWrapper.sync());
        if (leagueMatchSchedulesWrapper.hasServerError) {
            yield break;
        }
        leagueMatchSchedulesWrapper.syncToMemory();

        notifyBeAttack_ = leagueMatchSchedulesWrapper.notifyBeAttack;
        leagueRaceTable_ = leagueMatchSchedulesWrapper.scheduleInfo;

        //转换右侧scoll的位置
        scrollBar = contert_.gameObject.transform.parent.parent.Find("ScrollbarVertical");
        // Opens on the server's current weekday rather than the device clock's.
        reload((int)GM.current.playerClub.serverCurrentTime.DayOfWeek);
    }
    private void ruleClick() {
        CMM.current.ui.show<LeagueRule>().load(RuleType.league);
    }
    private void rankClick() {
        // Any nonzero isLeagueSign blocks the rank board and shows a 1.5-second message instead.
        if (GM.current.playerClub.isLeagueSign != 0) {
            CMM.current.ui.showSingletonMessage(l.localize("联赛尚未报名成功"), 1.5f);
            return;
        }
        CMM.current.ui.showScale<RankBoard>().btnLeagueMatchLogClick_click();
    }
    /// <summary>
    /// Each weekday handler passes its day's DayOfWeek number, so Sunday uses 0 rather than 7.
    /// </summary>
    private void clickMonday() {
        reload(1);
    }
    private void clickTuesday() {
        reload(2);
    }
    private void clickWednesday() {
        reload(3);
    }
    private void clickThursday() {
        reload(4);
    }
    private void clickFriday() {
        reload(5);
    }
    private void clickSaturday() {
        reload(6);
    }
    private void clickSunday() {
        reload(0);
    }

    GameObject curGameobject_;

    private void reload(int dayOfWeek) {
        if (leagueRaceTable_ == null) {
            return;
        }
        // Clearing the rows and hiding the previous marker keeps one weekday's rows and one
        // highlighted button on screen at a time.
        UIExtend.CCRemoveAllChildren(contert_);
        if (curGameobject_ != null) {
            curGameobject_.SetActive(false);
        }
        
        // Rows are filtered by weekday only, not by full date, so entries from different weeks on
        // the same weekday all appear together.
        for (int i = 0; i < leagueRaceTable_.Length; i++) {
            if ((int)(leagueRaceTable_[i].time.DayOfWeek) == dayOfWeek) {
                leagueRaceTableItem item = CMM.current.ui.show<leagueRaceTableItem>(contert_);
                // Items get the server weekday renumbered so that Monday is 1 and Sunday is 7. For
                // example, a server Sunday (DayOfWeek 0) is passed as 7, and Wednesday stays 3.
                int day;
                if ((int)GM.current.playerClub.serverCurrentTime.DayOfWeek == 0) {
                    day = 7;
                }
                else {
                    day = (int)GM.current.playerClub.serverCurrentTime.DayOfWeek;
                }
                item.load(leagueRaceTable_[i], day,notifyBeAttack_);
            }
        }

        transform.GetComponentInChildren<MyMask>().Change();
        curGameobject_ = weekdaysBtnSelect_[dayOfWeek];
        curGameobject_.SetActive(true);
    }

    public void load(LeagueRaceTable[] leagueRaceTable) {
        if (reloadTableIEnumerator_ != null) {
            StopCoroutine(reloadTableIEnumerator_);
        }
        reloadTableIEnumerator_ = IELoad(leagueRaceTable);
        StartCoroutine(reloadTableIEnumerator_);
    }

    IEnumerator IELoad(LeagueRaceTable[] leagueRaceTable) {
        //赋值时间
        if (leagueRaceTable != null && leagueRaceTable.Length > 0) {
            string time = string.Format(l.localize("{0}/{1}/{2}  "),
            leagueRaceTable[0].time.Year, leagueRaceTable[0].time.Month, leagueRaceTable[0].time.Day) + setMatch((int)(leagueRaceTable[0].time.DayOfWeek));
            time_.text = time;
        }

        //创建table
        UIExtend.CCRemoveAllChildren(contert_);
        // 实例化当前的赛程表
        int _index = 0;
        int index = 0;
        for (int i = 0; i < leagueRaceTable.Length; i++) {
            // A header row is inserted whenever an entry's calendar date differs from the previous
            // one. The schedule must therefore be sorted by time for each date to get a single
            // header.
            if (time.Year != leagueRaceTable[i].time.Year || time.Month != leagueRaceTable[i].time.Month || time.Day != leagueRaceTable[i].time.Day) {
                time = leagueRaceTable[i].time;
                string _time = string.Format(l.localize("{0}/{1}/{2}  "),
                leagueRaceTable[i].time.Year, leagueRaceTable[i].time.Month, leagueRaceTable[i].time.Day);
                _time += setMatch((int)(leagueRaceTable[i].time.DayOfWeek));
                CMM.current.ui.show<leagueRaceTimeTableItem>(contert_).load(_time);
                _index++;
                if (time.Year == GM.current.playerClub.serverCurrentTime.Year && time.Month == GM.current.playerClub.serverCurrentTime.Month 
                    && time.Day == GM.current.playerClub.serverCurrentTime.Day) {
                    index = _index;
                }
            }
            leagueRaceTableItem item = CMM.current.ui.show<leagueRaceTableItem>(contert_);
            int day;
            if ((int)GM.current.playerClub.serverCurrentTime.DayOfWeek == 0) {
                day = 7;
            }
            else {
                day = (int)GM.current.playerClub.serverCurrentTime.DayOfWeek;
            }
            item.load(leagueRaceTable[i], day,notifyBeAttack_);
            // Waiting a frame after each row spreads the build over several frames, and lets load
            // stop it part-way.
            yield return new WaitForEndOfFrame();
        }

        // Scrolling starts only after every row exists.
        setCurrentSrollValue(index, _index);
    }

    /// <summary>
    /// Turns today's header position into a vertical scrollbar value, where 1 is the top. With 5
    /// headers, curent 1 gives 1, curent 5 gives 0.00001, and curent 3 gives 1 - 2/4 = 0.5. The
    /// first check also covers a single header with today found, where count-1 would be 0.
    /// </summary>
    void setCurrentSrollValue(int curent, int count) {
        float value;

        if (curent ==1) {
            value = 1;
        }
        else if(curent == count){
            value = 0.00001f;
        }
        else {
            value = 1 - ((float)(curent-1) / (float)(count-1));
        }
        StartCoroutine(delaySetValue(value));
    }

    /// <summary>
    /// Animates the bar down from the top at one unit per second of GM.current.deltaTime until it
    /// passes the target, then sets the exact value after 0.1 seconds. A target of 0.5 takes about
    /// half a second of scrolling, while a target of 1 runs the loop for a single frame.
    /// </summary>
    IEnumerator delaySetValue(float value) {
        float curentValue = value;
        float time = 0;
        while (1-time>= curentValue) {
            yield return new WaitForEndOfFrame();
            time += GM.current.deltaTime;
            scrollBar.GetComponentInChildren<Scrollbar>().value =1- time;
        }
        yield return new WaitForSeconds(0.1f);
        scrollBar.GetComponentInChildren<Scrollbar>().value = value;
    }

    /// <summary>
    /// 截屏分享
    /// </summary>
    void shareButton_click() {
        // Puts the board into a capture view: the logo appears and the share, back, rank and rule
        // buttons are hidden.
        if(logoImage_.gameObject.activeSelf == false) {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf == true) {
            shareButton_.gameObject.SetActive(false);
        }
        if (backButton_.gameObject.activeSelf == true) {
            backButton_.gameObject.SetActive(false);
        }
        if (rankBtn_.gameObject.activeSelf == true) {
            rankBtn_.gameObject.SetActive(false);
        }
        if (ruleBtn_.gameObject.activeSelf == true) {
            ruleBtn_.gameObject.SetActive(false);
        }
        StartCoroutine(waitForScreenShot());
    }
    /// <summary>
    /// The capture view lasts about 1.7 seconds (a 0.2-second wait, then the 1.5-second message).
    /// After that, every control is restored and the share scene chooser opens.
    /// </summary>
    IEnumerator waitForScreenShot() {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (shareButton_.gameObject.activeSelf == false) {
            shareButton_.gameObject.SetActive(true);
        }
        if (backButton_.gameObject.activeSelf == false) {
            backButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf == true) {
            logoImage_.gameObject.SetActive(false);
        }
        if (rankBtn_.gameObject.activeSelf == false) {
            rankBtn_.gameObject.SetActive(true);
        }
        if (ruleBtn_.gameObject.activeSelf == false) {
            ruleBtn_.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
