/*
 * Intro guide step 1 types two lines of its GuideState text letter by letter, then hands over to
 * GuideStep1_21. Start finds the entry whose id matches guideId and splits it on ';' into a top
 * line for memoText and a bottom line for memoText2. Every wait is paced with
 * Time.unscaledDeltaTime, so the time scale does not slow it. After typing, it stores the current
 * time scale in the user's local disk data, resets the time scale, starts the looping trainBegin
 * sound and fades the right board before opening the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuideStep1_0 : GuideStep
{
    public GameObject leftBoard;
    public GameObject rightBoard;
    public Text memoText;
    public Text memoText2;

    private float oldValue;
    GuideState[] guideStates_;
    /// <summary>
    /// sec adds up unscaled seconds for the current wait and is set back to zero after each wait.
    /// </summary>
    private float sec;
    protected override void Awake()
    {
        guideId = 1;
        base.Awake();
        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    IEnumerator Start()
    {
        GuideState guideState = guideStates_.FirstOrDefault(a => a.id == guideId);
        // The context needs at least one ';', because both contexts[0] and contexts[1] are read.
        string[] contexts = guideState.context.Split(';');
        int lengthTop = contexts[0].Length;
        int lengthBottom = contexts[1].Length;

        float one = 0f;
        float two = 0.15f;
        float three = 0.55f;
        float five = 2f;

        int i = 1;
        memoText.text = "";

        // With one at 0 and sec starting at 0, the <= test holds once, so this waits a single
        // frame before typing starts.
        while (sec <= one)
        {
            sec += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        sec = 0;
        while (i <= lengthTop)
        {
            // Shows the first i characters; with two at 0.15, a 10-character line takes at least
            // 1.5 seconds, since each wait loops until more than 0.15 unscaled seconds have
            // passed.
            memoText.text = contexts[0].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            i++;
            while (sec <= two)
            {
                sec += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            sec = 0;
        }
        sec = 0;
        i = 1;
        while (i <= lengthBottom)
        {
            memoText2.text = contexts[1].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            i++;
            while (sec <= two)
            {
                sec += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
            sec = 0;
        }
        sec = 0;
        while (sec <= three)
        {
            sec += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        sec = 0;

        memoText.gameObject.SetActive(false);
        memoText2.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        // Local data key is channelId_areaId_accountId, for example channel 7, area 3, account 42
        // gives 7_3_42, with _UserLocalDiskData appended when loading.
        string playerPrefsString = string.Format("{0}_{1}_{2}",
            CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);

        UserLocalDiskData userLocalDiskData = DiskDataFactory
        .createFromDisk<UserLocalDiskData>(playerPrefsString + "_UserLocalDiskData");
        // Both branches write the same time-scale string and save; the null branch only creates
        // the record first.
        if (userLocalDiskData == null)
        {
            userLocalDiskData = new UserLocalDiskData();
            userLocalDiskData.timeScaleNumber = GM.current.TIME_SCALE.ToString();
            userLocalDiskData.saveResponse(playerPrefsString);
        }
        else
        {
            userLocalDiskData.timeScaleNumber = GM.current.TIME_SCALE.ToString();
            userLocalDiskData.saveResponse(playerPrefsString);
        }
        // The time scale is stored before this reset, so the saved value is the one in effect
        // during the intro.
        CoreGameManager.current.resetTimeScale();
        CMM.current.soundEffectBackup2.loop = true;

        CMM.current.playSoundEffectBackup2("Audio/trainBegin");

        // After a one-second delay and a fade to zero, the callback opens GuideStep1_21 and hides
        // this step while trainBegin keeps looping.
        rightBoard.transform.runAction(new CCSequence(new CCDelayTime(1), new CCFadeTo(0, five), new CCCallFunc(()=>
        {
            sec = 0;
            CMM.current.ui.show<GuideStep1_21>();
            transform.gameObject.SetActive(false);
        })));
    }

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
