/*
 * Fills a tip panel with the activity's name and memo, then rebuilds its content area with one
 * display item per entry in the activity's item group. Each item is created from the type named by
 * the given enum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityMatchTip : CCMaskBehaviour {

    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Text subTitle_;
    [SerializeField]
    protected RectTransform contentTrans_;

    protected ItemGroup itemGroup_;
    public void loadData(ActivityMatchBigData activityMatchBigData, MatchOutputItemType matchOutputItemType)
    {
        // Kept for subclasses, because the loop below reads the group from the argument.
        itemGroup_ = activityMatchBigData.itemGroup;
        title_.text = activityMatchBigData.name;
        subTitle_.text = activityMatchBigData.memo;
        contentTrans_.CCRemoveAllChildren();
        for (int i = 0, length = activityMatchBigData.itemGroup.groupItems.Length; i < length; ++i)
        {
            ItemGroupItem itemGroupItem = activityMatchBigData.itemGroup.groupItems[i];
            (CMM.current.ui.show(System.Type.GetType(matchOutputItemType.ToString()), contentTrans_) as DisplayItem).loadData(itemGroupItem);
        }
    }
}
