/*
 * Fills the border picker. For each id in the given array it adds an unlocked ClubInfoBorderItem,
 * then adds a locked item for every Border that is not unlocked and has isShow set. Each item gets
 * this transform as boardParent so it can close the picker. The close button reopens
 * ClubInfoBoard.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class ClubInfoChooseBorder : CCMaskBehaviour
{
    [SerializeField] protected RectTransform contentUnlock_;
    [SerializeField] protected RectTransform contentLock_;
    [SerializeField] protected Button close_;

    public void loadData(int[] borders)
    {
        close_.onClick.AddListener(click);

        var allBorders = CCEntityFactory.createBySource<Border>();
        Border tmpBorder;
        // Both lists are cleared first, so a repeated loadData rebuilds them instead of appending.
        UIExtend.CCRemoveAllChildren(contentUnlock_);
        UIExtend.CCRemoveAllChildren(contentLock_);
        ClubInfoBorderItem unlockItem;

        for (int i = 0, _count = borders.Length; i < _count; i++)
        {
            tmpBorder = allBorders.FirstOrDefault(a => a.id == borders[i]);
            unlockItem = CMM.current.ui.show<ClubInfoBorderItem>(contentUnlock_);
            unlockItem.loadData(tmpBorder, true);
            unlockItem.boardParent = this.transform;
        }

        for (int i = 0, _count = allBorders.Length; i < _count; i++)
        {
            if(allBorders[i].isUnlock || !allBorders[i].isShow) continue;
            var lockItem = CMM.current.ui.show<ClubInfoBorderItem>(contentLock_);
            lockItem.loadData(allBorders[i], false);
            lockItem.boardParent = this.transform;
        }
    }

    private void click()
    {
        UIExtend.CCClose(transform);
        CMM.current.ui.show<ClubInfoBoard>();
    }
}
