/*
 * Shows a button with a countdown that ends 72 hours after the time in enterGameTimeStr. Clicking
 * it sets activeType to 2 and opens AllActivityBoard. OnEnable hides the button, and it stays
 * hidden until activeTip finds time left. DaoJiShi splits the remaining time into hours, minutes
 * and seconds, Update counts these down and timeText formats them.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnShouChong : MonoBehaviour {

    [SerializeField] protected Button btn_;
    [SerializeField] protected Text time_small;

    private DateTime daoqi;
    private DateTime serverCurrentTime;
    private int hh;
    private int mm;
    private int ss;
    private bool timeStart = false;
    private float elapsedAskTime_ = 0f;


    void OnEnable()
    {
        btn_.gameObject.SetActive(false);

    }

    void Start()
    {
        btn_.onClick.AddListener(Click);
    }

    public void activeTip()
    {
        //首充倒计时
        serverCurrentTime = GM.current.playerClub.serverCurrentTime;
        // Only the first 10 characters are parsed as seconds since 1970, so a 13-digit value keeps
        // just its first 10 digits.
        double serverTime = Double.Parse(GM.current.playerClub.enterGameTimeStr.Substring(0, 10));
        daoqi = ConvertTimestamp(serverTime);
        daoqi = daoqi.AddHours(72);

        time_small.text = "";
        DaoJiShi();
    }
    DateTime ConvertTimestamp(double timestamp)
    {
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return start.AddSeconds(timestamp).ToLocalTime();
    }

    void DaoJiShi()
    {
        if (daoqi > serverCurrentTime)
        {
            TimeSpan time = daoqi - serverCurrentTime;
            // TotalHours keeps whole days as hours, so a span of 2 days 5 h 3 min gives hh 53 and
            // mm 3.
            hh = (int)time.TotalHours;
            mm = time.Minutes;
            ss = time.Seconds;

            timeStart = true;
            timeText();
            btn_.gameObject.SetActive(true);

        }
        else
        {
            btn_.gameObject.SetActive(false);
        }

    }

    void Update()
    {
        if (timeStart)
        {
            elapsedAskTime_ += Time.deltaTime;
            // The countdown steps one second each time more than a second has built up; the timer
            // then resets to 0 and drops the remainder.
            if (elapsedAskTime_ > 1f)
            {
                elapsedAskTime_ = 0;
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        // Reaching 0:0:0 stops the timer and hides this whole object, not just the
                        // button.
                        if (hh <= 0)
                        {
                            timeStart = false;
                            gameObject.SetActive(false);

                        }
                        else
                        {
                            --hh;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        --mm;
                        ss = 59;
                    }
                }
                else
                {
                    --ss;

                }
                if (timeStart)
                {
                    timeText();

                }

            }

        }
    }


    void timeText()
    {
        // More than 48 hours shows a fixed 3-day label and more than 24 hours a 2-day label.
        // Otherwise the time shows as padded hh:mm:ss, so 5:07:09 becomes (05:07:09).
        if (hh > 48)
        {
            time_small.text = "倒计时：3天 ";
        }
        else if (hh > 24)
        {
            time_small.text = "倒计时：2天 ";

        }
        else
        {
            time_small.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
        }

    }

    void Click()
    {
        GM.current.playerClub.activeType = 2;
        CMM.current.ui.showScale<AllActivityBoard>();
    }
}
