/*
 * Drives a progress bar made of a frame, an inner fill rectangle and a text label. Width-based
 * setters move the fill's right edge through value, while the mask setters set Image.fillAmount
 * instead. The coroutines step toward a target in stepCount increments and then snap to the final
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CCLoadingBar : MonoBehaviour
{
    float stepCount = 10;//变化的步数

    RectTransform top_;
    Text text_;


    float maxWidth_;
    float delta_w;

    [Range(0,1)]
    float value_;
    void Awake()
    {
        var images = GetComponentsInChildren<RectTransform>();
        // Index 0 is this object's own RectTransform, so index 1 is the first child rectangle,
        // which is used as the fill.
        top_ = images[1];
        text_ = GetComponentInChildren<Text>();
        maxWidth_ = (transform as RectTransform).rect.width - 4;//左右边框占的像素
        // Stores the fill's right offset when full, so value can offset from it.
        delta_w = top_.offsetMax.x;
    }

    public float value
    {
        get
        {
            return value_;
        }
        set
        {
            // Only the upper bound is clamped. For example, with maxWidth_ 200, delta_w -2 and
            // value 0.25, offsetMax.x = -200*0.75-2 = -152, which pulls the right edge 150 pixels
            // in from full.
            value_ = Mathf.Min(1, value);
            top_.offsetMax = new Vector2(-maxWidth_ * (1 - value_) + delta_w, top_.offsetMax.y);
        }
    }

    public void setText(string text)
    {
        text_.text = text;
    }

    public void setValue(float current, float all)
    {
        setText(string.Format("{0}/{1}", (int)current, (int)all));
        value = current / all;
    }

    public void setValueWithoutText(float current, float all)
    {
        value = current / all;
    }

    public void setValueMask(float current, float all)
    {
        setText(string.Format("{0}/{1}", (int)current, (int)all));
        float fillRatio = current / all;
        top_.GetComponent<Image>().fillAmount = fillRatio;
    }

    public void setStoneValue(float current, float all)
    {
        if ((current / all) >= 1)
        {
             setText(string.Format (l.localize("可签约")));
        }
        else
        {
            setText(string.Format("{0}/{1}", (int)current, (int)all));
        }
        value = current / all;
    }
    /// <summary>
    /// 显示一定时间的动画
    /// </summary>
    /// <param name="current">当前值</param>
    /// <param name="old"></param>
    /// <param name="all"></param>
    /// <returns></returns>
    public IEnumerator setAnimationValue(float current, float old, float all)
    {
        if (old > all)
        {
            UnityEngine.Debug.LogWarning(string.Format("CCLoadingBar::setAnimationValue,  old:{1} > all:{2} ----- current:{0}", current,old,all));
            yield break;
        }

        //受表现时间控制
        float targetValue = current > all ? all : current;
        // Example: old 20, current 70 and all 50 cap the target at 50, so each of the ten steps
        // adds 3.
        float stepValue = (targetValue - old) / stepCount;

        float currentValue = old;
        // A step that is zero or less skips the loop. Float accumulation can stop just short of
        // the target, so the call after the loop always sets the exact final value.
        while (stepValue > 0 && currentValue <= targetValue)
        {
            setValue(currentValue, all);

            yield return new WaitForSeconds(0.01f);
            currentValue += stepValue;
        }
		//End
        setValue(current, all);
    }

    public IEnumerator setAnimationValueMask(float current, float old, float all)
    {
        if (old > all)
        {
            UnityEngine.Debug.LogWarning(string.Format("CCLoadingBar::setAnimationValue,  old:{1} > all:{2} ----- current:{0}", current, old, all));
            yield break;
        }

        //受表现时间控制
        float targetValue = current > all ? all : current;
        float stepValue = (targetValue - old) / stepCount;

        float currentValue = old;
        while (stepValue > 0 && currentValue <= targetValue)
        {
            setValueMask(currentValue, all);

            yield return new WaitForSeconds(0.01f);
            currentValue += stepValue;
        }
        //End
        setValueMask(current, all);
    }

    public void loadingSetValue(float current, float all)
    {
        // Caps the percentage shown at 100; the fill still uses current divided by all.
        if (current > 100)
        {
            current = 100;
        }
        setText(current.ToString() + " %");
        value = current / all;
    }

    public void loadingSetValueMask(float current, float all)
    {
        if (current > 100)
        {
            current = 100;
        }
        setText(current.ToString() + " %");
        float fillRatio = current / all;
        top_.GetComponent<Image>().fillAmount = fillRatio;
        // Moves the third RectTransform in the hierarchy to follow the end of the fill: x is
        // fillRatio times the fill width minus 30, and y is fixed at 35.
        RectTransform images = GetComponentsInChildren<RectTransform>()[2];

        Vector3 pos = new Vector3(0, 35, 0);
        pos.x = fillRatio * top_.sizeDelta.x - 30;
        images.GetComponent<RectTransform>().localPosition = pos;
    }
}
