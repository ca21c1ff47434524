using System;
using UnityEngine;
using System.Collections;
using IFix.Core;

/**
 *@file
 *@brief 遮罩行为,在遮罩上使用该行为，会实现对UI所有响应的截取操作
*/

public interface IDFCMask
{
    IEnumerator CountDownTime(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null);
}

public class PRIVORAMaskBehaviour : MonoBehaviour, IDFCMask
{
    [PRIVORAInsColor(0, 1, 0, "向后隐藏")]
    public bool hideBackward = true;

    [PRIVORAInsColor(0, 1, 0, "遮挡上侧货币内容")]
    public bool displayUponTopLine = true;

    /// <summary>
    /// Size of a selected and an unselected tab button (set by the tab boards).
    /// </summary>
    protected Vector2 selectedSize;
    protected Vector2 unselectedSize;

    #region CountDown
    IEnumerator AllCountDownTime_;
    /// <summary>
    /// 该方法会停掉CountDownTime协程，以防文字结束倒计时不消失
    /// </summary> 
    /// <param name="countdownTxt">倒计时文本</param>
    /// <param name="name">文本前部固定显示字段</param>
    /// <param name="countDowntime">总倒计时时间</param>
    /// <param name="taction">判断是否调用下一个倒计时的行为</param>
    public void CountDown(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null)
    {
        // Only one countdown runs at a time. Starting a new one stops the old coroutine, and the
        // old callback never fires.
        if (AllCountDownTime_ != null)
        {
            StopCoroutine(AllCountDownTime_);
        }

        AllCountDownTime_ = CountDownTime(countdownTxt, name, countDowntime, taction);
        StartCoroutine(AllCountDownTime_);
    }

    /// <summary>
    /// 协程计时，文本显示倒计时
    /// </summary> 
    /// <param name="countdownTxt">倒计时文本</param>
    /// <param name="name">文本前部固定显示字段</param>
    /// <param name="countDowntime">总倒计时时间</param>
    /// <param name="taction">判断是否调用下一个倒计时的行为</param>
    public virtual IEnumerator CountDownTime(UnityEngine.UI.Text countdownTxt, string name, int countDowntime, Action<object> taction = null)
    {
        // Counts down through zero inclusive, so a time of 3 shows 3, 2, 1, 0 and takes about four
        // seconds before taction(true) runs.
        while (countDowntime >= 0)
        {
            //显示文本，剩余时间红色显示
            countdownTxt.text = string.Format("{0}<color=red>{1}</color>", name, CCMath.TimeSecondToDDHHMMSS(countDowntime));

            countDowntime--;
            //秒为间隔执行文本操作
            yield return new WaitForSeconds(1.0f);
        }
        //总倒计时计算完成后方法调用
        if (taction != null)
            taction(true);
    }
    #endregion
}
