/*
 * Drives a seven-day login reward entry. IELoadData reads the claimed days and the current login
 * day from the player club, picks one day to feature, then shows either a claim button or a
 * countdown to the next day's unlock. LoadData is the only way the coroutine starts, and it stops
 * any earlier run first, so only one countdown ticks at a time. OnClick stores showDay on disk
 * under a per-account key, which keeps the flashing effect icon hidden until a different day is
 * featured. When the countdown reaches zero the coroutine calls LoadData again to refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActivityCountDown : MonoBehaviour {
    [SerializeField]
    Image iconFx_;
    [SerializeField]
    Image icon_;
    [SerializeField]
    Text name_;

    [SerializeField]
    protected Text countDown_;

    [SerializeField]
    protected Button gotoButton_;

    [SerializeField]
    protected Button receiveButton_;

    [SerializeField]
    protected string[] names_;

    /// <summary>
    /// Day ids already claimed, refreshed on each load and read by canRecive and showRecive.
    /// </summary>
    private int[] hasReceiveDays;
    private int showDay;
    private int minReviceDay;

    /// <summary>
    /// OnEnable also fires before Start on first activation; this flag stops that call from loading
    /// before the button listeners exist, while later re-enables do reload.
    /// </summary>
    private bool isFirst = true;
    void Start() {
        gotoButton_.onClick.AddListener(OnClick);
        receiveButton_.onClick.AddListener(OnClick);
        LoadData();
        isFirst = false;
    }

    void OnEnable() {
        if (!isFirst) {
            LoadData();
        }
    }

    private IEnumerator IeLoadData_;
    /// <summary>
    /// Stopping the previous run first means a re-enable or a finished countdown never leaves two
    /// coroutines writing the same text.
    /// </summary>
    private void LoadData() {
        if(this.IeLoadData_ != null) {
            base.StopCoroutine(this.IeLoadData_);
        }
        this.IeLoadData_ = this.IELoadData();
        base.StartCoroutine(this.IeLoadData_);
    }
    public IEnumerator IELoadData() {
        PRIVORASevenDays[] allDay = PRIVORAEntityFactory.createBySource<PRIVORASevenDays>();
        hasReceiveDays = DFCGM.current.PRIVORAPlayerClub.sevenDayReward;
        int inputday =  DFCGM.current.PRIVORAPlayerClub.sevenDay;
        // When the claimed count equals the table length, every day is claimed and the entry
        // hides.
        if (hasReceiveDays.Length == allDay.Length) {
            gotoButton_.gameObject.SetActive(false);
        } else {
            gotoButton_.gameObject.SetActive(true);
            // minReviceDay becomes the first day in table order that is not yet claimed.
            for (int i = 0; i < allDay.Length; i++) {
                if (canRecive(allDay[i].id)) {
                    minReviceDay = allDay[i].id;
                    break;
                }
            }
            // showDay becomes the first unclaimed day other than day 1, because showRecive rejects
            // day 1.
            for (int i = 0; i < allDay.Length; i++) {
                if (showRecive(allDay[i].id)) {
                    showDay = allDay[i].id;
                    break;
                }
            }

            // && binds tighter than ||, so this holds when the login day leads the claimed count
            // by two or more, or by exactly one with day 1 claimed and a login day past 1.
            // Example: 2 claimed and login day 4 gives 3 < 4, so a reward is claimable.
            if (hasReceiveDays.Length + 1 == inputday && minReviceDay != 1 && inputday != 1 || (hasReceiveDays.Length + 1 < inputday)) {
                // Day 1 is never featured here, so 2 is the floor.
                if (showDay < 2)
                    showDay = 2;
                // Only a day the login count has reached can be offered; otherwise the entry
                // hides.
                if (showDay <= inputday) {
                    // names_ is indexed by day id minus one, so day 3 reads names_[2].
                    this.name_.text = names_[showDay - 1];
                    this.icon_.sprite = (Sprite)CMM.current.ui.createSprite<SevenDays>(showDay);
                    this.iconFx_.sprite = (Sprite)CMM.current.ui.createSprite<SevenDays>(showDay + 100);

                    var lastShowDay = PRIVORADiskDataFactory.createFromDisk<PRIVORASevenDayData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORASevenDayData");
                    // The effect icon flashes when nothing is stored yet or OnClick last
                    // acknowledged a different day.
                    if (lastShowDay == null || lastShowDay.lastShowDay != showDay) {
                        //轮播提示显示
                        iconFx_.gameObject.SetActive(true);
                    } else {
                        iconFx_.gameObject.SetActive(false);
                    }
                    receiveButton_.gameObject.SetActive(true);
                    countDown_.transform.parent.gameObject.SetActive(false);
                } else {
                    gotoButton_.gameObject.SetActive(false);
                }
            } else {
                // Nothing is claimable now, so the next day is featured with a countdown, unless
                // the login day is already the last table day.
                if (inputday < allDay.Length) {
                    showDay = inputday + 1;
                    receiveButton_.gameObject.SetActive(false);
                    countDown_.transform.parent.gameObject.SetActive(true);

                    this.name_.text = names_[showDay - 1];
                    this.icon_.sprite = (Sprite)CMM.current.ui.createSprite<SevenDays>(showDay);
                    this.iconFx_.sprite = (Sprite)CMM.current.ui.createSprite<SevenDays>(showDay + 100);

                    var lastShowDay = PRIVORADiskDataFactory.createFromDisk<PRIVORASevenDayData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORASevenDayData");
                    if (lastShowDay == null || lastShowDay.lastShowDay != showDay) {
                        //轮播提示显示
                        iconFx_.gameObject.SetActive(true);
                    } else {
                        iconFx_.gameObject.SetActive(false);
                    }
                    // Day 8 gets no countdown; the timer's parent is hidden and the coroutine
                    // ends.
                    if (showDay == 8) {
                        countDown_.transform.parent.gameObject.SetActive(false);
                        yield break;
                    }
                    // The target is the next server-calendar day plus sevendayGetAwardHour hours.
                    // Example: server time 22:00 with award hour 0 gives 7200 seconds.
                    var date = DFCGM.current.PRIVORAPlayerClub.serverTime.Date;
                    date = date.AddDays(1.0);
                    var countDownTime = date.AddHours(DFCGM.current.PRIVORAPlayerClub.sevendayGetAwardHour);
                    int s = (int)(countDownTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
                    while (s >= 0) {
                        char[] ds = PRIVORAMath.TimeAllSecondToHHMMSSNew(s).ToCharArray();
                        string str = "";
                        // The last two characters are wrapped in red, most characters get one
                        // trailing space, and indices 1 and 3 get two; "012345" becomes "0 1  2 3
                        // " followed by a red 4, a space and a red 5.
                        for (int i = 0; i < ds.Length; i++) {
                            if (i == ds.Length - 1) {
                                str += string.Format("<color=red>{0}</color>", ds[i]);
                            } else if (i == ds.Length - 2) {
                                str += string.Format("<color=red>{0}</color> ", ds[i]);
                            } else if (i == 1 || i == 3) {
                                str += ds[i].ToString() + "  ";
                            } else {
                                str += ds[i].ToString() + " ";
                            }
                        }
                        countDown_.text = str;
                        s--;
                        yield return waitOneSecond;
                    }
                    // After zero, a short pause and a reload re-read the player club state.
                    yield return new WaitForSeconds(0.1f);
                    LoadData();
                } else {
                    gotoButton_.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True when the day id is absent from hasReceiveDays.
    /// </summary>
    bool canRecive(int day) {
        for (int i = 0; i < hasReceiveDays.Length; i++) {
            if (day == hasReceiveDays[i])
                return false;
        }
        return true;
    }
    /// <summary>
    /// Same test as canRecive, but also false for day 1 whether or not the list is empty.
    /// </summary>
    bool showRecive(int day) {
        for (int i = 0; i < hasReceiveDays.Length; i++) {
            if (day == hasReceiveDays[i] || day == 1)
                return false;
        }

        //第一天都没领取
        if (day == 1) {
            return false;
        } else {
            return true;
        }
    }
    /// <summary>
    /// Saves showDay as acknowledged for this account, then opens the activity board and hides the
    /// goto button.
    /// </summary>
    public void OnClick() {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(1011);//七日登录完成后按系统通知关闭引导
        var key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        var dataItem = PRIVORADiskDataFactory.createFromDisk<PRIVORASevenDayData>(key + "_PRIVORASevenDayData");
        if (dataItem == null) dataItem = new PRIVORASevenDayData();
        dataItem.lastShowDay = showDay;
        dataItem.saveResponse(key);
        CMM.current.playSoundEffect("Audio/hitButton");

        CMM.current.ui.showScale<PRIVORAAllActivityBoard>("Prefabs/UI/Active/");
        gotoButton_.gameObject.SetActive(false);
    }
    /// <summary>
    /// One realtime wait is reused for every tick, so the countdown ignores Time.timeScale.
    /// </summary>
    WaitForSecondsRealtime waitOneSecond = new WaitForSecondsRealtime(1);
}
