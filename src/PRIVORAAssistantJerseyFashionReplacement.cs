/*
 * Lets the player cycle through owned secretary fashion outfits and shows a live countdown of how
 * long each one lasts. loadInfo finds the index of the equipped outfit in the club's outfit list,
 * and show renders that entry from the jersey table. show also starts the countdown fields that
 * Update decrements once a second. The forward and back clicks move the index with wrap-around and
 * write the new outfit id to the club. They then start a server request and re-render. When an
 * outfit's time runs out, FashionCloths reloads the list from the server and runs loadInfo again.
 * isExe serialises the clicks with the request coroutine.
 */
using System;
using System.Collections;
using DG.Tweening;
using UniLinq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PRIVORAAssistantJerseyFashionReplacement : PRIVORAAssistantJerseyReplacement
{
    [SerializeField]
    protected Text timeText_;
    /// <summary>
    /// True only while a timed, unexpired outfit is shown; Update does nothing while it is false,
    /// so permanent outfits never tick.
    /// </summary>
    private bool timeStart=false;
    /// <summary>
    /// dd, hh, mm and ss hold the remaining days, hours, minutes and seconds. show seeds them from
    /// a TimeSpan, and Update borrows across them like a clock counting down.
    /// </summary>
    private int dd;
    private int hh;
    private int mm;
    private int ss;
    /// <summary>
    /// Accumulates frame time so the countdown steps once per second regardless of frame rate.
    /// </summary>
    private float elapsedTime_ = 0;
    /// <summary>
    /// Blocks the forward and back buttons from the moment a switch starts until
    /// requestFashionClothId finishes, or until an early return clears it.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// Sets tmpIdUseForBadge_ to the index of the equipped outfit. If no id matches, the first
    /// outfit is shown.
    /// </summary>
    public override void loadInfo()
    {
        // Rebuilds the full fashion jersey table each time, so a reload after expiry also picks up
        // new entries.
        assistantJerseys = PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>();
        tmpIdUseForBadge_ = 0;
        if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths != null)
        {
            for (int i = 0, iMax = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length; i < iMax; i++)
            {
                if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId ==
                    DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[i].id)
                {
                    tmpIdUseForBadge_ = i;
                    break;
                }
            }
        }

        // tmpIdUseForBadge_ must already be a valid index here, because show reads the outfit list
        // at that position whenever the list is non-empty.
        show();
    }

    private void refresh()
    {
        // Reloading runs asynchronously; the panel keeps its current contents until the server
        // reply arrives and loadInfo runs again.
        StartCoroutine(FashionCloths());
    }

    private void show()
    {
        // With no outfits, the group is hidden and the tip shown, and the early return also skips
        // the 3D model update at the end.
        if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths == null ||
            DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length == 0)
        {
            group_.SetActive(false);
            tip_.SetActive(true);
            return;
        }
        else
        {
            PRIVORASecretaryFashionCloth secretaryFashionCloth =
                DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_];
            // The owned outfit only supplies an id; badge, name and memo come from the matching
            // jersey entry. If no entry matches, the tip is shown instead of the group.
            assistantJersey = assistantJerseys.FirstOrDefault(a => a.id == secretaryFashionCloth.id);
            group_.SetActive(assistantJersey != null);
            tip_.SetActive(assistantJersey == null);
            if (assistantJersey != null)
            {
                clothLogoIcon_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJersey.badgeId);
                clothLogoText_.text = assistantJersey.name;
                // Shows a one-based position, e.g. index 0 of 3 outfits reads 1/3.
                numberText_.text = (tmpIdUseForBadge_ + 1) + "/" +
                                   DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length;
                memoText_.text = assistantJersey.memo;
                // A forever value of 1 marks a permanent outfit: it gets a fixed label and stops
                // any countdown left over from the previously shown outfit.
                if (secretaryFashionCloth.forever==1)
                {
                    timeStart = false;
                    timeText_.text = DFCI.DFClocalize("永久");
                }
                else
                {
                    DateTime endTime = secretaryFashionCloth.endTime;
                    DateTime currentTime = DFCGM.current.PRIVORAPlayerClub.serverCurrentTime;
                    // Remaining time is measured against the server's clock, not the device clock.
                    // For example, an end time 1 day 2 h 3 min 4 s after server time gives dd=1,
                    // hh=2, mm=3, ss=4.
                    if (endTime > currentTime)
                    {
                        TimeSpan timeSpan = endTime - currentTime;
                        dd = timeSpan.Days;
                        hh = timeSpan.Hours;
                        mm = timeSpan.Minutes;
                        ss = timeSpan.Seconds;
                        timeStart = true;
                        timeText_.gameObject.SetActive(true);
                        // With at least one day left, the label shows days, hours and minutes;
                        // under a day it drops days and adds seconds, so hours, minutes and
                        // seconds are padded to two digits.
                        if (dd > 0)
                        {
                            timeText_.text = DFCI.DFClocalize("剩余时间 : ") +
                                             dd.ToString().PadLeft(dd.ToString().Length, '0') + DFCI.DFClocalize("天") +
                                             hh.ToString().PadLeft(2, '0') + DFCI.DFClocalize("时") +
                                             mm.ToString().PadLeft(2, '0') + DFCI.DFClocalize("分");
                        }
                        else
                        {
                            timeText_.text = DFCI.DFClocalize("剩余时间 : ") + hh.ToString().PadLeft(2, '0') +
                                             DFCI.DFClocalize("时") + mm.ToString().PadLeft(2, '0') +
                                             DFCI.DFClocalize("分") +
                                             ss.ToString().PadLeft(2, '0') + DFCI.DFClocalize("秒");
                        }
                    }
                    else
                    {
                        // An outfit already expired when shown hides its timer and triggers a
                        // server reload of the outfit list.
                        timeText_.text = "";
                        timeText_.gameObject.SetActive(false);
                        refresh();
                    }
                }
            }

        }
        // The 3D model is refreshed after every render path except the empty-list return above.
        if (dressingRoomGrilBoard_ != null)
        {
            dressingRoomGrilBoard_.SetAssistantJersey3DObj();
        }
    }
    void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // The counter resets to zero rather than subtracting one second, so any time past the
            // second is discarded on each tick.
            if (elapsedTime_ > 1.0f)
            {
                elapsedTime_ = 0;
                // Decrements with borrowing: from dd=1, hh=0, mm=0, ss=0, the next tick gives
                // dd=0, hh=23, mm=59, ss=59. When every field is already zero, the countdown ends
                // instead.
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
                                // Expiry during display hides the timer and reloads the outfit
                                // list from the server, as in show.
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

                // Skipped on the tick that ended the countdown, so the hidden label is not written
                // again.
                if (timeStart)
                {

                    if (dd > 0)
                    {
                        timeText_.text = DFCI.DFClocalize("剩余时间 : ") +
                                         dd.ToString().PadLeft(dd.ToString().Length, '0') + DFCI.DFClocalize("天") +
                                         hh.ToString().PadLeft(2, '0') + DFCI.DFClocalize("时") +
                                         mm.ToString().PadLeft(2, '0') + DFCI.DFClocalize("分");
                    }
                    else
                    {
                        timeText_.text = DFCI.DFClocalize("剩余时间 : ") +
                                         hh.ToString().PadLeft(2, '0') +
                                         DFCI.DFClocalize("时") + mm.ToString().PadLeft(2, '0') +
                                         DFCI.DFClocalize("分") +
                                         ss.ToString().PadLeft(2, '0') + DFCI.DFClocalize("秒");
                    }
                }
            }
        }
    }

    public override void goForwardClick()
    {
        if (!isExe)
        {
            isExe = true;
            // An empty list and a single-outfit list are both rejected with a message and warning
            // sound, and isExe is released immediately because no request will run.
            if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths == null ||
                DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length == 0)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您还没有时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }
            if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }

            CMM.current.playSoundEffect("Audio/hitButton");

            // Wraps to the start: with 3 outfits, index 2 becomes 0 and any lower index steps up
            // by one.
            if (tmpIdUseForBadge_ < DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length - 1)
            {
                tmpIdUseForBadge_++;
            }
            else if (tmpIdUseForBadge_ == DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length - 1)
            {
                tmpIdUseForBadge_ = 0;
            }

            // The request is started before local state changes, but nothing waits for it; the
            // club's equipped id and the view are updated at once, and only isExe waits for the
            // reply.
            StartCoroutine(requestFashionClothId(DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id));

            PRIVORAAssistantJerseyFashion newjersey =
                assistantJerseys.FirstOrDefault(a =>
                    a.id == DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id);
            DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id;
            // Sets the club's equipped outfit id first, so the lineup sync and show both see the
            // new choice.
            DFCGM.current.PRIVORAPlayerClub.syncLineup();
            show();
            StartCoroutine(menoAnimator());
        }
    }

    public override void goBackClick()
    {
        if (!isExe)
        {
            isExe = true;
            if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths == null ||
                DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length == 0)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您还没有时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }
            if (DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length == 1)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有更多时装！"), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExe = false;
                return;
            }
            CMM.current.playSoundEffect("Audio/hitButton");
            // Wraps to the end: with 3 outfits, index 0 becomes 2 and any higher index steps down
            // by one.
            if (tmpIdUseForBadge_ > 0 && DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length - 1 != 0)
            {
                tmpIdUseForBadge_--;
            }
            else if (tmpIdUseForBadge_ == 0)
            {
                tmpIdUseForBadge_ = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths.Length - 1;
            }

            // As in goForwardClick, the server request runs in the background while the new outfit
            // is applied locally straight away.
            StartCoroutine(requestFashionClothId(DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id));

            PRIVORAAssistantJerseyFashion newjersey =
                assistantJerseys.FirstOrDefault(a =>
                    a.id == DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id);
            DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths[tmpIdUseForBadge_].id;
            DFCGM.current.PRIVORAPlayerClub.syncLineup();
            show();
            StartCoroutine(menoAnimator());
        }
    }

    /// <summary>
    /// Sends the chosen outfit id to the server and releases isExe when the call completes. A
    /// server error skips writing the response to memory but still unblocks the buttons.
    /// </summary>
    IEnumerator requestFashionClothId(int clothId)
    {
        PRIVORAReviseSecretaryFashionClothIdWrapper clothIdWrapper = new PRIVORAReviseSecretaryFashionClothIdWrapper();
        clothIdWrapper.secretaryFashionClothId = clothId;
        yield return StartCoroutine(clothIdWrapper.sync());
        if (clothIdWrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }

        clothIdWrapper.syncToMemory();
        isExe = false;
    }
    

    /// <summary>
    /// Fetches the outfit list from the server after a timed outfit expires. On error it simply
    /// stops, leaving the current view as it was.
    /// </summary>
    private IEnumerator FashionCloths()
    {
        PRIVORAGetSecretaryFashionClothWrapper fashionClothWrapper = new PRIVORAGetSecretaryFashionClothWrapper();
        yield return StartCoroutine(fashionClothWrapper.sync());
        if (fashionClothWrapper.hasServerError)
        {
            yield break;
        }
        fashionClothWrapper.syncToMemory();
        // Running loadInfo after syncToMemory re-resolves the equipped index against the refreshed
        // list before rendering.
        loadInfo();
    }
}
