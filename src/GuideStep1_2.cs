/*
 * Guide step 71 types a two-line GuideState text letter by letter, like the intro step but with
 * longer pauses, then fades the right board and hides itself. First it stops the looping sound on
 * soundEffectBackup2. It then fills the {0} placeholder with one of two team names, chosen by
 * CoreGameManager.isSelcectBassa. Whether a GuideGengYiShi panel follows depends on the value
 * given to loadData before the fade starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuideStep1_2 : GuideStep
{
    public GameObject leftBoard;
    public GameObject rightBoard;
    public Text memoText;
    public Text memoText2;

    private float oldValue;
    GuideState[] guideStates_;
    private float sec;
    /// <summary>
    /// -99 means loadData was never called, and in that case no GuideGengYiShi panel opens.
    /// </summary>
    private int tmpIntValue_ = -99;
    protected override void Awake()
    {
        guideId = 71;
        base.Awake();
        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    IEnumerator Start()
    {
        CMM.current.soundEffectBackup2.Stop();
        GuideState guideState = guideStates_.FirstOrDefault(a => a.id == guideId);
        if (CoreGameManager.current.isSelcectBassa)
        {
            // Replace writes back into the cached GuideState, so its context no longer holds {0}
            // afterwards.
            guideState.context = guideState.context.Replace("{0}", "南美明星队");
        }
        else
        {
            guideState.context = guideState.context.Replace("{0}", "欧洲明星队");
        }
        // At least one ';' is needed, because both halves are read.
        string[] contexts = guideState.context.Split(';');
        int lengthTop = contexts[0].Length;
        int lengthBottom = contexts[1].Length;

        // one is the pause before typing, two the wait per character and three the pause after
        // typing; a 12-character top line takes at least 0.6 + 12 × 0.25 = 3.6 seconds.
        float one = 0.6f;
        float two = 0.25f;
        float three = 0.55f;
        float five = 2f;

        int i = 1;
        memoText.text = "";

        while (sec <= one)
        {
            sec += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        sec = 0;
        while (i <= lengthTop)
        {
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

        // The first callback runs as soon as the sequence starts, so loadData must have been
        // called before typing ends for its value to count.
        rightBoard.transform.runAction(new CCSequence(new CCCallFunc(() =>
        {
            if (tmpIntValue_ != -99)
            {
                // 0 opens GuideGengYiShi with guides 72, 74, 75; 1 opens it with 76, 78, 79; any
                // other value opens nothing.
                if (tmpIntValue_ == 0)
                {
                    CMM.current.ui.show<GuideGengYiShi>().loadData(new int[] { 72, 74, 75 });
                }
                else if (tmpIntValue_ == 1)
                {
                    CMM.current.ui.show<GuideGengYiShi>().loadData(new int[] { 76, 78, 79 });
                }
            }
        }), new CCFadeTo(0, five), new CCCallFunc(() =>
        {
            sec = 0;
            transform.gameObject.SetActive(false);
        })));
    }

    /// <summary>
    /// Stores the choice read by the callback in Start; calling it after that callback has run has
    /// no effect.
    /// </summary>
    public void loadData(int tmpIntValue)
    {
        tmpIntValue_ = tmpIntValue;
    }
    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
