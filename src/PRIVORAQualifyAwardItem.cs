/*
 * Fills one reward row from a reward entry and its rank index. The top three indexes show a
 * matching rank image and hide the title, while later rows shrink the reward container to 70
 * percent. If the container is active, it is cleared and rebuilt with one recharge item per item
 * in the entry's item group.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyAwardItem : PRIVORAMaskBehaviour {
    [SerializeField]
    protected Text titleText_;

    [SerializeField]
    protected Image[] Img;              //排名前3的就显示图标

    [SerializeField]
    private RectTransform conter_;
    

    #region "mono behaviour relative"
    void Start () {
	
	}
    #endregion

    #region "custom"

    public void load(PRIVORARankRewardInfo info,int index) {
        titleText_.text = info.title;
        // Index 0 to 2 maps to Img[0] to Img[2], so Img needs three entries; the title text is
        // still set even though it is hidden.
        if (index<3) {//前3
            Img[index].gameObject.SetActive(true);
            titleText_.gameObject.SetActive(false);
        } else {
            conter_.localScale = Vector3.one * 0.7f;
        }
        // If the container is inactive, its old children are kept and nothing is added.
        if (conter_.gameObject.activeSelf)
        {
            UIDFCExtend.PRIVORARemoveAllChildren(conter_);
            var itemGroupId = info.itemGroup;
            // A missing group or missing item list leaves the just-cleared container empty.
            if (itemGroupId != null)
            {
                if (itemGroupId.groupItems != null)
                {
                    var len = itemGroupId.groupItems.Length;
                    for (int i = 0; i < len; i++)
                    {
                        var fetterItem = CMM.current.ui.show<PRIVORARechargeItem>("Prefabs/UI/Active/", conter_);
                        fetterItem.loadData(itemGroupId.groupItems[i]);
                    }
                }
            }
        }
    }
    #endregion
}
