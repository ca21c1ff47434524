/*
 * Animates a UI Text counting from one integer to another in fixed steps, using a coroutine on the
 * Text itself. One static enumerator is shared by every caller, so a new call stops the stored run
 * first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class PRIVORAAnimationExtend
{
    static IEnumerator setTextValueIEnumerator_;
    public static void DFCstartProgressAnimation(this Text text, int oldValue, int newValue, int stepCount = 10, float stepInterval = 0.04f)
    {
        // The field is never cleared, so every call after the first sets the text to newValue
        // before the new run overwrites it.
        if (setTextValueIEnumerator_ != null)
        {
            text.StopCoroutine(setTextValueIEnumerator_);
            text.text = newValue.ToString();
        }

        setTextValueIEnumerator_ = startTextProgressAnimation(text, oldValue, newValue, stepCount, stepInterval);
        text.StartCoroutine(setTextValueIEnumerator_);
    }

    static IEnumerator startTextProgressAnimation(Text text, int oldValue, int newValue, int stepCount, float stepInterval)
    {
        int toatalValue = newValue - oldValue;
        // Integer division sets the step: 0 to 25 over 10 steps gives 2, showing 0, 2, ..., 24
        // before the final line writes 25. A smaller difference becomes one whole step, and no
        // change uses step 1.
        int stepValue = toatalValue / stepCount;
        int currentValue = oldValue;
        if (stepValue == 0)
            stepValue = toatalValue != 0 ? toatalValue : 1;

        while ((newValue >= oldValue && currentValue <= newValue) || (newValue < oldValue && currentValue >= newValue))
        {
            text.text = currentValue.ToString();
            var time = 0f;
            // This counts unscaled time, so timeScale does not slow the count, and each step lasts
            // at least one frame.
            while (time <= stepInterval)
            {
                time += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }

            currentValue += stepValue;
        }

        text.text = newValue.ToString();
    }
}
