/*
 * Fills one exchange result row with the diamonds spent and gold gained, marks its multiplier and
 * can play a gold-flying effect. loadData resets every multiplier visual before showing at most
 * one, so a reused row never keeps an old flag. When isFX is set, it starts goldFx, which waits,
 * plays a sound, moves a spawned effect from jinbiFx_ toward the money bar icon, then destroys it.
 */
using IFix.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 兑换界面兑换道具
/// </summary>
public class PRIVORAMoneyExchangeItem : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Text resultGoldPrice_;//兑换得到的金币

    [SerializeField]
    protected Text resultDiamondsPrice_;//兑换消耗的钻石
    
    [SerializeField]
    protected GameObject multipleFx_;//倍数特效

    [SerializeField]
    protected Text[] multipleNumText_;//三种倍数文本

    [SerializeField]
    protected GameObject jinbiFx_;//金币特效

    public void loadData(int resultDiamonds, float resultGolds, int multipleNum,bool isFX)
    {
        // Hide the shared effect and every multiplier text first, so a row loaded again without a
        // multiplier shows none of them.
        multipleFx_.gameObject.SetActive(false);
        for (int i = 0,len = multipleNumText_.Length; i < len; i++)
        {
            multipleNumText_[i].gameObject.SetActive(false);
        }
        resultDiamondsPrice_.text = resultDiamonds.ToString();
        resultGoldPrice_.text = resultGolds.ToString();
        
        
        // Only 2, 3 and 10 map to text slots 0, 1 and 2, and any other value leaves every slot
        // hidden. For these values the array needs at least three entries.
        if (multipleNum == 2)
        {
            multipleNumText_[0].gameObject.SetActive(true);
            multipleFx_.gameObject.SetActive(true);
        }
        else if (multipleNum == 3)
        {
            multipleNumText_[1].gameObject.SetActive(true);
            multipleFx_.gameObject.SetActive(true);
        }
        else if (multipleNum == 10)
        {
            multipleNumText_[2].gameObject.SetActive(true);
            multipleFx_.gameObject.SetActive(true);
        }

        if (isFX)
        {
            StartCoroutine(goldFx());
        }
    }

    /// <summary>
    /// 金币特效
    /// </summary>
    /// <returns></returns>
    IEnumerator goldFx()
    {
        
        yield return new WaitForSeconds(0.5f);
        CMM.current.playSoundEffect("Audio/getMoney");

        //金币特效飞向货币栏
        float speed = 1.0f;
        PRIVORAJinBiFx fx = CMM.current.ui.show<PRIVORAJinBiFx>("Prefabs/UI/Currency/", transform);
        Transform fxTrans = fx.transform;
        Vector3 start = jinbiFx_.transform.position;
        
        GameObject bar = GameObject.Find("PRIVORAMoneyBar") as GameObject;
        if (bar != null)
        {
            Transform moneyBG = bar.transform.Find("Icon");
            if (moneyBG != null)
            {
                Vector3 end = moneyBG.transform.position;
                float distance = Vector3.Distance(start, end);
                float k = 0.040000003f;
                // Despite its name, this holds a duration in seconds that grows with distance. A
                // 10-unit trip takes 0.4, while a 1-unit trip gives 0.04, which the next line
                // raises to the 0.08 floor.
                speed = k * distance;
                speed = Mathf.Max(0.08f, speed);
                var direction = end - start;
                // Each step adds the frame delta to secs, so secs / speed rises from 0 toward 1
                // and the effect moves in a straight line along direction.
                for (float secs = 0; secs <= speed; secs += Time.deltaTime)
                {
                    fxTrans.position = start + secs / speed * direction;

                    yield return new WaitForFixedUpdate();
                }
            }
        }
        // This line is also reached when the bar or its Icon child is not found, so the effect is
        // removed without ever moving.
        Object.DestroyImmediate(fx.gameObject);
    }


}
