/*
 * Controls a progress bar whose fill is either resized by moving its right offset or, in the Mask
 * variants, driven through the fill Image's fillAmount. Its caption shows counts, a percentage or
 * a localized label. The animation coroutines step from an old value to a new one in ten
 * increments.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALoadingBar : MonoBehaviour
{
    private RectTransform top_;
    private Text text_;

    private float maxWidth_;
    private float delta_w;

    [Range(0, 1)]
    private float value_;

    void Awake()
    {
        RectTransform[] rect = GetComponentsInChildren<RectTransform>();
        // rect[0] is this object itself, so index 1 is the first child in hierarchy order, used as
        // the fill.
        this.top_ = rect[1];
        this.text_ = GetComponentInChildren<Text>();
        maxWidth_ = (transform as RectTransform).rect.width - 4; //两边放大，会溢出去
        delta_w = top_.offsetMax.x;
    }

    public float value
    {
        get { return this.value_; }
        set
        {
            // Values above 1 are clamped to 1. Example: with maxWidth_ 200 and delta_w 0, value
            // 0.25 gives a right offset of -150.
            this.value_ = Mathf.Min(1, value);
            this.top_.offsetMax = new Vector2(-maxWidth_ * (1 - this.value_) + delta_w, top_.offsetMax.y);
        }
    }

    public void setText(string text)
    {
        this.text_.text = text;
    }

    public void setValue(float current, float all)
    {
        this.setText(string.Format("{0}/{1}", (int)current, (int)all));
        // The caption truncates both numbers, e.g. 7.9 of 10 shows 7/10 while the bar uses 0.79.
        this.value = current / all;
    }

    public void setValueWithoutText(float current, float all)
    {
        this.value = current / all;
    }

    public void setValueMask(float current, float all)
    {
        this.setText(string.Format("{0}/{1}", (int)current, (int)all));
        float tempvalue = current / all;
        this.top_.GetComponent<Image>().fillAmount = tempvalue;
    }

    public void setStoneValue(float current, float all)
    {
        if (current / all >= 1)
        {
             // At or above the full count the caption shows the localized label instead of the
             // count.
             this.setText(string.Format("{0}", DFCI.DFClocalize("可签约")));
        }
        else
        {
            this.setText(string.Format("{0}/{1}", (int)current, (int)all));
        }
        this.value = current / all;
    }
    private float stepCount = 10f;
    public IEnumerator setAnimationValue(float current, float old, float all)
    {
        if (old > all)
        {
            Debug.LogWarning(string.Format("PRIVORALoadingBar::setAnimationValue,  old:{1} > all:{2} ----- current:{0}", current, old, all));
            yield break;
        }

        float endValue = current > all ? all : current;
        // Ten equal steps, each held at least 0.01 seconds; e.g. old 20, current 50, all 100 steps
        // by 3. A zero or negative step skips the loop, leaving only the final call.
        float stepValue = (endValue - old) / this.stepCount;

        float temp_old = old;

        while (stepValue > 0 && temp_old <= endValue)
        {
            this.setValue(temp_old, all);
            yield return new WaitForSeconds(0.01f);
            temp_old += stepValue;
        }

        this.setValue(current, all);
    }

    public IEnumerator setAnimationValueMask(float current, float old, float all)
    {
        if (old > all)
        {
            Debug.LogWarning(string.Format("PRIVORALoadingBar::setAnimationValue,  old:{1} > all:{2} ----- current:{0}", current, old, all));
            yield break;
        }

        float endValue = current > all ? all : current;
        float stepValue = (endValue - old) / this.stepCount;

        float temp_old = old;

        while (stepValue > 0 && temp_old <= endValue)
        {
            this.setValueMask(temp_old, all);
            yield return new WaitForSeconds(0.01f);
            temp_old += stepValue;
        }

        this.setValueMask(current, all);
    }

    /// <summary>
    /// 加载条
    /// </summary>
    public void loadingSetValue(float current, float all)
    {
        // Only the shown number is capped at 100; the bar fraction uses the capped value divided
        // by all.
        if (current > 100)
        {
            current = 100;
        }

        this.setText(current.ToString()+" %");
        this.value = current / all;
    }

    public void loadingSetValueMask(float current, float all)
    {
        if (current > 100)
        {
            current = 100;
        }
        this.setText(current.ToString() + " %");
        float tempvalue = current / all;
        this.top_.GetComponent<Image>().fillAmount = tempvalue;
        // Index 2 is the second descendant RectTransform in hierarchy order; it is placed at
        // fillAmount times the fill width minus 30, at y 35, e.g. 0.5 on a 400-wide fill gives x
        // 170.
        RectTransform tempRect = this.GetComponentsInChildren<RectTransform>()[2];
        Vector3 tobepos = new Vector3(0, 35, 0);
        tobepos.x = tempvalue * top_.sizeDelta.x - 30;

        tempRect.GetComponent<RectTransform>().localPosition = tobepos;
    }

}
