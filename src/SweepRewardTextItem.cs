/*
 * Labels a sweep battle from a zero-based index, so 0 shows as 第1战 and 2 as 第3战.
 */
using UnityEngine;
using UnityEngine.UI;

///
/// 文本--第*战
/// 
public class SweepRewardTextItem : CCMaskBehaviour
{
    #region 字段&属性

    [SerializeField]
    protected Text titleText_;

    #endregion

    #region 扩展方法

    public void loadData(int data)
    {
        titleText_.text = "第" + (data + 1) + "战";
    }

    #endregion  
}
