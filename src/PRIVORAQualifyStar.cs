/*
 * Shows a qualifying score as a tier name, a score text and a row of star images filled in
 * proportion to progress through the current tier. loadData finds the tier among
 * PRIVORAQualifyScore entities and fills the stars. changeScore starts a coroutine that steps from
 * the old score to the new one, calling loadData with isChange set at each step and once more
 * without it at the final score. The index field carries the last full star from the latest
 * non-animated load, so a star animation plays only when a different star becomes full. One
 * stepping coroutine is tracked in a static field, and starting another stops the tracked one
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小组赛星星管理器
/// </summary>
public class PRIVORAQualifyStar : MonoBehaviour
{
    /// <summary>
    /// Star i is full when i is below the whole-star count, and its first child, if it has one, is
    /// shown together with it.
    /// </summary>
    [SerializeField]
    protected Image[] stars;
    [SerializeField]
    protected Text scoreTxt;
    [SerializeField]
    protected Text leagueTxt;
    /// <summary>
    /// Indexed like stars; when empty, no star animation or sound plays.
    /// </summary>
    [SerializeField]
    protected Animator[] starAnim;
    [SerializeField]
    protected GameObject starEffect;

    /// <summary>
    /// Places qualifySocre in the tier where integralDown &lt;= score &lt; integralUp; a score in
    /// no tier leaves privoRaQualifyScore null and the next line throws.
    /// </summary>
    public void loadData(int qualifySocre, bool isChange)
    {
        //找到对应的分数段
        PRIVORAQualifyScore privoRaQualifyScore =
            PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a =>
            a.integralDown <= qualifySocre && a.integralUp > qualifySocre);
        //得到当前分数最前一个星星的值
        int start = qualifySocre - privoRaQualifyScore.integralDown;
        //设置当前阶段的文字
        scoreTxt.text = string.Format(DFCI.MatchCodelocalize("积分：{0}/{1}"), start, privoRaQualifyScore.stageScore);
        //求每颗星星的值
        float avgStar = start * 1f / (privoRaQualifyScore.stageScore / 5f);
        //每颗星星整数
        int integer = (int)Math.Floor(avgStar);
        //求除去整数后的小数
        float coefficient = avgStar - integer;

        // Example: a tier starting at 100 with stageScore 100 and score 150 gives start 50 and
        // avgStar 50/(100/5) = 2.5, so stars 0 and 1 fill fully and star 2 fills half.
        for (int i = 0; i < this.stars.Length; i++)
        {
            if (i < integer)
            { 
                // Only a non-animated load records the last full star; animated steps leave index
                // at the value it had before the animation began.
                if (!isChange)
                {
                    index = i;
                }
                    stars[i].fillAmount = 1;
                if (stars[i].transform.childCount!=0)
                {
                    stars[i].transform.GetChild(0)?.gameObject.SetActive(true);
                }
            
            }
            else
            {
                stars[i].fillAmount = 0;
                if (stars[i].transform.childCount != 0)
                {
                    stars[i].transform.GetChild(0)?.gameObject.SetActive(false);
                }
            }
        }

        // The partial fill and the animation only run below five whole stars.
        if (integer < 5)
        {
            if (starAnim.Length != 0)
            {
                // An index of 0 is rewritten to -1 in the field itself, so a step whose newest
                // full star is star 0 still animates.
                index = index == 0 ? -1 : index;
                // Animates the newest full star on an animated step when at least one star is full
                // and it differs from index; toggling the Animator off and on restarts it before
                // Play rewinds the "star" state to time 0.
                if (isChange && integer - 1 >= 0 && integer - 1 != index)
                {
                    starAnim[integer - 1].enabled = false;
                    starAnim[integer - 1].enabled = true;
                    starAnim[integer - 1].Play("star", 0, 0);
                    CMM.current.playSoundEffect("Audio/Qualify/addStar");

                }
            }
            
            stars[integer].fillAmount = coefficient;

       
        }

        leagueTxt.text = privoRaQualifyScore.qualifyingName;

        // The tier with the highest id counts as the top tier: every star is filled and the text
        // shows the total score instead of progress.
        int max = PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().Max(a => a.id);
        if (privoRaQualifyScore.id == max)
        {
            for (int i = 0; i < this.stars.Length; i++)
            {
                stars[i].fillAmount = 1;
            }
            scoreTxt.text = string.Format(DFCI.MatchCodelocalize("总积分：{0}"), qualifySocre);
        }
    }




    private int index;

    /// <summary>
    /// 改变某个星星的值
    /// </summary>
    /// <param name="oldScore">旧分数</param>
    /// <param name="newScore">新分数</param>
    public void changeScore(int oldScore, int newScore)
    {

        // Animates in 10 steps spaced at least 0.05 seconds apart.
        DFCstartAnimation(oldScore, newScore, 10, 0.05f);

    }



    /// <summary>
    /// Static, so this field is shared by all instances of the component.
    /// </summary>
    private static IEnumerator setTextValueIEnumerator_;

    public void DFCstartAnimation(int oldValue, int newValue, int stepCount = 1, float stepInterval = 0.04f)
    {
        if (setTextValueIEnumerator_ != null)
        {
            this.StopCoroutine(setTextValueIEnumerator_);
        }

        setTextValueIEnumerator_ = startTextProgressAnimation(oldValue, newValue, stepCount, stepInterval);
        this.StartCoroutine(setTextValueIEnumerator_);
    }

    IEnumerator startTextProgressAnimation(int oldValue, int newValue, int stepCount = 1, float stepInterval = 0.04f)
    {
        int start = newValue - oldValue;
        // Integer division: a gain of 25 over 10 steps moves 2 points per step. When the gap is
        // under stepCount the step becomes stepCount itself, signed toward the new value.
        int stepVelue = start / stepCount;
        int lastValue = oldValue;
        if (stepVelue == 0)
        {
            stepVelue = start < 0 ? -stepCount : stepCount;
        }
        // Outside double-row matches, stores the tier name of the starting score on the player
        // club before stepping.
        if (!DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            PRIVORAQualifyScore privoRaQualifyScore =
            PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a =>
            a.integralDown <= lastValue && a.integralUp > lastValue);
            DFCGM.current.PRIVORAPlayerClub.lastQualifyName = privoRaQualifyScore.qualifyingName;
        }

        // Only a gain sets qualifyUp and shows starEffect; a loss leaves both untouched.
        if (oldValue < newValue)
        {
            DFCGM.current.PRIVORAPlayerClub.qualifyUp = true;
            starEffect.SetActive(true);           
        }

        // Steps until lastValue reaches or passes newValue in the direction of change, and equal
        // scores skip the loop; e.g. 0 to 25 in steps of 2 ends at 26, which the final load
        // corrects to 25.
        while (newValue >= oldValue && lastValue < newValue || newValue < oldValue && lastValue > newValue)
        {
            lastValue += stepVelue;

            loadData(lastValue, true);
            float elapsedTime = 0;
            // Counts unscaled time per frame, so pacing ignores Time.timeScale and each step lasts
            // at least one frame.
            do
            {
                elapsedTime += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            } while (elapsedTime <= stepInterval);

        }
        // The final non-animated load shows the exact new score and records index for the next
        // animation.
        loadData(newValue, false);
    }
}
