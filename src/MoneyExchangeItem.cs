/*
 * Shows one exchange result row with its diamond cost, gold gained and multiplier badge. When
 * asked, it also flies a coin effect toward the money bar icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyExchangeItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text resultGoldPrice_;
    
    [SerializeField]
    protected Text resultDiamondsPrice_;
    
    [SerializeField]
    protected GameObject multipleFx_;

    [SerializeField]
    protected Text[] multipleNumText_;

    [SerializeField]
    protected GameObject jinbiFx_;

    public void loadData(int resultDiamonds, float resultGolds, int multipleNum, bool isFX)
    {
        // Every badge is hidden first, so a multiplier other than 2, 3 or 10 shows none.
        multipleFx_.gameObject.SetActive(false);
        for (int i = 0, j = multipleNumText_.Length; i < j; i++)
        {
            multipleNumText_[i].gameObject.SetActive(false);
        }

        resultDiamondsPrice_.text = resultDiamonds.ToString();
        resultGoldPrice_.text = resultGolds.ToString();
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
   
    private IEnumerator goldFx()
    {
        // Waits 0.5 s, then moves a JinBiFx in a straight line from jinbiFx_'s position.
        yield return new WaitForSeconds(0.5f);
        CMM.current.playSoundEffect("Audio/getMoney");
        float flyTime = 1.0f;//飞行时间
        var jinbiFx = CMM.current.ui.show<JinBiFx>(transform);
        Transform tmpTrans = jinbiFx.transform;
        Vector3 jinbiFxPos = jinbiFx_.transform.position;

        //金币飞行 就近显示
        GameObject game = UnityEngine.GameObject.Find("MoneyBar");
        // If MoneyBar or its Icon is missing, the effect is destroyed at once without moving.
        if (game!=null)
        {
            Transform tf = game.transform.Find("Icon");
            if(tf != null)
            {
                Vector3 endPosition = tf.transform.position;
                var tmp = Vector3.Distance(jinbiFxPos, endPosition);
                float time = 0.04f;
                // Flight time is 0.04 s per unit of distance, with a 0.08 s minimum. A distance of
                // 10 takes 0.4 s; a distance of 1 gives 0.04 s, which is raised to 0.08 s.
                flyTime = time * tmp;
                flyTime = Mathf.Max(0.08f, flyTime);
                Vector3 endVector = endPosition - jinbiFxPos;
                // Time advances by GM.current.deltaTime per fixed update, so the effect can stop
                // short of the icon on its last step.
                for (float elapsedTime = 0.0f; elapsedTime <= flyTime; elapsedTime += GM.current.deltaTime)
                {
                    tmpTrans.position = jinbiFxPos + (elapsedTime / flyTime) * endVector;
                    yield return new WaitForFixedUpdate();
                }
            }
        }
        
        DestroyImmediate(jinbiFx.gameObject);
    }
}
