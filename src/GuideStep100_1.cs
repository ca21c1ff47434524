/*
 * Opening guide screen for guide id 10001. Awake loads the GuideState table, and Start uses it to
 * type two lines of text one letter at a time with a typing sound. Start then hides the lines and
 * fades rightBoard. Before its first yield, Start also sets second to the total of every wait it
 * schedules. Update adds up frame time, lowers the background music during the first two seconds,
 * and closes the screen once that total has passed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 新手引导开始 2016.11.17
/// </summary>
public class GuideStep100_1 : GuideStep
{
    public GameObject leftBoard;
    public GameObject rightBoard;
    public Text memoText;
    public Text memoText2;
    float oldValue = 0f;
    /// <summary>
    /// This is only a placeholder run time. Start replaces it before its first yield, so Update
    /// never compares against it.
    /// </summary>
    float second = 6.3f;
    private GuideState[] guideStates_;

    protected override void Awake()
    {
        this.guideId = 10001;
        base.Awake();
        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    // Use this for initialization
    IEnumerator Start()
    {
        var state = guideStates_.FirstOrDefault(a => a.id == guideId);

        // The context must contain at least one ';'. The text before it fills memoText, the text
        // after it fills memoText2, and anything after a second ';' is ignored.
        string[] contexts = state.context.Split(';');

        int lengthTop = contexts[0].Length;
        int lengthBottom = contexts[1].Length;

        int firstZero = 0;
        float factorTop = 0.15f;
        float factorBottom = 0.15f;
        float factorMiddler = 0.55f;
        float factorDelay = 0.4f;
        float factorFade = 2f;
        // This adds up every wait and action the coroutine schedules. For example, 10 top and 8
        // bottom characters give 1.5 + 1.2 + 0.55 + 0.4 + 2 = 5.65 seconds.
        second = firstZero + lengthTop * factorTop + lengthBottom * factorBottom + factorMiddler + factorDelay + factorFade;

        for (int i = 1; i <= lengthTop; i++)
        {
            memoText.text = contexts[0].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            yield return new WaitForSeconds(factorTop);
        }

        for (int i = 1; i <= lengthBottom; i++)
        {
            memoText2.text = contexts[1].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            yield return new WaitForSeconds(factorBottom);
        }
        yield return new WaitForSeconds(factorMiddler);

        memoText.gameObject.SetActive(false);
        memoText2.gameObject.SetActive(false);
        // The fade starts after the delay, and both durations are already counted in second.
        rightBoard.transform.runAction(new CCSequence(new CCDelayTime(factorDelay), new CCFadeTo(0f, factorFade)));
    }

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }

    float countTime = 0f;

    void Update()
    {
        countTime += GM.current.deltaTime;
        if (countTime < 2f)
        {
            // The volume falls linearly with elapsed time and is not written again after two
            // seconds.
            CMM.current.backgroudMusic.volume = 2f-countTime;
        }

        if (countTime > second)
        {
            // This runs on every frame once the computed run time has passed.
            UIExtend.CCClose(transform, true);
        }
    }
}
