/*
 * Returns every card item under the content area to the object pool before the base close
 * behaviour runs.
 */
using UnityEngine;

public class EnchantCardBoardClose : CCBoardCloseController
{
    [SerializeField]
    protected RectTransform contentTrans_;

    protected override void Click()
    {
        UIExtend.CCRemoveAllChildrenToObjectPool<EnchantCardItem>(contentTrans_);
        base.Click();
    }
}
