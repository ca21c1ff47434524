/*
 * Shows the club's owned timed outfits one at a time, lets the player step through them with
 * wrap-around, and counts down how long each has left. loadInfo loads the source entries, finds
 * where the saved outfit sits in the owned list and calls show. show fills the shared panel and
 * seeds the dd/hh/mm/ss countdown that Update steps once per second. Each accepted click moves the
 * index, saves the choice locally and on the server, and redraws, while isExe ignores further
 * clicks until the server request ends. When a countdown runs out, the owned list is fetched again
 * and loadInfo redraws from that data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UniLinq;

public class AssistantJerseyFashionReplacement : AssistantJerseyReplacement
{
    [SerializeField]
    protected Text timeText_;
    /// <summary>
    /// Gates the per-second countdown in Update; show sets it for a timed outfit with time left and
    /// clears it for a permanent one, and Update clears it when the countdown ends.
    /// </summary>
    bool timeStart;
    /// <summary>
    /// Remaining days, hours, minutes and seconds, seeded by show from server time and decremented
    /// by Update; they are kept as separate parts so Update can borrow from the next larger unit.
    /// </summary>
    int dd;
    int hh;
    int mm;
    int ss;
    /// <summary>
    /// Sums frame times so the countdown steps once per second of play rather than once per frame.
    /// </summary>
    float elapsedTime_ = 0f;
    /// <summary>
    /// True while a switch is in progress; set when a click is accepted, and cleared when the click
    /// is rejected early or when the server request coroutine finishes.
    /// </summary>
    private bool isExe;

    public override void loadInfo() 
    {
        // The source entries give badge, name and description by id; the owned list only gives ids
        // and expiry data.
        assistantJerseys = CCEntityFactory.createBySource<AssistantJerseyFashion>();

        // If the saved id is not in the list, tmpIdUseForBadge_ falls back to the first outfit.
        tmpIdUseForBadge_ = 0;
        if (GM.current.playerClub.secretaryFashionCloths != null)
        {
            for (int i = 0, len = GM.current.playerClub.secretaryFashionCloths.Length; i < len; ++i)
            {
                if (GM.current.playerClub.secretaryFashionClothId == GM.current.playerClub.secretaryFashionCloths[i].id)
                {
                    tmpIdUseForBadge_ = i;
                    break;
                }
            }
        }

        show();
    }

    /// <summary>
    /// Re-fetches the owned outfit list so that loadInfo can rebuild the view from fresh data after
    /// an outfit has expired.
    /// </summary>
    private void refresh()
    {
        StartCoroutine(FashionCloths());
    }

    void show() 
    {
        // With nothing owned only the tip is shown, and the countdown fields are left as they
        // were.
        if (GM.current.playerClub.secretaryFashionCloths == null || GM.current.playerClub.secretaryFashionCloths.Length == 0)
        {
            group_.SetActive(false);
            tip_.SetActive(true);
            return;
        }

        // The owned entry gives the expiry and the matching source entry gives what is displayed;
        // an owned id with no source entry shows the tip instead of the panel.
        var fashionCloth = GM.current.playerClub.secretaryFashionCloths[tmpIdUseForBadge_];
        assistantJersey = this.assistantJerseys.FirstOrDefault(a => a.id == fashionCloth.id);

        group_.SetActive(assistantJersey != null);
        tip_.SetActive(assistantJersey == null);

        if (assistantJersey != null)
        {
            clothLogoIcon_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJersey.badgeId);
            clothLogoText_.text = assistantJersey.name;
            // The position is 1-based, so index 2 of 5 owned outfits shows 3/5.
            numberText_.text = (tmpIdUseForBadge_ + 1) + "/" + GM.current.playerClub.secretaryFashionCloths.Length;
            memoText_.text = assistantJersey.memo;

            if (dressingRoomGrilBoard_ != null)
            {
                dressingRoomGrilBoard_.ShowAbillity();
            }

            // A forever value of 1 means no expiry: the countdown stops and a fixed label takes
            // its place.
            if (fashionCloth.forever == 1)
            {
                timeStart = false;
                timeText_.text = "永久";
            }
            else
            {
                DateTime endTime = fashionCloth.endTime;
                DateTime currentTime = GM.current.playerClub.serverCurrentTime;

                if (endTime > currentTime)
                {
                    // Example: 1 day 3 h 20 min 5 s left gives dd=1, hh=3, mm=20, ss=5. With dd
                    // above zero the text shows days, hours and minutes, otherwise hours, minutes
                    // and seconds.
                    TimeSpan leftTime = endTime - currentTime;

                    dd = leftTime.Days;
                    hh = leftTime.Hours;
                    mm = leftTime.Minutes;
                    ss = leftTime.Seconds;

                    timeStart = true;

                    timeText_.gameObject.SetActive(true);
                    if (dd > 0)
                    {
                        timeText_.text = "剩余时间 : " + dd.ToString().PadLeft(dd.ToString().Length, '0') + "天" + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分";
                    }
                    else
                    {
                        timeText_.text = "剩余时间 : " + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分" + ss.ToString().PadLeft(2, '0') + "秒";
                    }
                }
                else
                {
                    // The outfit has already expired by server time, so the timer is hidden and
                    // the list is fetched again; loadInfo and show run once the reply arrives.
                    timeText_.text = "";
                    timeText_.gameObject.SetActive(false);

                    refresh();
                }
            }
        }
    }

    private void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // Resetting to zero drops the fraction past one second, so each step takes at least
            // one second of play.
            if (elapsedTime_ > 1f)
            {
                elapsedTime_ = 0;

                // Borrowing cascades upward, so dd=0, hh=1, mm=0, ss=0 becomes hh=0, mm=59, ss=59.
                // The countdown stops and triggers a refresh only when all four parts are already
                // zero.
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            if (dd <= 0)
                            {
                                timeStart = false;
                                timeText_.text = "";
                                timeText_.gameObject.SetActive(false);

                                refresh();
                            }
                            else
                            {
                                dd--;
                                hh = 23;
                                mm = 59;
                                ss = 59;
                            }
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

                // Skipped once the countdown has ended, so the cleared text is not overwritten.
                if (timeStart)
                {
                    if (dd > 0)
                    {
                        timeText_.text = "剩余时间 : " + dd.ToString().PadLeft(dd.ToString().Length, '0') + "天" + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分";
                    }
                    else
                    {
                        timeText_.text = "剩余时间 : " + hh.ToString().PadLeft(2, '0') + "时" + mm.ToString().PadLeft(2, '0') + "分" + ss.ToString().PadLeft(2, '0') + "秒";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances to the next owned outfit and wraps from the last to the first; with 3 outfits,
    /// index 2 becomes 0. With zero or one outfit it shows a warning instead and clears isExe
    /// again.
    /// </summary>
    public override void goForwardClick()
    {
        if (!isExe)
        {
            isExe = true;

            if (GM.current.playerClub.secretaryFashionCloths == null || GM.current.playerClub.secretaryFashionCloths.Length == 0)
            {
                CMM.current.ui.showSingletonMessage(l.localize("您还没有时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }
            else if (GM.current.playerClub.secretaryFashionCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(l.localize("没有更多时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");

            if (tmpIdUseForBadge_ < GM.current.playerClub.secretaryFashionCloths.Length - 1)
            {
                tmpIdUseForBadge_++;
            }
            else if (tmpIdUseForBadge_ == GM.current.playerClub.secretaryFashionCloths.Length - 1)
            {
                tmpIdUseForBadge_ = 0;
            }

            // The request coroutine clears isExe when it finishes, so clicks are ignored until the
            // server replies. The local id and lineup below are updated right away without waiting
            // for the reply.
            StartCoroutine(requestFashionClothId(GM.current.playerClub.secretaryFashionCloths[tmpIdUseForBadge_].id));

            var secretaryFashionCloth = GM.current.playerClub.secretaryFashionCloths[tmpIdUseForBadge_];
            var fashionCloth = this.assistantJerseys.FirstOrDefault(a => a.id == secretaryFashionCloth.id);

            // The id is taken from the owned outfit, so an outfit missing from the source data
            // is still saved locally.
            GM.current.playerClub.secretaryFashionClothId = secretaryFashionCloth.id;
            GM.current.playerClub.syncLineup();

            // show redraws the panel and restarts the countdown from the newly selected outfit's
            // expiry.
            show();

            StartCoroutine(menoAnimator());
        }
    }

    /// <summary>
    /// Works like goForwardClick but steps backwards, wrapping from the first outfit to the last;
    /// with 3 outfits, index 0 becomes 2.
    /// </summary>
    public override void goBackClick()
    {
        if (!isExe)
        {
            isExe = true;

            if (GM.current.playerClub.secretaryFashionCloths == null || GM.current.playerClub.secretaryFashionCloths.Length == 0)
            {
                CMM.current.ui.showSingletonMessage(l.localize("您还没有时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }
            else if (GM.current.playerClub.secretaryFashionCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(l.localize("没有更多时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");

                isExe = false;
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");

            if (tmpIdUseForBadge_ > 0 && GM.current.playerClub.secretaryFashionCloths.Length - 1 != 0)
            {
                tmpIdUseForBadge_--;
            }
            else if (tmpIdUseForBadge_ == 0)
            {
                tmpIdUseForBadge_ = GM.current.playerClub.secretaryFashionCloths.Length - 1;
            }

            StartCoroutine(requestFashionClothId(GM.current.playerClub.secretaryFashionCloths[tmpIdUseForBadge_].id));

            var secretaryFashionCloth = GM.current.playerClub.secretaryFashionCloths[tmpIdUseForBadge_];
            var fashionCloth = this.assistantJerseys.FirstOrDefault(a => a.id == secretaryFashionCloth.id);

            GM.current.playerClub.secretaryFashionClothId = secretaryFashionCloth.id;
            GM.current.playerClub.syncLineup();

            show();

            StartCoroutine(menoAnimator());
        }
    }

    /// <summary>
    /// Sends the chosen id to the server. On an error the reply is not applied to memory, and on
    /// either path isExe is cleared so the buttons respond again.
    /// </summary>
    IEnumerator requestFashionClothId(int clothId)
    {
        ReviseSecretaryFashionClothIdWrapper wrapper = new ReviseSecretaryFashionClothIdWrapper();
        wrapper.secretaryFashionClothId = clothId;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            isExe = false;

            yield break;
        }

        wrapper.syncToMemory();

        isExe = false;
    }

    /// <summary>
    /// Fetches the owned outfit list. On success it is written to memory and loadInfo finds the
    /// saved outfit's index again and redraws; on an error nothing is reloaded.
    /// </summary>
    IEnumerator FashionCloths()
    {
        GetSecretaryFashionClothWrapper wrapper = new GetSecretaryFashionClothWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        loadInfo();
    }
}
