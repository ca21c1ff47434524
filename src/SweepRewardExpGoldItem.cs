/*
 * Writes a sweep's exp and money totals into two text fields: loadData clamps negatives to 0 and
 * shows both, while loadAwardsData hides a field's parent row for a negative value, so its -99
 * defaults hide any value left out.
 */
using UnityEngine;
using UnityEngine.UI;


public class SweepRewardExpGoldItem : CCMaskBehaviour
{

    #region 字段&属性

    [SerializeField]
    protected Text moneyText_;

    [SerializeField]
    protected Text expText_;

    #endregion

    #region 扩展方法

    public void loadData(int exp, int money)
    {
        if (exp <= 0)
        {
            exp = 0;
        }

        if (money <= 0)
        {
            money = 0;
        }
        expText_.text = exp.ToString();
        moneyText_.text = money.ToString();
    }

    public void loadAwardsData(int exp = -99, int money = -99)
    {
        expText_.transform.parent.gameObject.SetActive(exp >= 0);
        moneyText_.transform.parent.gameObject.SetActive(money >= 0);
        if (exp >= 0)
        {
            expText_.text = exp.ToString();
        }
        if (money >= 0)
        {
            moneyText_.text = money.ToString();
        }
    }

    #endregion  
}
