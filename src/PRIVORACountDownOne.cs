/*
 * Shows a per-second close countdown in a text field, with minutes and seconds above 59 and red
 * text at ten seconds or fewer. Calling CountDown again stops the running countdown first; when it
 * ends, the text's parent is hidden and an optional parent transform is closed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACountDownOne : MonoBehaviour
{

    /// <summary>
    /// Holds the running coroutine so that a new CountDown call can stop it.
    /// </summary>
    private IEnumerator CountDownTime_;
    [SerializeField]
    protected Text timeTxt_;
  
    /// <summary>
    /// 倒计时
    /// </summary>
    public void CountDown(int countDowntime,Transform parent=null)
    {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTimes(countDowntime, parent);
        StartCoroutine(CountDownTime_);
    }
 
    private IEnumerator CountDownTimes(int countDowntime, Transform parent = null)
    {
        
        // The loop includes 0, so a start of 3 shows 3, 2, 1, 0 and ends about four seconds later.
        while (countDowntime >= 0)
        {

            // For example, 75 gives x=1 and y=15, shown as 1分15秒.
            var x = countDowntime / 60;
            var y = countDowntime % 60;
            if (x == 0)
            {

                if (y <= 10)
                {
                    timeTxt_.text = string.Format("<color=red>关闭倒计时：{0}秒</color>", y);
                }
                else
                {
                    timeTxt_.text = string.Format("<color=black>关闭倒计时：{0}秒</color>", y);
                }
            }
            else
            {
                timeTxt_.text = string.Format("<color=black>关闭倒计时：{0}分{1}秒</color>", x, y);
            }
            countDowntime--;
            yield return  new WaitForSeconds(1);

        }
        timeTxt_.transform.parent.gameObject.SetActive(false);
        if (parent!=null)
        {
            UIDFCExtend.PRIVORAClose(parent);
        }

       
    }

}
