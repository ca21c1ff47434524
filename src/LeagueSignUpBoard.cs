/*
 * Shows the league sign-up rewards and a sign-up button, then counts down ten minutes from the
 * join time before announcing success. load fills the reward list with level-1 entries and, going
 * by the club's isLeagueSign value, shows either the button (3) or the running countdown (4). A
 * successful join request sets the value to 4 and starts the countdown. Update ticks it once a
 * second, and at zero it sets the value to 0, opens LeagueSignUpNoticeBoard and closes this board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSignUpBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform contert_;
    [SerializeField]
    protected Button btn_;

    [SerializeField]
    protected Text signText_;
    [SerializeField]
    protected Text timeText_;
    [SerializeField]
    protected GameObject backButtonFx_;

    [SerializeField]
    protected Text[] signTexts_;

    /// <summary>
    /// Countdown deadline: joinBeginTime plus ten minutes.
    /// </summary>
    DateTime daoqi;
    /// <summary>
    /// hh, mm and ss hold the remaining time and are decremented with borrow in Update.
    /// </summary>
    int hh;
    int mm;
    int ss;
    private bool timeStart;
    private float elapsedAskTime_ = 0f;
    void Start()
    {
        backButtonFx_.gameObject.SetActive(false);

        btn_.onClick.AddListener(click);
        load();

    }

    void click()
    {
        // DateTime.Hour runs from 0 to 23, so only hours 0 through 8 are turned away.
        if (GM.current.playerClub.serverCurrentTime.Hour < 9 || GM.current.playerClub.serverCurrentTime.Hour > 23)
        {
            CMM.current.ui.showSingletonMessage(l.localize("目前DFC足协官方已经下班，不接受报名。请于每天09:00~23:00上班时间内报名，谢谢配合!"), 1.5f);
            return;
        }
        StartCoroutine(IEOnClick());
    }

    IEnumerator IEOnClick()
    {
        JoinLeagueMatchWrapper wrapper = new JoinLeagueMatchWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error nothing changes and the button stays for another try.
        if (wrapper.hasServerError) { yield break; }
        wrapper.syncToMemory();

        GM.current.playerClub.isLeagueSign = 4;
        DaoJiShi();
        btn_.gameObject.SetActive(false);
        signText_.text = ("");
        signText_.gameObject.SetActive(true);
        backButtonFx_.gameObject.SetActive(true);
        GM.current.SendGuideTaskId("联赛报名");
    }

    IEnumerator runNum()
    {
        for (int i = 0; i < signTexts_.Length; i++)
        {
            
            // Each label gets its own endless scale-and-pause loop, and the 0.3 second wait
            // between labels offsets their timing.
            signTexts_[i].transform.runAction(new CCRepeatForever(new CCSequence(new CCScaleTo(2f, 0.2f),
                new CCScaleTo(1f, 0.2f),
                new CCDelayTime(2.4f))));
            yield return new WaitForSeconds(0.3f);
        }
    }

    void load()
    {
        contert_.CCRemoveAllChildren();        

        LeagueMatchesReward[] ms = CCEntityFactory.createBySource<LeagueMatchesReward>().Where(a => a.level == 1).ToArray();
        for (int i = 0; i < ms.Length; i++)
        {
            CMM.current.ui.show<LeagueSignUpItem>(contert_).onload(ms[i]);
        }

        // Any value other than 3 or 4 shows neither the button nor the countdown.
        if(GM.current.playerClub.isLeagueSign == 3)
        {//没有报名
            btn_.gameObject.SetActive(true);
        }
        else if(GM.current.playerClub.isLeagueSign == 4)
        {//已经报名
            signText_.gameObject.SetActive(true);
            signText_.text = ("");
            DaoJiShi();
        }

    }

    void DaoJiShi()
    {
        DateTime dataTime = GM.current.playerClub.joinBeginTime;
        daoqi = dataTime.AddMinutes(10);

        hh = 0;
        // Only Hours, Minutes and Seconds are kept, not Days. Example: joined at 12:00:00 with
        // server time 12:07:30 gives 0 h 2 m 30 s. A deadline already past gives negative parts,
        // and these end the countdown on the first tick.
        TimeSpan d = daoqi - GM.current.playerClub.serverCurrentTime;
        hh = d.Hours;
        mm = d.Minutes;
        ss = d.Seconds;
        timeStart = true;

        timeText_.gameObject.SetActive(true);

        StartCoroutine(runNum());
    }

    void Update()
    {
        if (timeStart)
        {
            elapsedAskTime_ += Time.deltaTime;
            // The accumulator resets to zero instead of subtracting one, so any time past the full
            // second is dropped on each tick.
            if (elapsedAskTime_ > 1f)
            {
                elapsedAskTime_ = 0f;
                // Borrows like a clock: 0:1:00 becomes 0:0:59, and only 0:0:0 or below ends the
                // countdown.
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            timeStart = false;

                            signText_.text = "联赛报名成功";
                            for (int i = 0; i < signTexts_.Length; i++)
                            {
                                signTexts_[i].text = "";                          
                            }

                            GM.current.playerClub.isLeagueSign = 0;
                            CMM.current.ui.show<LeagueSignUpNoticeBoard>();
                            transform.CCClose(true);
                        }
                        else
                        {
                            hh -= 1;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        mm -= 1;
                        ss = 59;
                    }
                }
                else
                {
                    ss -= 1;
                }

                if (timeStart)
                {
                    // Hours are not displayed, only minutes and seconds, each padded to two
                    // digits.
                    timeText_.text = (mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0'));
                }
            }
        }            
    }

}
